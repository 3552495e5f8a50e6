/*
 * Keeps the camera behind target at a fixed horizontal distance and eases its yaw and height
 * toward the target's each frame, so it trails the target's motion. It runs in LateUpdate and so
 * uses the target's position after this frame's movement.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
   public Transform target;
   public float distance = 10f;
   public float height = 5f;
   public float heightDamping = 2f;
   public float rotationDamping = 3f;
   
   public virtual void LateUpdate(){
   	if (!target){
   		return;
      }
   	float wantedRotationAngle = target.eulerAngles.y;
   	float wantedHeight = target.position.y + height;
   	float currentRotationAngle = transform.eulerAngles.y;
   	float currentHeight = transform.position.y;
   	// Damping times deltaTime is the fraction of the gap closed per frame; 3 times 0.02 closes 6%
   	// of the angle.
   	currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
   	currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
   	Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
   	transform.position = target.position;
      // The offset follows the eased yaw only, so the target's pitch and roll never move the
      // camera.
      transform.position -= currentRotation * Vector3.forward * distance;
      transform.position = new Vector3(transform.position.x,(currentHeight), transform.position.z);
      transform.LookAt(target);
   }
}
