using UnityEngine;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour {
	public Transform[] waypoints;
	public int myWayPoint;
	public static int myGear;

	public virtual void Update (){
	// Counts every waypoint reached, lap after lap, so the racer with the larger count leads.
	if((waypoints[myWayPoint % waypoints.Length].position - transform.position).magnitude < 3)
		myWayPoint++;
	// One gear for every 10 m/s.
	myGear = Mathf.FloorToInt(rigidbody.velocity.magnitude / 10) + 1;
}
}
