/*
 * When the local player's object enters the trigger, awards points equal to the power-up's live
 * value. It shows fireworks scaled by how much of the starting value remains, and lowers the value
 * on every peer by a quarter of the start. After the pickup sound ends it asks PowerUpData to
 * destroy the parent if nothing is left, then stops the fireworks. Value caches the starting
 * amount, and PUDCO holds the live synced value.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum option
{
   PerDuration,
   PerSecond
}

[Serializable]
public class scPowerUp : MonoBehaviour
{
   public GameObject goPowerUp;
   public float RemainingValue;
   public float Value;
   public Component ChildPowerUp;
   public PlayerData PlayerDataObj;
   public PowerUpData PUDCO;
   public GameObject Obj1;
   
   public virtual void Start()
   {
      // The search starts at the parent, so the PowerUpData may sit on a sibling object.
      PUDCO = (PowerUpData) transform.parent.transform.GetComponentInChildren(typeof(PowerUpData));
      Value = PUDCO.Value;
   }
   
   public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
   {
     // Only the peer that owns the entering object handles the pickup.
     if (other.transform.networkView.isMine) 
     {
       
      // A negative value ends the coroutine with no effects, while exactly zero still proceeds.
      if (!(PUDCO.Value < 0))
      {
         // With a start of 100 and a live value of 50, emission is 500 times 0.5, which is 250.
         networkView.RPC("FireWorks", RPCMode.All, true, PUDCO.Value / Value);
      }
      else
      {
         yield break;         
      }
      RemainingValue = PUDCO.Value;
      int x = 0;
      // If several owned PlayerData objects exist, the last one found is used.
      PlayerData[] PlayerDatas = (PlayerData[])UnityEngine.Object.FindObjectsOfType(typeof(PlayerData));
      for (int length = PlayerDatas.Length; x < length; x++ )
      {
         if (PlayerDatas[x].networkView.isMine)
         {
            PlayerDataObj = PlayerDatas[x];
         }
      }
      // The cast truncates, so a value of 37.9 awards 37 points.
      int points = (int)RemainingValue;
      PlayerDataObj.networkView.RPC("AddToScore", RPCMode.All, points);
      
      ChildPowerUp = transform.parent.transform.GetComponentInChildren(typeof(PowerUpData));
      // With a start of 100, the value goes 100, 75, 50, 25, 0, so four pickups empty a full
      // power-up.
      RemainingValue -= Value * .25f;
      ChildPowerUp.networkView.RPC("SetValue", RPCMode.All, RemainingValue);
      // The collider is removed as soon as the value reaches zero, while destruction waits for the
      // sound to finish.
      ChildPowerUp.networkView.RPC("CheckToDisableCollider", RPCMode.All, RemainingValue);

      while (audio.isPlaying)
      {
         yield return null;
      }
      ChildPowerUp.networkView.RPC("CheckToDestroy", RPCMode.All, RemainingValue);
      networkView.RPC("FireWorks", RPCMode.All, false, 0f);
      }
   }

   /// <summary>
   /// Run on every peer to start or stop the child particle emitters and the pickup sound.
   /// </summary>
   [RPC]
   public virtual void FireWorks(bool emit, float ProportionalValue)
   {
      Component[] Emitters = GetComponentsInChildren(typeof(ParticleEmitter));
      for (int x = 0, length = Emitters.Length; x < length; x++)
      {
         // Emission scales with the remaining fraction, and Simulate advances each emitter by 0.01
         // s so that particles show at once.
         if (emit)
         {
            ((ParticleEmitter)Emitters[x]).minEmission = 500 * ProportionalValue;
            ((ParticleEmitter)Emitters[x]).maxEmission = 500 * ProportionalValue;
            ((ParticleEmitter)Emitters[x]).Simulate(.01f);
         }
         ((ParticleEmitter)Emitters[x]).emit = emit;
      }
      if (emit)
      {
         if (Obj1== null)
         {
            Obj1 = GameObject.Find("/ConnectionGUI");
         }
         if (Obj1 != null)
         {
            object fxSlider = UnityRuntimeServices.GetProperty(Obj1.GetComponent("GUIController2"), "FXSlider");
            // Volume is taken straight from the FX slider, without the extra factor Hitsound
            // applies.
            audio.volume = RuntimeServices.UnboxSingle(fxSlider);
         }
         audio.Play();
      }
   }
}
