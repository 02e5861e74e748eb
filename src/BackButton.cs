/*
 * On help screens, Back re-enables MainMenu, replays the BottomBar animation and hides BackGO.
 * Otherwise it sends MoveBack to BackGO.
 */
using UnityEngine;


[System.Serializable]
public class BackButton : MonoBehaviour {
	public  GameObject BackGO;
	public  bool isHelp;
	public bool isSettings;
	public  GameObject MainMenu;
	public GameObject BottomBar;
	public virtual void Start (){
}

public virtual void Update (){
}

public virtual void Back (){
	if(isHelp){
		MainMenu.SetActive(true);
		BottomBar.animation.Play("BottomBar");
		BackGO.SetActive(false);
	}else{
	BackGO.SendMessage("MoveBack");
	}
}

public virtual void Main (){
}
}
