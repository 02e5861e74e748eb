using UnityEngine;

[System.Serializable]
public class AICar_Script : MonoBehaviour {
	public Transform[] waypoints;
	public int myWayPoint;
	public float topSpeed;
	public float speed;

	public virtual void Start (){
	speed = topSpeed;
}

public virtual void Update (){
	Vector3 next = waypoints[myWayPoint % waypoints.Length].position;
	transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
	if((next - transform.position).magnitude < 3)
		myWayPoint++;
}

/// <summary>
/// Rubber-banding, sent by CarGUI: SlowDown halves the speed while the car is far ahead, BoostUp gives
/// it back.
/// </summary>
public virtual void SlowDown (){
	speed = topSpeed / 2;
}

public virtual void BoostUp (){
	speed = topSpeed;
}
}
