using UnityEngine;

/// <summary>
/// One static flag, set true by BusSelectionScriptNew.Start and kept for the whole app run.
/// </summary>
public class GameConstant : MonoBehaviour {

    public static bool soomlaInit = false;
}
