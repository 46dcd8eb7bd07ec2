/*
 * Tilts the object from the device accelerometer each frame. It smooths the reading, turns yaw by
 * the sideways tilt, and clamps yaw to the arc from 310 through 0 to 50 degrees.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
	Vector3 deviceRotation;

	// Update is called once per frame
	void Update ()
	{

		// Lerp factor deltaTime*5 moves about a twelfth of the way per frame at 60 fps.
		deviceRotation = Vector3.Lerp(deviceRotation, new Vector3(Input.acceleration.x, 0, Input.acceleration.z), Time.deltaTime * 5.0f);
		transform.rotation = Quaternion.Euler(-deviceRotation.z*90f,transform.eulerAngles.y, -deviceRotation.x*45f);
		transform.Rotate(0,deviceRotation.x*2f,0);

		if (transform.eulerAngles.y<310f && transform.eulerAngles.y>180f) {
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x,310f,transform.eulerAngles.z);
		}
		if (transform.eulerAngles.y<180f && transform.eulerAngles.y>50f) {
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x,50f,transform.eulerAngles.z);
		}	
	}
}
