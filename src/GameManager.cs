using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {
	// The player's choice, set by the menus before the race loads.
	public static string GameType;
	public static string EnemyName;
	public static bool isBoss;
	public static int MissionPrize;
}
