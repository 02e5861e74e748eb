/*
 * Sets up a mission enemy icon from saved progress. A won enemy shows textures[2] and passes
 * StartBlink to NextEnemy, which unlocks that one. Available enemies blink between textures[0] and
 * textures[1], and their EnemyObj is tagged Available and renamed.
 */
using UnityEngine;

[System.Serializable]
public class BlinkGlow : MonoBehaviour {
	public  Texture[] textures;
	public string EnemyName;
	public GameObject NextEnemy;
	public bool isAvailable;
	public bool isBoss;
	public GameObject EnemyObj;
	public int NextMissionID;
	public int MyMissionIndex;
	public bool isFirst;
	
	public BlinkGlow(){
		NextMissionID = 1;
	}
	
	public virtual void Start (){
	if(PlayerPrefs.GetString(EnemyName) == "Win"){
		isAvailable = false;
		renderer.material.mainTexture = textures[2];
		if(!isBoss)
		NextEnemy.SendMessage("StartBlink");
		
	}else if(isFirst && PlayerPrefs.GetInt("Mission") == MyMissionIndex){
		isAvailable = true;
		EnemyObj.tag = "Available";
		EnemyObj.name = EnemyName;
	}
	// A won boss advances the saved Mission to NextMissionID, which defaults to 1.
	if(isBoss && PlayerPrefs.GetString(EnemyName) == "Win")
	PlayerPrefs.SetInt("Mission",NextMissionID);
}

public virtual void Update (){
	if(isAvailable)
	if((Time.time % 1) < 0.5f){
		renderer.material.mainTexture = textures[0];
	}else{
		renderer.material.mainTexture = textures[1];
	}
}

public virtual void StartBlink (){
	isAvailable = true;
	EnemyObj.tag = "Available";
	EnemyObj.name = EnemyName;
}

public virtual void Main (){
}
}
