// Stand-in for the screen fade (the renderer's part): fadeOut records that the fade started.
using System;
using UnityEngine;

public class ScreenFade : MonoBehaviour {
	public bool fadedOut;

	public virtual void fadeOut (){
		fadedOut = true;
		Console.WriteLine("screen fades out");
	}
}
