/*
 * Once per second, from inside OnGUI, collects every PlayerData in the scene, finds the leaders in
 * points, level and fewest shots, ranks the players by the metric named in the game type from the
 * ConnectionGUI object, and broadcasts the local player's rank through an AddToRank RPC. The game
 * type and the Exitgame finish state are read on every call, before the timer check. The player
 * snapshot, sorting and ranking run only when the countdown runs out or the cached list is empty.
 * Results stay in public fields, so other scripts and the inspector can read them.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[System.Serializable]
public class DisplayScoreBalls : MonoBehaviour
{
    public GUISkin skin;

    public int maxPoints;
	
	/// <summary>
	/// Names of every player tied at the highest point total; cleared and refilled on each refresh.
	/// </summary>
	public UnityScript.Lang.Array maxPName = new UnityScript.Lang.Array();
    
	public int maxShots;
    
	public Vector2 scrlPos;
	
	/// <summary>
	/// Names tied at the lowest shot count, the value that maxShots records.
	/// </summary>
	public UnityScript.Lang.Array maxSName = new UnityScript.Lang.Array();
    
	public int maxLevel;
    
	/// <summary>
	/// Names tied at the highest level.
	/// </summary>
	public UnityScript.Lang.Array maxLName = new UnityScript.Lang.Array();
	
	public int myPoints;
    
	public int myLevel;
    
	public int myShots;
    
	public int myRank;
    
	public string myName;
    
	/// <summary>
	/// Per-player stat arrays, rebuilt with four slots on every refresh; slots past playerCount
	/// keep their default values.
	/// </summary>
	public int[] aLevel;
    
	public int[] aPoints;
    
	public int[] aShots;
    
	public string[] aNames;
    
	public int[] aIDs;
    
	/// <summary>
	/// Rank for each slot of the sorted key array, filled by whichever game-type block runs.
	/// </summary>
	public int[] aRanks;
    
	public string gameType;
    
	public bool inGame;
    
	public GameObject Obj1;
    
	public GameObject Obj2;
    
	/// <summary>
	/// Takes the value of PlayersFinished on refreshes where the game is over and PlayerPos is not
	/// 0.
	/// </summary>
	public int PlayerPos;
    
	public int lastPlayerPos;
    
	public int PlayersFinished;
    
	/// <summary>
	/// Cached PlayerData snapshot; while it is empty, every call refreshes.
	/// </summary>
	public UnityScript.Lang.Array playerDataList = new UnityScript.Lang.Array();
    
	/// <summary>
	/// Interval in milliseconds; the 0.001 factor turns Start's 1000 into one second.
	/// </summary>
	public float updateInterval;
    
	public float timeLeft;
    
	public int playerCount;

    public virtual void Start()
    {
        this.updateInterval = 1000;
        // playerDataList starts empty, so the first ProcessBalls call still refreshes at once,
        // despite this one-second countdown.
        this.timeLeft = this.updateInterval * 0.001f;
    }

    public virtual void ProcessBalls()
    {
		int i;
		PlayerData myPlayer = null;
        PlayerData[] playerDataObj;
        int count;
        bool swapped;
        string swapName;
        // Scene lookups are cached, and Find only runs again while the reference is still null.
        if(Obj1 == null)
            Obj1 = GameObject.Find("/ConnectionGUI");
		if(Obj1 != null)
            this.gameType = (string)UnityScript.Lang.UnityRuntimeServices.GetProperty(Obj1.GetComponent("GUIController2"), "gameType");
		if(Obj2 == null)
            Obj2 = GameObject.Find("Levels/Level1old/Plane");
		if(Obj2 != null)
		{
            // inGame turns false once the local player hits the exit trigger, and PlayersFinished
            // counts the finish RPCs.
            this.inGame = (bool)UnityScript.Lang.UnityRuntimeServices.GetProperty(Obj2.GetComponent("Exitgame"), "inGame");
            this.PlayersFinished = (int)UnityScript.Lang.UnityRuntimeServices.GetProperty(Obj2.GetComponent("Exitgame"), "PlayersFinished");
        }
		this.timeLeft -= Time.deltaTime;
        // Refresh when the one-second countdown has run out, or when no snapshot is held yet.
        if(this.timeLeft <= 0 || this.playerDataList.length == 0)
        {
            this.playerDataList = (UnityScript.Lang.Array)UnityEngine.Object.FindObjectsOfType(typeof(PlayerData));
			this.timeLeft = this.updateInterval * 0.001f;

            GUI.skin = this.skin;
            if(Network.peerType != NetworkPeerType.Disconnected)
            {
                // Zero position and scale make the GUITexture's pixelInset its whole on-screen
                // rectangle, so this pins a 153.75 by 146.25 box to the top-left; with
                // Screen.height 600 and inset height 146.25, y is 453.75.
                transform.position = Vector3.zero;
                transform.localScale = Vector3.zero;
                transform.guiTexture.pixelInset = new Rect(0, Screen.height - transform.guiTexture.pixelInset.height, 153.75f, 146.25f);
            }
            // Sentinels: any real point or level total beats -9999, and any shot count below 9999
            // wins, so maxShots ends as the fewest shots.
            this.maxPoints = -9999;
            this.myPoints = 0;
            this.maxPName.Clear();
            this.maxShots = 9999;
            this.myShots = 0;
            this.maxSName.Clear();
            this.maxLevel = -9999;
            this.myLevel = 0;
            this.maxLName.Clear();
            this.myRank = 0;
			// Four slots each; the fill loop indexes them by player count, so it assumes at most
			// four PlayerData objects.
			this.aLevel = new int[4];
			this.aPoints = new int[4];
            this.aShots = new int[4];
            this.aRanks = new int[4];
			this.aNames = new string[4];
            this.aIDs = new int[4];
            // myRank was reset to 0 just above, so this copies the finish count only when the game
            // is over and PlayerPos is not already 0.
            if(!this.inGame && PlayerPos != this.myRank)
                this.PlayerPos = PlayersFinished;
            i = 0;
            this.playerCount = 0;
			foreach(PlayerData player in this.playerDataList)
            {
                this.aLevel[i] = player.level;
                this.aPoints[i] = player.noPoints;
				this.aShots[i] = player.noShots;
                this.aNames[i] = player._name;
                i += 1;
                // A higher value clears the list and a tie appends to it; points 5, 8, 8 leave
                // maxPoints at 8 with both of the 8 names.
                if(this.maxPoints < player.noPoints)
                {
                    this.maxPoints = player.noPoints;
                    this.maxPName.Clear();
                    this.maxPName.Add(player._name);
                }
                else if(this.maxPoints == player.noPoints)
                {
                    this.maxPName.Add(player._name);
                }
                if(this.maxLevel < player.level)
                {
                    this.maxLevel = player.level;
                    this.maxLName.Clear();
                    this.maxLName.Add(player._name);
                }
                else if(this.maxLevel == player.level)
                {
                    this.maxLName.Add(player._name);
                }
                // Tracks the minimum, so the player with the fewest shots leads here.
                if(player.noShots < this.maxShots)
                {
                    this.maxShots = player.noShots;
                    this.maxSName.Clear();
                    this.maxSName.Add(player._name);
                }
                else if(this.maxShots == player.noShots)
                {
                    this.maxSName.Add(player._name);
                }
				// The locally owned PlayerData supplies the local player's own stats and the name
				// used later to find myRank.
				if((player != null) && player.networkView.isMine)
                {
                    this.myPoints = player.noPoints;
                    this.myLevel = player.level;
                    this.myShots = player.noShots;
                    this.myName = player._name;
                }
            }
            this.playerCount = i;
            if(this.gameType == "Points")
            {
                // Bubble sort of the first playerCount entries into ascending points; only aNames
                // moves with aPoints, so aLevel and aShots keep the order the players were found
                // in.
                swapped = true;
                while (swapped)
                {
                    swapped = false;
                    i = 0;
                    while (i < this.playerCount - 1)
                    {
                        if(this.aPoints[i] > this.aPoints[i + 1])
                        {
                            swapName = this.aNames[i + 1];
                            int swapValue = this.aPoints[i + 1];
                            this.aNames[i + 1] = this.aNames[i];
							this.aPoints[i + 1] = this.aPoints[i];
                            this.aNames[i] = swapName;
                            this.aPoints[i] = swapValue;
                            swapped = true;
                        }
                        i += 1;
                    }
                }
                int rank = 0;
                int lastValue = 0;
                i = 0;
                while (i < this.aPoints.Length)
                {
                    if(this.aPoints[i] != lastValue)
                    {
                        rank += 1;
                        lastValue = this.aPoints[i];
                    }
                    // Ranks count down from the end of the ascending list, so the highest total
                    // gets rank 1 and tied players still get different ranks; three players get 3,
                    // 2, 1, and the unused fourth slot gets 0.
                    this.aRanks[i] = this.playerCount - i;
                    i += 1;
                }
                i = 0;
                while (i < this.playerCount)
                {
                    // Matches by name; if names repeat, the last matching slot sets myRank, and a
                    // game type that matches no block leaves myRank at 0.
                    if(this.myName == this.aNames[i])
                        this.myRank = this.aRanks[i];
                    i += 1;
                }
            }
            // Same scheme as Points but keyed on level, so the highest level gets rank 1.
            if(this.gameType == "Levels")
            {
                swapped = true;
                while (swapped)
                {
                    swapped = false;
                    i = 0;
                    while (i < this.playerCount - 1)
                    {
                        if(this.aLevel[i] > this.aLevel[i + 1])
                        {
                            swapName = this.aNames[i + 1];
                            int swapValue = this.aLevel[i + 1];
                            this.aNames[i + 1] = this.aNames[i];
                            this.aLevel[i + 1] = this.aLevel[i];
                            this.aNames[i] = swapName;
                            this.aLevel[i] = swapValue;
                            swapped = true;
                        }
                        i += 1;
                    }
                }
                int rank = 0;
                int lastValue = 0;
                i = 0;
                while (i < this.aLevel.Length)
                {
                    if(this.aLevel[i] != lastValue)
                    {
                        rank += 1;
                        lastValue = this.aLevel[i];
                    }
                    this.aRanks[i] = this.playerCount - i;
                    i += 1;
                }
                i = 0;
                while (i < this.playerCount)
                {
                    if(this.myName == this.aNames[i])
                        this.myRank = this.aRanks[i];
                    i += 1;
                }
            }
            // The ascending sort puts the fewest shots first.
            if(this.gameType == "Shots")
            {
                swapped = true;
                while (swapped)
                {
                    swapped = false;
                    i = 0;
                    while (i < this.playerCount - 1)
                    {
                        if(this.aShots[i] > this.aShots[i + 1])
                        {
                            swapName = this.aNames[i + 1];
                            int swapValue = this.aShots[i + 1];
                            this.aNames[i + 1] = this.aNames[i];
                            this.aShots[i + 1] = this.aShots[i];
                            this.aNames[i] = swapName;
                            this.aShots[i] = swapValue;
                            swapped = true;
                        }
                        i += 1;
                    }
                }
				int rank = 0;
                // Dense ranking: starting lastValue at -1 gives the first slot rank 1, and equal
                // counts share a rank; shots 3, 3, 7 give ranks 1, 1, 2, and an unused fourth slot
                // holding 0 gets rank 3.
                int lastValue = -1;
                i = 0;
                while (i < this.aShots.Length)
                {
                    if(this.aShots[i] != lastValue)
                    {
                        rank += 1;
                        lastValue = this.aShots[i];
                    }
                    this.aRanks[i] = rank;
                    i += 1;
                }
                i = 0;
                while (i < this.playerCount)
                {
                    if(this.myName == this.aNames[i])
                        this.myRank = this.aRanks[i];
                    i += 1;
                }
            }
            int index = 0;
            // A fresh search finds the local PlayerData to send the RPC from; if several are
            // locally owned, the last one found is used.
            playerDataObj = (PlayerData[])UnityEngine.Object.FindObjectsOfType(typeof(PlayerData));
            count = playerDataObj.Length;
            for(; index < count; index += 1)
            {
                if(playerDataObj[index].networkView.isMine)
                    myPlayer = playerDataObj[index];
            }
            
            // RPCMode.All is not buffered, so a peer that joins later only gets the rank from the
            // next refresh.
            if((myPlayer != null))
                myPlayer.networkView.RPC("AddToRank", RPCMode.All, new object[] { this.myRank });
        }
    }

    public virtual void OnGUI()
    {
        // Runs on every GUI event; the countdown inside ProcessBalls limits how often the snapshot
        // and ranking work runs.
        this.ProcessBalls();
    }
}
