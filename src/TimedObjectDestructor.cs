/*
 * Destroys its game object timeOut seconds after Awake, and can first detach its children so that
 * they stay.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
   public float timeOut = 1f;
   public bool detachChildren = false;
   
   public virtual void Awake(){
       Invoke ("DestroyNow", timeOut);
   }
   
   public virtual void DestroyNow(){
      if (detachChildren){
         transform.DetachChildren();
      }
      UnityEngine.Object.DestroyObject(gameObject);
   }
}
