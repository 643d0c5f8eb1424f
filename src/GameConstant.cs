using UnityEngine;

/// <summary>
/// One static flag, kept for the whole app run; BusSelectionScriptNew.Start sets GameConstants.soomlaInit.
/// </summary>
public class GameConstant : MonoBehaviour {

    public static bool soomlaInit = false;
}
