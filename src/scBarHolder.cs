/*
 * Shows a GUI bar at its original inset only while the cursor is locked, and collapses it to an
 * empty rect otherwise. The check runs at most every 0.1 s.
 */
using UnityEngine;




[System.Serializable]
public class scBarHolder : MonoBehaviour {

public float Xmin;
public float Xmax;
public float Ymin;
public float Ymax;
public float updateInterval;
public float timeLeft;
public int avgFps;

public void Start () {
// The parent goes to the origin with zero scale before the inset is recorded.
transform.parent.transform.position = new Vector3(0,0,0);
transform.parent.transform.localScale = Vector3.zero;
 Xmin = this.guiTexture.pixelInset.xMin;
 Xmax = this.guiTexture.pixelInset.xMax; 
 Ymin = this.guiTexture.pixelInset.yMin;
 Ymax = this.guiTexture.pixelInset.yMax; 
 updateInterval = 100 ;
 timeLeft = updateInterval*0.001f;
}



public void OnGUI(){

		timeLeft -= Time.deltaTime;
		if( timeLeft > 0)
			return;
	timeLeft = updateInterval*0.001f;
	if (Screen.lockCursor) {
	this.guiTexture.pixelInset = new Rect(Xmin,Ymin,Xmax-Xmin,Ymax-Ymin);
	} else {
		this.guiTexture.pixelInset = new Rect(0,0,0,0);
	}
}
}
