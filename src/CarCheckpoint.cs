using UnityEngine;

[System.Serializable]
public class CarCheckpoint : MonoBehaviour {
	public Transform[] checkPointArray;
	
	public static int currentCheckpoint;
	public static int currentLap;
	
	public static Vector3 startPos;
	
	public virtual void Start (){
	
	// The lap and checkpoint counters are static, so each race start must reset them.
	currentCheckpoint = 0;
	currentLap = 0;
	
	startPos = transform.position;
}

public virtual void Update (){
	// A checkpoint counts when the car comes within 3 m of it, and only the next one in order.
	if((checkPointArray[currentCheckpoint].position - transform.position).magnitude < 3){
		currentCheckpoint++;
		if(currentCheckpoint == checkPointArray.Length){
			currentCheckpoint = 0;
			currentLap++;
		}
	}
}

public virtual void Main (){
}
}
