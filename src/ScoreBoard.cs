/*
 * Draws a score board at the top right while the Show Scores button is held in a networked game.
 * It lists the local player's name, rank, points, level and shots first, then each other player.
 * The text is rebuilt from all PlayerData objects at most every 0.2 seconds of held time and is
 * cached in scoretext between rebuilds. It also sends buffered AddOnPlayerConnected RPCs: +1 when
 * a network level finishes loading and -1 when a player disconnects.
 */
using UnityEngine;

[System.Serializable]
public class ScoreBoard : MonoBehaviour
{
    public UnityEngine.Vector2 scrlPos;
	
	public string scoretext;
    public GUISkin skin;

    public int dsbConnectedPlayers;
	
	public float updateInterval;
    public float timeLeft;
	
	public object scGUIController2;
	
    public object dsgGameType;

    public GameObject ConnectionGui;
	
	public ScoreBoard()
	{
		this.scoretext = string.Empty;
	}
	        
    public virtual void Start()
    {
        // 200 ms period; starting timeLeft at 0 makes the first held frame rebuild at once.
        this.updateInterval = 200;
        this.timeLeft = 0;
        // ConnectionGUI and its GUIController2 must exist at Start; the game type is read only
        // here, so later changes to it are not shown.
        this.ConnectionGui = GameObject.Find("ConnectionGUI");
        this.scGUIController2 = this.ConnectionGui.GetComponent("GUIController2");
        this.dsgGameType = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.scGUIController2, "gameType");
    }

    public virtual void OnNetworkLoadedLevel()
    {
        this.networkView.RPC("AddOnPlayerConnected", RPCMode.AllBuffered, new object[] { 1 });
    }

    public virtual void OnPlayerDisconnected(NetworkPlayer player)
    {
        this.networkView.RPC("AddOnPlayerConnected", RPCMode.AllBuffered, new object[] { -1 });
    }

    public virtual void OnGUI()
    {
        GUI.skin = this.skin;
		int i;
		int num1;
		int j;
        PlayerData[] playerDataObj;
		int num2;
		if(Network.peerType != NetworkPeerType.Disconnected && Input.GetButton("Show Scores"))
        {
            GUI.skin = this.skin;
            // Height grows by 100 pixels for each connected player counted at the last rebuild, so
            // 2 players give 260; before the first rebuild the count is 0 and the box is 60 tall.
            GUI.Box(new Rect(Screen.width - 210, 25, 200, 60 + 100 * this.dsbConnectedPlayers), "Score Board" + "\n");
            GUILayout.BeginArea(new Rect(Screen.width - 210, 45, 200, Screen.height - 70));
            GUILayout.Space(10);
            this.scrlPos = GUILayout.BeginScrollView(this.scrlPos, new GUILayoutOption[0]);
            // The countdown only runs while the board is shown, so releasing the button pauses it.
            this.timeLeft -= Time.deltaTime;
            if(this.timeLeft <= 0)
            {
                // The box height comes from the connectedPlayers count on GUIController2,
                // refreshed only at rebuilds.
                this.dsbConnectedPlayers = (int)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.scGUIController2, "connectedPlayers");
                this.timeLeft = this.updateInterval * 0.001f;
                this.scoretext = "       Game Type: " + this.dsgGameType + "\n";
                this.scoretext = this.scoretext + ("_____________________" + "\n");
                i = 0;
                // Two passes over the PlayerData objects put the locally owned entry first and
                // every other player after it, each behind a separator line.
                playerDataObj = (PlayerData[])Object.FindObjectsOfType(typeof(PlayerData));
                num1 = playerDataObj.Length;
				for(; i < num1; i += 1)
                {
                    if(playerDataObj[i].networkView.isMine)
                    {
                        this.scoretext = this.scoretext + (" " + " Name:\t" + playerDataObj[i]._name + "\n" + "\t" + " Rank:\t" + playerDataObj[i].Rank + "\n" + "\t" + " Points:" + playerDataObj[i].noPoints + "\n" + "\t" + " Level:\t" + playerDataObj[i].level + "\n" + "\t" + " Shots:\t" + playerDataObj[i].noShots + "\n");
                    }
                }
                j = 0;
                playerDataObj = (PlayerData[])Object.FindObjectsOfType(typeof(PlayerData));
                num2 = playerDataObj.Length;
				for(; j < num2; j += 1)
                {
                    if(!playerDataObj[j].networkView.isMine)
                    {
                        this.scoretext = this.scoretext + ("_____________________" + "\n" + " " + " Name :" + playerDataObj[j]._name + "\n" + "\t" + " Rank :" + playerDataObj[j].Rank + "\n" + "\t" + " Points  :" + playerDataObj[j].noPoints + "\n" + "\t" + " Level   : " + playerDataObj[j].level + "\n" + "\t" + " Shots  : " + playerDataObj[j].noShots + "\n");
                    }
                }
            }
            // Draws the cached text on every GUI event, including those between rebuilds.
            GUILayout.Label(this.scoretext, new GUILayoutOption[0]);
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
    }
}
