/*
 * Plays a hit sound while the Sound component on the Player-tagged object reports a collision.
 * Volume follows that hit's strength times the FX slider, which is read by name from
 * GUIController2 on ConnectionGUI. Sound raises hitSomeObj for about 0.1 s per collision, and this
 * component polls it every frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Hitsound : MonoBehaviour
{
   public AudioClip glassClip;
   public AudioClip otherClip;
   public GameObject hitsound;
   public float Collisionmag;
   public bool hit;
   public float CurrentVolume;
   public GameObject Obj1;
   public virtual void Start ()
   {
      hitsound = GameObject.FindWithTag("Player");
      Obj1 = GameObject.Find("/ConnectionGUI");
   }
   
   public virtual void Update ()
   {
      object FXVolume = UnityRuntimeServices.GetProperty(Obj1.GetComponent("GUIController2"), "FXSlider");
      // Both hit branches below overwrite this product, so it lasts past this frame only while no
      // Player is found.
      audio.volume *= RuntimeServices.UnboxSingle(FXVolume) * 2.5f;
         
      if (hitsound != null)
      {
         bool hitSomeObj = ((Sound)hitsound.GetComponent("Sound")).hitSomeObj;
         float HitVolume = ((Sound)hitsound.GetComponent("Sound")).HitVolume;
          
         if (hitSomeObj)
         {
            if (!audio.isPlaying)
            {
               audio.Play();
            }
            hit = true;
            // For example, a HitVolume of 0.04 with the slider at 0.5 gives a volume of 0.04.
            audio.volume = HitVolume * RuntimeServices.UnboxSingle(FXVolume) * 2.0f;
            CurrentVolume = HitVolume;
         }
         else
         {
            audio.Stop();
            hit = false;
            audio.volume = 0;
         }
      }
      else
      {
         // Both lookups are retried every frame until a Player-tagged object exists.
         hitsound = GameObject.FindWithTag("Player");
         Obj1 = GameObject.Find("/ConnectionGUI");
      }
   }
}
