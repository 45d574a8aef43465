/*
 * Static session values that the game states read and change between phases.
 */
using UnityEngine;

public class GameStatics
{
	public static int currentCampaign = 0;
	public static int currentMission = 9;
	public static bool isFreeMode = false;
	public static bool useSpecialMissile = false;
	/// <summary>
	/// Mission count per campaign index. For example, campaign 1 has 50 missions, numbered 0 to 49.
	/// </summary>
	public static int[] levelsCount = new int[]{20,50,50};

}
