/*
 * Holds one player's name, id and counters and keeps copies in sync over the network through RPCs.
 * The owner's Start reads the name from the GUI, picks an id and sends SetData buffered to others.
 * Every instance then asks the PlayerData objects it does not own to resend through SendData. A
 * copy answers only after its own SetData has arrived.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class PlayerData : MonoBehaviour
{
   public int PlayerId;
   public int noPoints;
   public string _name;
   public int level;
   public int noShots;
   public int Rank;
   public bool Status;

   public virtual System.Collections.IEnumerator Start()
   {
      GameObject Obj1 = GameObject.Find("/ConnectionGUI");
      string PlayerName = "Still Initiating";
      if (networkView.isMine && Obj1 != null)
      {
         PlayerName = (string)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(Obj1.GetComponent("GUIController2"), "playerName"), typeof(string));
         // Waits one frame before picking the id and sending.
         yield return null;
         // The integer Range excludes its upper bound, so ids run from 1 to 3999, and nothing
         // checks them for clashes.
         PlayerId = UnityEngine.Random.Range(1, 4000);   
         _name = PlayerName;
         // OthersBuffered means peers that join later also receive this call.
         networkView.RPC("SetData", RPCMode.OthersBuffered, _name, PlayerId, noPoints, level, noShots, Rank);
      }
      int i = 0;
      GameObject[] Players = GameObject.FindGameObjectsWithTag("PlayerData");
      int length = Players.Length;
      while (i < length)
      {
         if (!Players[i].networkView.isMine)
         {
            Players[i].networkView.RPC("SendData", RPCMode.OthersBuffered);
         }
         i++;
      }
   }
   
   [RPC]
   
   public virtual void SendData()
   {
      // Status is set only by SetData, so the owner, who sends SetData only to others, never
      // replies here; only copies that already hold data do.
      if (Status == true)
      {
         networkView.RPC("SetData", RPCMode.Others, _name, PlayerId, noPoints, level, noShots, Rank);
      }
   }
   
   [RPC]
   public virtual void SetData(string str, int id, int nPoints, int nlevel, int nShots, int nRank)
   {
      _name = str;
      PlayerId = id;
      noPoints = nPoints;
      level = nlevel;
      noShots = nShots;
      Rank = nRank;
      Status = true;
   }

   [RPC]
   public virtual void AddToScore(int num)
   {
      noPoints += num;
   }
   
   [RPC]
   public virtual void AddToLevel(int num)
   {
      level += num;
   }
   
   [RPC]
   public virtual void AddToShots(int num)
   {
      noShots += num;
   }
   
   [RPC]
   public virtual void AddToRank(int num)
   {
      // Unlike the other AddTo methods, this one replaces Rank instead of adding to it.
      Rank = num;
   }
}
