using UnityEngine;

 
[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
		
 // The target we are following
 public Transform target;
 // The distance in the x-z plane to the target
 public float distance = 10.0f;
 // the height we want the camera to be above the target
 public float height = 5.0f;
	// How much we damp
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	public void SetTarget(Transform aTarget)
	{
		target = aTarget;	
	}
	
	/// <summary>
	/// Yaw and height ease toward the target, while the x-z position is snapped to distance behind
	/// it every frame.
	/// </summary>
	public void LateUpdate () {
 
 // Early out if we don't have a target
 if (!target)
	 return;
 
 // Calculate the current rotation angles
 var wantedRotationAngle = target.eulerAngles.y;
	
 var wantedHeight = target.position.y + height;

 var currentRotationAngle = transform.eulerAngles.y;
 var currentHeight = transform.position.y;
 
 // Damp the rotation around the y-axis
 currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

 // Damp the height
 currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

 // Convert the angle into a rotation
	var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
	
 // Set the position of the camera on the x-z plane to:
 // distance meters behind the target
 transform.position = target.position;
 // This is built from the damped yaw, so on turns the camera swings behind the target gradually.
 transform.position -= currentRotation * Vector3.forward * distance;

 // Set the height of the camera
	transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
 
 // Always look at the target	
 transform.LookAt (target);
	}
}
