using UnityEngine;

public class SmoothFollowC : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 10.0f;
	
	// How much we damp the height and rotation
	public float heightDamping = 2.0f;
	public float rotationDamping = 5.0f;

	// Use this for initialization
	void Start () {

	}
	
	//LateUpdate is called after Update each frame
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target){
			return;
		}
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + 270;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only the x-z offset uses the damped angle; the y set here is replaced next.
		transform.position -= currentRotation * Vector3.forward * distance;


	
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);

	}
}
