/*
 * Sets up a ball when the network creates it. The owning peer turns off network-driven motion and
 * aims both orbit cameras at the ball. Other peers rename it, tag it as an enemy and let network
 * updates move it.
 */
using UnityEngine;



[System.Serializable]
public class BallNetworkInit : MonoBehaviour
{
	
	
	public void OnNetworkInstantiate (NetworkMessageInfo msg)
	{
		
		
		// Each camera is skipped when its named object is not in the scene.
		if (this.networkView.isMine == true) 
		{
			// My Ball
			
			((Behaviour)this.GetComponent("NetworkRigidbody")).enabled = false;
		
			
			
			
			GameObject camGO;
			MouseOrbit leftOrbit;
			MouseOrbit rightOrbit;
			
				camGO = GameObject.Find("/Main Camera Left");
				
				if (camGO != null) {
				leftOrbit = camGO.GetComponent("MouseOrbit") as MouseOrbit;
				leftOrbit.SetTarget(this.transform); 
				}
				
				camGO = GameObject.Find("/Main Camera Right");
				
				if (camGO != null) {
				rightOrbit = camGO.GetComponent("MouseOrbit") as MouseOrbit;
				rightOrbit.SetTarget(this.transform); 
				}
				


		}
		else 
		{
			// The GameObject is a remote ball
					this.name += "Remote";
			this.gameObject.tag = "Enemy";
			
			((Behaviour)this.GetComponent("NetworkRigidbody")).enabled = true;   
			
		}
	}
	
}
