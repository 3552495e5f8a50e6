/*
 * Once per second while networked, moves this object's GUITexture so its pixel inset sits PosX and
 * PosY pixels away from the inset origin of the /GUI/txScoreBalls texture. It zeroes the transform
 * and leaves the inset size as it is.
 */
using UnityEngine;

using System;


[System.Serializable]
public class OffsetScoreBalls : MonoBehaviour
{
    public GUISkin skin;
	
	/// <summary>
	/// Default offsets of 31 and 113 pixels, which can be changed in the inspector.
	/// </summary>
	public int PosX = 31;
	public int PosY = 113;
	public float updateInterval;
    public float timeLeft;
	
	public OffsetScoreBalls()
	{
	}
    
	public virtual void Start()
    {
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
                    transform.position = Vector3.zero;
                    transform.localScale = Vector3.zero;
					// Rect is a struct, so the inset is copied, edited and assigned back; an
					// anchor inset x of 100 gives x 131.
					Rect inset = this.guiTexture.pixelInset;
					inset.x = go.guiTexture.pixelInset.x + this.PosX;
					this.guiTexture.pixelInset = inset;
					inset = this.guiTexture.pixelInset;
					inset.y = go.guiTexture.pixelInset.y + this.PosY;
					this.guiTexture.pixelInset = inset;
                }
            }
        }
    }
}
