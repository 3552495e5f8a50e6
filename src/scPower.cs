/*
 * Draws the power bar. At most every 10 ms it reads Power from the Bowl on the Player-tagged
 * object, or on the object passed to SetTarget. It sets the bar height only while the cursor is
 * locked.
 */
using UnityEngine;




[System.Serializable]
public class scPower : MonoBehaviour {
public GameObject disabler;
public float Power;
public GUISkin skin;

public float updateInterval;
public float timeLeft;
public int avgFps;
public GameObject BowlObj;
public float BowlPower;
public Transform TargetTransform;

public void Start () {
transform.parent.transform.position = new Vector3(0,0,0);
transform.parent.transform.localScale = Vector3.zero; 
updateInterval = 10 ;
 timeLeft = updateInterval*0.001f;
}


public void OnGUI()
{

		timeLeft -= Time.deltaTime;
	if( timeLeft > 0)
		return;

timeLeft = updateInterval*0.001f;	
GUI.skin = skin;
if (BowlObj == null)
BowlObj = GameObject.FindWithTag("Player");
if (BowlObj != null)
BowlPower = ((Bowl)BowlObj.GetComponent(typeof(Bowl))).Power;

	if (Screen.lockCursor) {
	if (BowlPower > 100.0f) {
	BowlPower = 100.0f;
	}


	
	
	// Zero becomes a tiny value so that 100/BowlPower stays finite. The height is
	// 137*BowlPower/100, so a power of 50 gives 68.5 pixels.
	if (BowlPower == 0)

		{
		BowlPower = 0.0001f; 
		
		}
		
	this.guiTexture.pixelInset = new Rect(this.guiTexture.pixelInset.xMin,this.guiTexture.pixelInset.yMin,this.guiTexture.pixelInset.xMax - this.guiTexture.pixelInset.xMin,137/ (100/BowlPower));
	}
}

public void SetTarget(Transform t)
{
BowlObj = t.gameObject;
TargetTransform = t;
}


}
