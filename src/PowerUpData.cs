/*
 * Holds a power-up's network-synced Value. The owner broadcasts Value at start, and each client
 * asks other peers to resend it. scPowerUp then sends the RPCs that lower Value and, once it is
 * zero or below, remove the Proton child's collider or destroy the parent object.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerUpData : MonoBehaviour
{
   public float Value;
   public bool Status;
	
   public virtual void Start ()
   {
      if (networkView.isMine)
      {
         // RPCMode.All also runs SetData here, so the owner's Status becomes true.
         networkView.RPC("SetData", RPCMode.All, Value);
      }
      if(!Network.isServer)
      {
         networkView.RPC("SendData", RPCMode.Others);
      }
   }
   
   [RPC]
   public virtual void SendData()
   {
      if (Status == true)
      {
         networkView.RPC("SetData", RPCMode.Others, Value);
      }
   }
   
   [RPC]
   public virtual void SetData(float floatValue)
   {
      Value = floatValue;  
      Status = true;
   }
   
   [RPC]
   public virtual void AddToValue(float floatnum)
   {
      Value += floatnum;
   }
   
   [RPC]
   public virtual void SetValue(float floatnum)
   {
	   Value = floatnum;
   }

   [RPC]
   public virtual void CheckToDestroy(float floatnum)
   {
      Value = floatnum;
      if(Value <= 0)
   	{
   		// Destroying the parent also removes this object and its siblings.
   		GameObject Parent = transform.parent.gameObject;
   		Destroy(Parent);
   	}
   }
   
   [RPC]
   public virtual void CheckToDisableCollider(float floatnum)
   {
      Value = floatnum;
      if(Value <= 0)
   	{
   		GameObject Parent = transform.parent.gameObject;
         // The hierarchy path is built from the parent's name; the collider goes and the object
         // stays.
         GameObject  ObstSound = GameObject.Find(Parent.name + "/Proton");
         if (ObstSound != null)
         {
            Destroy(ObstSound.collider);
         }
   	}
   }

}
