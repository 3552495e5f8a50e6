/*
 * Handles a pick-up that awards points. When the locally owned player enters the trigger, it plays
 * fireworks on all peers and posts a played record through the OnlineServiceClient on
 * ConnectionGUI. It then gives the local PlayerData the pick-up's current value as points plus one
 * level, lowers the value held by the child PowerUpData, and moves the GUI's restart point to this
 * spot. Value is read once in Start and sets the size of each decrease, while RemainingValue is
 * reloaded from the child data on every pick-up.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PowerUpTrigger : MonoBehaviour
{

    public GameObject goPowerUp;
    
	/// <summary>
	/// Holds the points awarded on the current pick-up, then the lowered value sent to PowerUpData.
	/// </summary>
	public float RemainingValue;
    
	/// <summary>
	/// Child PowerUpData value captured at Start; each pick-up lowers the value it sends by a
	/// quarter of this.
	/// </summary>
	public float Value;
	
	public Component PowerUpComponent;
	
	public PlayerData PlayerDataObj;
    
	public PowerUpData PUDCO;
    
	public GameObject Obj1;
    
	public GameObject ConnectionGuiObject;
    
	public float FXSlider;
    
	public int iMaxEmisions;
    
	private object _guiRect;
    
	public Boolean showMessage;
    
	public string strSuperlative;
	
	public PowerUpTrigger()
	{
	}

    public virtual void Start()
    {
        // OnTriggerEnter depends on finding this PowerUpData on the object or on a child.
        this.PUDCO = (PowerUpData)this.transform.GetComponentInChildren(typeof(PowerUpData));
        if(this.PUDCO != null)
            this.Value = this.PUDCO.Value;
        this.Obj1 = GameObject.Find("/ConnectionGUI");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
		// Only the peer whose player touched the trigger runs this, so each pick-up sends its RPCs
		// once.
		if(other.transform.networkView.isMine)
        {
            object gameType = null;
            object playerName = null;
            Component onlineServiceClient = null;
            bool canUpdate = false;
            // If there is no ConnectionGUI object, these stay null and false, which selects the
            // Unregistered branch below.
            if(this.Obj1 != null)
            {
                gameType = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.Obj1.GetComponent("GUIController2"), "gameType");
                playerName = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.Obj1.GetComponent("GUIController2"), "playerName");
                onlineServiceClient = this.Obj1.GetComponent("OnlineServiceClient");
                canUpdate = (bool)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.Obj1.GetComponent("GUIController2"), "canUpdateProfile");
            }
            this.networkView.RPC("FireWorks", RPCMode.All, new object[] { true });
            this.RemainingValue = this.PUDCO.Value;
			PlayerData[] playerDataObj = (PlayerData[])UnityEngine.Object.FindObjectsOfType(typeof(PlayerData));
            for(int i = 0, playerDataObjLength = playerDataObj.Length; i < playerDataObjLength; i += 1)
            {
                if(playerDataObj[i].networkView.isMine)
                {
                    this.PlayerDataObj = playerDataObj[i];
                    // Query-string style fragment of the local time split into named parts, passed
                    // to PostPlayed after the level.
                    string dateStamp = "&Year=" + DateTime.Now.Year + "&Month=" + DateTime.Now.Month + "&Day=" + DateTime.Now.Day + "&Hour=" + DateTime.Now.Hour + "&Minute=" + DateTime.Now.Minute + "&Second=" + DateTime.Now.Second;
                    // canUpdateProfile decides whether the player's name or the literal
                    // Unregistered is posted.
                    if(canUpdate)
                    {
                        UnityScript.Lang.UnityRuntimeServices.Invoke(onlineServiceClient, "PostPlayed", new object[] { playerName, gameType, "KinetXsphere", playerDataObj[i].level, dateStamp }, typeof(UnityEngine.MonoBehaviour));
                    }
                    else
                    {
                        UnityScript.Lang.UnityRuntimeServices.Invoke(onlineServiceClient, "PostPlayed", new object[] { "Unregistered", gameType, "KinetXsphere", playerDataObj[i].level, dateStamp }, typeof(UnityEngine.MonoBehaviour));
                    }
                }
            }
			// The cast truncates, so a remaining value of 12.9 awards 12 points; both RPCs go to
			// all peers from the local player's PlayerData.
			int points = (int)this.RemainingValue;
			this.PlayerDataObj.networkView.RPC("AddToScore", RPCMode.All, new object[] { points });
			this.PlayerDataObj.networkView.RPC("AddToLevel", RPCMode.All, new object[] { 1 });
			this.PowerUpComponent = this.transform.GetComponentInChildren(typeof(PowerUpData));
			// The decrease uses the Start-time Value, not the remaining one: with Value 100 and
			// 100 awarded, 75 is sent to SetValue.
			this.RemainingValue -= this.Value * 0.25f;
			this.PowerUpComponent.networkView.RPC("SetValue", RPCMode.All, new object[] { this.RemainingValue });
            if(this.ConnectionGuiObject == null)
                this.ConnectionGuiObject = GameObject.Find("/ConnectionGUI");
            // The restart point is set by property name to 20 units below this trigger.
            if(this.ConnectionGuiObject != null)
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.ConnectionGuiObject.GetComponent("GUIController2"), "restartPoint", new Vector3(this.transform.position.x, this.transform.position.y - 20, this.transform.position.z));
        }
    }

    [RPC()]
	public virtual void FireWorks(bool emit)
    {
        Component[] items = this.GetComponentsInChildren(typeof(ParticleEmitter));
        for(int i = 0, itemsLength = items.Length; i < itemsLength; i+=1) {
			((ParticleEmitter)items[i]).emit = true;
		}
        if(this.Obj1 == null)
            this.Obj1 = GameObject.Find("/ConnectionGUI");
        if(this.Obj1 != null)
        {
            this.FXSlider = (float)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.Obj1.GetComponent("GUIController2"), "FXSlider");
            this.audio.volume = this.FXSlider;
        }
        this.audio.Play();
    }
}
