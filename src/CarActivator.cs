/*
 * On Awake, activates the single car in Cars picked by the shared static PlayerIndex or
 * EnemyIndex. AI cars stay inactive in TimeTrial.
 */
using UnityEngine;

[System.Serializable]
public class CarActivator : MonoBehaviour {
	public GameObject[] Cars;
	public static int PlayerIndex;
	public static int EnemyIndex;
	
	public bool isAI;
	
	public virtual void Awake (){
	if(isAI){
		if(GameManager.GameType != "TimeTrial")
		Cars[EnemyIndex].SetActive(true);
	}else{
		Cars[PlayerIndex].SetActive(true);
	}
}

public virtual void Update (){
}

public virtual void Main (){
}
}
