/*
 * Drives a rolling sound from this rigidbody's speed while it is near the ground, and flags
 * collisions for Hitsound. Update raycasts down every frame: above 2.25 units the sound pauses;
 * otherwise only the owner plays it, with volume from velocity times the FX slider on
 * ConnectionGUI. OnCollisionEnter raises hitSomeObj with a HitVolume for about 0.1 s on the owner.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Sound : MonoBehaviour
{
   public float Volume;
   public AudioClip otherClip;
   public AudioClip cpRolling;
   public GameObject Obj1;
   public GameObject hitsound;
   public float Collisionmag;
   public bool hitSomeObj;
   public float distanceToGround = 0;
   public float HitVolume;
   
   public virtual void Start ()
   {
      Obj1 = GameObject.Find("/ConnectionGUI");
      hitsound = GameObject.Find("/ConnectionGUI/Sounds/Hitsound");
      
   }
   
   public virtual System.Collections.IEnumerator OnCollisionExit(Collision collisionInfo)
   {
      if (networkView.isMine)
      {
         yield return new WaitForSeconds(.1f);
      }
   }

   public virtual void Update ()
   {
       RaycastHit hitSometing;
       if(Physics.Raycast(transform.position, -Vector3.up, out hitSometing)){
           // If the ray hits nothing, the last measured distance is kept.
           distanceToGround = hitSometing.distance;
       }
       if (distanceToGround >= 2.25)
       {
           audio.volume = 0;
           audio.Pause();
       }
       else
       {
           // Velocity components are summed with their signs, so opposite x and z motion can
           // cancel each other out.
           Volume = Mathf.Abs((transform.rigidbody.velocity.x+transform.rigidbody.velocity.y*.5f+transform.rigidbody.velocity.z)*.25f)*.1f;

           if (networkView.isMine)
           {
               if (!audio.isPlaying)
               {
                   audio.Play();
               }
               // For a velocity of (4, 0, 0): 4 times 0.25 times 0.1 is 0.1, and times 100/90 and
               // 0.1 gives about 0.011 before the slider factor.
               audio.volume = Mathf.Abs((transform.rigidbody.velocity.x+transform.rigidbody.velocity.y*.5f+transform.rigidbody.velocity.z)*.25f*.1f)*100/90*.1f;
           }
       }

      if (networkView.isMine)
      {
         object fxSlider = UnityRuntimeServices.GetProperty(Obj1.GetComponent("GUIController2"), "FXSlider");
         // A slider of 0.5 multiplies the volume by 5; AudioSource keeps volume within 0 to 1.
         audio.volume *= RuntimeServices.UnboxSingle(fxSlider)*10;
      }
   }
   public virtual void OnCollisionStay(Collision collisionInfo){
      
   }
   
   public virtual System.Collections.IEnumerator OnCollisionEnter(Collision collision)
   {
      if (networkView.isMine)
      {
         // For example, a relative speed of 10 gives a HitVolume of 0.04.
         HitVolume = collision.relativeVelocity.magnitude*.004f;
         hitSomeObj = true;
         // The coroutine holds the flag up for 0.1 s so that Hitsound, polling once per frame, can
         // see it.
         yield return new WaitForSeconds(.1f);
         hitSomeObj = false;
      }
   }
}
