/*
 * Static values kept for the whole app run and shared across scenes and scripts.
 */
using UnityEngine;

public static class GameConstants
{
	public static int enviormentNo = 1;
	public static bool animalPicked;

#region Soomla Events


    public static bool soomlaInit = false;
#endregion
}
