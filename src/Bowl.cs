using UnityEngine;
using UnityScript.Lang;



[System.Serializable]
public class Bowl : MonoBehaviour {

public float Power;
public float PowerRate;
public float maxShotPower;
public GameObject Obj1;
public PlayerData PlayerDataObj;

public void Start () {
PowerRate = 50;
maxShotPower = 150000;
Obj1 = GameObject.Find("/ConnectionGUI");
}


/// <summary>
/// Only the local player's ball reacts: holding Bowl builds Power, letting go shoots the ball along
/// the main camera's view and counts a shot.
/// </summary>
public void Update () {

	if (!networkView.isMine)
		return;

	if (Obj1 != null) {
	GUIController2 GUIScript = (GUIController2)Obj1.GetComponent("GUIController2");
	// The pause menu's 'Reset ball in level' puts the ball at rest at the restart point.
	if (GUIScript.blResetBall == 1) {
		rigidbody.velocity = Vector3.zero;
		transform.position = (Vector3)UnityRuntimeServices.GetProperty(GUIScript, "restartPoint");
		GUIScript.blResetBall = 0;
	}
	}

	// Bowl is the mouse button that also clicks the menus: it shoots only while play locks the cursor.
	if (!Screen.lockCursor)
		return;

	if (Input.GetButton("Bowl")) {
	Power += PowerRate * Time.deltaTime;
	}

	if (Input.GetButtonUp("Bowl")) {
	// Force is maxShotPower * Power / 100, with Power at most 100.
	rigidbody.AddForce(Camera.main.transform.forward * maxShotPower * Mathf.Clamp(Power, 0, 100) / 100);
	Power = 0;

	PlayerData[] PlayerDatas = (PlayerData[])Object.FindObjectsOfType(typeof(PlayerData));
	for (int x = 0; x < PlayerDatas.Length; x++) {
		if (PlayerDatas[x].networkView.isMine) {
			PlayerDataObj = PlayerDatas[x];
		}
	}
	if (PlayerDataObj != null)
	PlayerDataObj.networkView.RPC("AddToShots", RPCMode.All, 1);
	}
}
}
