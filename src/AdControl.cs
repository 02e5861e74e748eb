/*
 * Keeps the screen from sleeping and, on every frame, sends Show or Hide to its own object based
 * on the loaded scene's name. The object persists across scene loads.
 */
using UnityEngine;


[System.Serializable]
public class AdControl : MonoBehaviour {
  public virtual void Start (){
	Screen.sleepTimeout = -1;
}

public virtual void Update (){
	if (Application.loadedLevelName == "Splash" || Application.loadedLevelName == "Menu" || Application.loadedLevelName == "Garage"){
		 gameObject.SendMessage("Show");
	} else {
		gameObject.SendMessage("Hide");
	}
}

public virtual void Awake (){
	
		// Awake shows for more scenes than Update does, but Update re-checks on the next frame and
		// hides again for TrackSelection and PlayerSelection.
		if (Application.loadedLevelName == "splash" ||Application.loadedLevelName=="Menu" || Application.loadedLevelName=="Garage" || Application.loadedLevelName=="TrackSelection" || Application.loadedLevelName=="PlayerSelection")
	{
		gameObject.SendMessage("Show");
	}else{
		gameObject.SendMessage("Hide");
	}
	// Without DontDestroyOnLoad, this object and its per-frame scene check would be lost at the
	// next scene load.
	DontDestroyOnLoad (transform.gameObject);
}

public virtual void Main (){
}
}
