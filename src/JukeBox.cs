/*
 * Plays the clips in Queue in order and wraps to the first after the last. Whenever audio stops,
 * song advances, and the mismatch with lastsong starts the new clip. Each frame the volume is set
 * from the song slider on ConnectionGUI.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class JukeBox : MonoBehaviour
{
   public float clipLength;
   public float clipTime;
   public String clipName=String.Empty;
   public GameObject Obj1;
   public AudioClip[] Queue;
   public int song;
   public int lastsong;

   public virtual void Start()
   {
      // Because song starts at -1, the first Update moves it to 0, and since -99 differs from 0,
      // Queue[0] plays at once.
      lastsong = -99;
      song = -1;
   }
   
   public virtual void Update()
   {
      if (!audio.isPlaying)
      {
         if (song+1 < Queue.Length )
         {
            song += 1;
         }
         else
         {
            song = 0;
         }
      }
      if (lastsong != song)
      {
         lastsong = song;
         audio.clip = Queue[song];
         // Only the first clip loops, and only while not connected; OnLevelWasLoaded clears
         // looping so the queue moves on after a level change.
         audio.loop = song == 0 && Network.peerType == NetworkPeerType.Disconnected;
         clipLength = audio.clip.length;
         clipTime = audio.time;
         audio.Play();   
      }
      // The GUI object is looked up once it exists and then cached.
      if (Obj1 == null)
      {
         Obj1 = GameObject.Find("/ConnectionGUI");
      }
      if (Obj1 != null)
      {
         object songSlider = UnityRuntimeServices.GetProperty(Obj1.GetComponent("GUIController2"), "SongSlider");
         audio.volume = RuntimeServices.UnboxSingle(songSlider);
      }
      clipLength = audio.clip.length;
      clipTime = audio.time;
   }
   
   public virtual void OnLevelWasLoaded(){
      audio.loop = false;
   }
}
