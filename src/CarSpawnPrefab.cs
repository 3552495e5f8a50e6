/*
 * Spawns this peer's networked player prefab at a random point when a network level loads, and
 * clears a disconnected player's buffered RPCs and objects.
 */
using System;
using UnityEngine;

[Serializable]
public class CarSpawnPrefab : MonoBehaviour
{
   public Transform playerPrefab;
   
   public virtual void OnNetworkLoadedLevel(){
      // x and z each fall in 0 to 20 and y is fixed at 4; for example, a Random.value of 0.5 gives
      // x = 10.
      Vector3 RandomSpawn = new Vector3();
      RandomSpawn.x = 20f*UnityEngine.Random.value;
      RandomSpawn.y = 4;
      RandomSpawn.z = 20f*UnityEngine.Random.value;
   	Network.Instantiate(playerPrefab, RandomSpawn, transform.rotation, 0);
   }
   
   public virtual void OnPlayerDisconnected(NetworkPlayer player){
      Debug.Log("Server destroying player");
      Network.RemoveRPCs(player, 0);
      Network.DestroyPlayerObjects(player);
   }
}
