/*
 * Once per second while networked, adds 54 and 63 pixels to the x and y of the /GUI/txScoreBalls
 * texture's inset and uses the results as this GUITexture's inset position. It runs in edit mode
 * too. Unlike the small placer, it does not touch the transform.
 */
using UnityEngine;

using System;

[System.Serializable]
[ExecuteInEditMode]
public class ScoreBallsPlacerLarge : MonoBehaviour
{
    public GUISkin skin;
	
	public float updateInterval;
    public float timeLeft;
	
	public ScoreBallsPlacerLarge()
	{
	}
    
	public virtual void Start()
    {
		// 1000 ms times 0.001 gives a one-second period, so the first placement comes after one
		// second.
		this.updateInterval = 1000;
        this.timeLeft = this.updateInterval * 0.001f;
    }
    
	public virtual void OnGUI()
    {
        this.timeLeft -= Time.deltaTime;
        if(this.timeLeft <= 0)
        {
			this.timeLeft = this.updateInterval * 0.001f;

            GUI.skin = this.skin;
            if(Network.peerType != NetworkPeerType.Disconnected)
            {
                GameObject go = GameObject.Find("/GUI/txScoreBalls");
                if(go != null)
                {
					// Rect is a struct, so it is copied, edited and written back; an anchor inset
					// x of 100 gives x 154.
					Rect inset = this.guiTexture.pixelInset;
					inset.x = go.guiTexture.pixelInset.x + 54;
					this.guiTexture.pixelInset = inset;
					inset = this.guiTexture.pixelInset;
					inset.y = go.guiTexture.pixelInset.y + 63;
					this.guiTexture.pixelInset = inset;
                }
            }
        }
    }
}
