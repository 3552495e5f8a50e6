/*
 * Once per second while networked, zeroes this object's transform and places its GUITexture inset
 * 35 pixels along x and 25 along y from the /GUI/txScoreBalls texture's inset origin. The inset
 * size is left unchanged.
 */
using UnityEngine;

using System;

[System.Serializable]
public class ScoreBallsPlacerSmall : MonoBehaviour
{
    public GUISkin skin;
	
	public float updateInterval;
    public float timeLeft;
	
	public ScoreBallsPlacerSmall()
	{
	}

    public virtual void Start()
    {
		// 1000 ms times 0.001 gives a one-second period; no placement happens in the first second.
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
                    // Zero position and scale make the pixel inset the texture's whole screen
                    // rectangle, so only the inset decides where it is drawn and how big it is.
                    transform.position = Vector3.zero;
                    transform.localScale = Vector3.zero;
					Rect inset = this.guiTexture.pixelInset;
					// Anchor-relative offset; an anchor inset at x 100, y 40 gives x 135, y 65.
					inset.x = go.guiTexture.pixelInset.x + 35;
					this.guiTexture.pixelInset = inset;
					inset = this.guiTexture.pixelInset;
					inset.y = go.guiTexture.pixelInset.y + 25;
					this.guiTexture.pixelInset = inset;
                }
            }
        }
    }
}
