/*
 * Turns this object to face target, either at once or by slerping a deltaTime-scaled fraction of
 * the way each late update.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
   public Transform target;
   public float damping = 6f;
   public bool smooth = true;
   
   public virtual void LateUpdate(){
      if (target){
         if (smooth){
            Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
            // With damping 6 at 0.02 s per frame, the rotation moves 12% toward the goal each
            // frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
         }
         else{
            transform.LookAt(target);
      	}
      }
   }
   
   public virtual void Start(){
      if (rigidbody){
         // Frozen physics rotation keeps the rigidbody from fighting the scripted rotation.
         rigidbody.freezeRotation = true;
      }
   }
}
