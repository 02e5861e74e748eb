using UnityEngine;

[System.Serializable]
public class EnemyPicLoader : MonoBehaviour {
	// The chosen enemy's picture in CarGUI.EnemyPic.
	public static int EnemyIndex;
}
