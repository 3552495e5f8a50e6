/*
 * Shows one score as a frame picked from a strip of tiles. Start sizes the frames, builds a
 * transparent work texture and finds the destination GUI element. Update maps this score against
 * the maximum to a frame index, then copies that tile into the work texture shown by the
 * destination.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ScoreBallsTextureCycler : MonoBehaviour
{
	public int uvAnimationTileX = 24;
	public int uvAnimationTileY = 1;

	public float framesPerSecond = 1.0f;
	public int frameNumber;
	public int index;
	
	public string destname = "                 ";
	public string stripname = "                 ";
	
	public Vector2 offset;
    public Vector2 FrameSize;
    public Vector2 stripsize;
    public Texture2D tex;
    
   	public GameObject GO;
   	
public string typeStr = "";
public string destStr = "";

public int oldIndex;

public GameObject Dest;



public int maxScore = -9999;
public UnityScript.Lang.Array maxName = new UnityScript.Lang.Array();

public int myScore = -9999;

public DisplayScoreBalls DSBScript;

public void Start()
{ 
     this.frameNumber = 0;
     
     // Starts at a value that no index can take, so the first Update always copies a frame.
     this.oldIndex = -11;

          this.stripsize = new Vector2(this.guiTexture.texture.width, this.guiTexture.texture.height);
                
                GO = GameObject.Find("/GUI/txScoreBalls");
     // When this object is missing, nothing is prepared and DSBScript stays unset. Update then
     // falls back to frame 0 and has no destination to draw into.
     if (GO != null) {
            	this.FrameSize = new Vector2(this.stripsize.x/this.uvAnimationTileX, this.stripsize.y/this.uvAnimationTileY);


if (tex != null) {
	Destroy(tex);
}

tex = new Texture2D((int)GO.guiTexture.pixelInset.width, (int)GO.guiTexture.pixelInset.height, TextureFormat.ARGB32, false);

tex.name = "Temp";

Color[] texcols = tex.GetPixels(0,0, tex.width, tex.height, 0);

Color myColor;
myColor=Color.black;
myColor.a = 0;

int i;

for (i = 0; i < tex.width * tex.height; i++)
{
	texcols[i] = myColor;
}

tex.SetPixels(0,0, tex.width, tex.height, texcols);

tex.Apply();

// The destination child is named tx followed by typeStr and destStr, under /GUI/txScoreBalls.
Dest = GameObject.Find("/GUI/txScoreBalls/" + "tx" + typeStr + destStr);

DSBScript = (DisplayScoreBalls)this.transform.parent.GetComponent(typeof(DisplayScoreBalls));
}	
}

public void Update()
{

	if (DSBScript != null) {
		
		switch (typeStr) { // maybe bad coding for easy scaling of more types in the future
								
				case "Points" :
				   maxName = DSBScript.maxPName;
				   maxScore = DSBScript.maxPoints;
				   myScore = DSBScript.myPoints;
				   break;
				   
				case "Level" :
				   maxName = DSBScript.maxLName;
				   maxScore = DSBScript.maxLevel;
				   myScore = DSBScript.myLevel;
				   break;
				   
				case "Shots" :
					maxName = DSBScript.maxSName;
					maxScore = DSBScript.myShots;
					myScore = DSBScript.maxShots;
				   break;
				   
				case "Rank" :
					// Rank 0 gives 20 out of 100, which maps to frame 4 of 24.
					maxScore = 100;
					myScore = (DSBScript.myRank+1) * 20;
				   break;
				 
		}
		} else {
			// With no score source, the ratio of 0 to 9999 yields frame 0.
			maxName.Clear();
			maxScore = 9999;
			myScore = 0;
		}
		
		if (maxScore > 0) {
		// The ratio is spread over frames 0 to tiles-1 and then shifted down half a frame. With 24
		// tiles, 50 of 100 gives round(11.5 - 0.5) = 11.
		frameNumber = (int)Mathf.Round((myScore * 1.000f / (maxScore*1.000f)) * 100.000f * ((uvAnimationTileX*uvAnimationTileY - 1.000f) / 100) - 0.5f);    // update frameNumber based on x and y progress
		
		// The last frame is reserved for a sole leader, so a shared maximum shows the frame before
		// it.
		if ((frameNumber == (uvAnimationTileX*uvAnimationTileY-1)) && (maxName.length > 1)) { // if more than 1 player holds the max then move back 1 frame
			frameNumber--;	
		
		}
		
		
		}

// Frame -1 switches to cycling through all frames over time.
if(this.frameNumber == -1) {
    	// Calculate index
    	index = (int)(Time.time * framesPerSecond);
   		// Repeat when exhausting all frames
   		index = index % (uvAnimationTileX * uvAnimationTileY);
    } else {
    	this.index = frameNumber;
    	
    	if (this.index > (uvAnimationTileX * uvAnimationTileY - 1)) {
    	this.index = (uvAnimationTileX * uvAnimationTileY - 1);
    	}
    }

    
    	
    	// split into horizontal and vertical index
    if (oldIndex != index) {
    oldIndex = index;
    // Row-major split: index 30 with 24 columns is column 6, row 1.
    int uIndex = index % uvAnimationTileX;
    int vIndex = index / uvAnimationTileX;

    	// build offset
    offset = new Vector2 (uIndex * FrameSize.x, vIndex * FrameSize.y);


if (Dest != null) {



Dest.guiTexture.texture = tex;
destname = Dest.guiTexture.texture.name;

// Copies one tile into the lower-left corner of the work texture, which Start sized from the GUI
// element's inset.
Color[] framePixels = ((Texture2D)this.guiTexture.texture).GetPixels((int)offset.x, (int)offset.y, (int)FrameSize.x, (int)FrameSize.y, 0);
((Texture2D)Dest.guiTexture.texture).SetPixels(0, 0, (int)FrameSize.x, (int)FrameSize.y, framePixels);
        
((Texture2D)Dest.guiTexture.texture).Apply();
}
    
	}
	
}
    
}
