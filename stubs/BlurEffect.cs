// Stand-in for Unity's blur image effect on the main camera; nothing is rendered here.
using UnityEngine;

public class BlurEffect : MonoBehaviour {
}
