/*
 * Keeps a camera orbiting a target. Each LateUpdate adds the mouse axes to a yaw and a pitch,
 * clamps the pitch and the zoom distance, then puts the camera that far back along its own view
 * from the target. Nothing moves while target is unset.
 */
using UnityEngine;



[System.Serializable]
public class MouseOrbit : MonoBehaviour {

public Transform target;
public float distance = 10.0f;
public float xSpeed = 250.0f;
public float ySpeed = 120.0f;
public float yMinLimit = -20;
public float yMaxLimit = 80;
public float zoomSpeed = 5;
public float minDistance = 2;
public float maxDistance = 30;
private float x;
private float y;

public void Start () {
	Vector3 angles = transform.eulerAngles;
	x = angles.y;
	// Euler angles come back in 0 to 360, so pitch is shifted to -180 to 180 before it meets the
	// clamp; for example 340 becomes -20, inside yMinLimit.
	y = angles.x > 180 ? angles.x - 360 : angles.x;
}

/// <summary>
/// Orbits the target: Mouse X and Mouse Y turn the camera, Mouse ScrollWheel zooms.
/// </summary>
public void LateUpdate () {
	if (target) {
		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * zoomSpeed, minDistance, maxDistance);

		Quaternion rotation = Quaternion.Euler(y, x, 0);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3(0, 0, -distance) + target.position;
	}
}

public void SetTarget (Transform t) {
	target = t;
}
}
