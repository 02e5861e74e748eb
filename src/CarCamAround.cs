/*
 * Orbits a showcase camera around target. The angle starts at -45 degrees and drops 30 degrees per
 * second, the height eases toward 1.25, and the camera sits distance back along that angle while
 * looking at the target's ground point.
 */
using UnityEngine;


[System.Serializable]
public class CarCamAround : MonoBehaviour {
	public  Transform target;
	
	float distance ;
	
	float heightDamping ;
	float rotationDamping ;
	Vector3 lastPos;
	Vector3 currentVelocity;
	
	float wantedRotationAngle;
	public float rot;
	
	public CarCamAround(){
		distance= 5.0f;
		
		heightDamping= 2.0f;
		rotationDamping= 3.0f;
		lastPos= Vector3.zero;
		currentVelocity= Vector3.zero;
	}
	public virtual void LateUpdate (){
	if(!target) return;
	
	Vector3 curVelo = ((target.position - lastPos)/Time.deltaTime);
	curVelo.y=0;
	lastPos = target.position;
	
	rot += Time.deltaTime;
	
	// For example, after 2 s of accumulated rot the angle is -45 - 60 = -105 degrees.
	wantedRotationAngle = -45-rot*30;
	
	float wantedHeight = 1.25f;
	
	float currentRotationAngle = transform.eulerAngles.y;
	float currentHeight = transform.position.y;
	
	currentRotationAngle = wantedRotationAngle;
	currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping* Time.deltaTime);
	
	Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
	
	Vector3 wantedPosition = target.position;
	wantedPosition -= currentRotation * Vector3.forward * distance;
	wantedPosition.y = currentHeight;
	
	// Because the lerp factor is deltaTime*10, the camera trails the orbit point slightly instead
	// of snapping to it.
	transform.position = Vector3.Lerp (transform.position,wantedPosition,Time.deltaTime*10);
	Vector3 lookAt = target.position;	
	lookAt.y = 0;
	transform.LookAt(lookAt);
}

public virtual void Main (){
}
}
