/// <summary>
/// Runs the game's whole menu and session flow as one persistent Unity component, drawn with
/// immediate-mode GUI inside a centred 300 by 400 group. OnGUI switches on the integer `state`,
/// which picks the current screen. Once a network connection exists it switches on `playingState`
/// for the lobby, pause, options and end-of-game scoreboard. Login, registration, profile update,
/// password reminder and leaderboard calls go by name to a component fetched as
/// "OnlineServiceClient", and the screens poll that component's status properties on each call to
/// decide where to go next. Hosting and joining use Unity's legacy Network and MasterServer APIs:
/// the connection callbacks load `levelToLoad`, and OnLevelWasLoaded sends a buffered RPC that
/// raises `connectedPlayers` on every peer. Update reads the finish state from an "Exitgame"
/// component in the level and turns the "Menu" button into pause and resume.
/// </summary>
[System.Serializable]
public class GUIController2 : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// 1-based index that SelectGameType cycles through 1, 2 and 3, mapping to "Points", "Shots"
	/// and "Levels"; it starts at 1 to match the "Points" that Start assigns.
	/// </summary>
	private int intgametype = 1;
	public string gameType;
	public string gameName;
	/// <summary>
	/// 1-based index into PlayerObject; it starts at 1 so that it agrees with Start choosing
	/// PlayerObject[0].
	/// </summary>
	private int intPlayerObjectType = 1;
	/// <summary>
	/// Must hold at least one entry, because Start and SelectPlayerObject index into it without
	/// checking its length.
	/// </summary>
	public string[] PlayerObject;
	public string PlayerObjectType = string.Empty;
	/// <summary>
	/// Leaderboard points posted after a game: remaining players plus one, minus this player's
	/// rank.
	/// </summary>
	public int SendScore;
	/// <summary>
	/// Headline for the multiplayer scoreboard. It is rewritten inside the scoreboard loop, after
	/// the box that shows it has already been drawn, so each pass displays the text left by the
	/// previous pass.
	/// </summary>
	private string ScorBordMessage;
	public int myRank;
	/// <summary>
	/// This player's leaderboard score as text, fetched after a game; an empty string means it has
	/// not been read yet.
	/// </summary>
	public string strGTSS;
	private UnityEngine.Vector2 scrlPos;
	private string scoretext = string.Empty;
	/// <summary>
	/// Copied from the level's "Exitgame" component on each Update while `state` is 4; true while
	/// play is still running.
	/// </summary>
	public bool inGame;
	/// <summary>
	/// Number of players who have finished, copied from "Exitgame"; the scoreboard opens when it
	/// equals the number of players still connected.
	/// </summary>
	public int PlayersFinished;
	public UnityEngine.GUISkin skin;
	public UnityEngine.GUISkin skin2;
	public string levelToLoad = "Level One";
	public string secretKey = "YOUR_SECRET_KEY";
	public string addScoreUrl = string.Empty;
	public string highscoreUrl = string.Empty;
	public string highscore_url = string.Empty;
	private string playerName = string.Empty;
	private string server = "127.0.0.1";
	private bool useN;
	private int listenPort = 8080;
	private bool useNAT;
	public bool igMenu;
	private bool shouldRequirePassword;
	private string password = string.Empty;
	private string usrPassword = string.Empty;
	/// <summary>
	/// Ranges from 1 to 4 through SelectPlayerLimit. The server is started with one slot fewer than
	/// this, because the host counts as a player: a limit of 4 allows 3 incoming connections.
	/// </summary>
	private int playerLimit = 1;
	/// <summary>
	/// Raised by the AddOnPlayerConnected RPC, once for each peer that finished loading the level.
	/// The RPC is buffered, so a peer that joins later also replays the earlier increments.
	/// </summary>
	private int connectedPlayers;
	private string serverName = "null";
	private bool doneProbingPublicIP;
	/// <summary>
	/// The same port is used for hosting and for connecting, so a join ignores whatever port a host
	/// reports.
	/// </summary>
	public int kPort = 23457;
	/// <summary>
	/// Current menu screen; OnGUI's outer switch reads it, and 4 means a network game is active.
	/// </summary>
	public int state;
	/// <summary>
	/// Sub-screen used while `state` is 4: 0 play, 1 pause, 2 to 6 options pages and confirmation,
	/// 7 lobby, 8 loading, 17 ball reset.
	/// </summary>
	public int playingState;
	private UnityEngine.Vector2 scrollPos;
	public bool hasJustPressedEscape;
	private bool showDropdown;
	private int dropdownGridInt;
	private string[] dropdownStrings = new string[]{"drop1", "drop 2", "drop3", "drop 4", "drop5", "drop 6"};
	private UnityEngine.Vector2 scrollViewVector = UnityEngine.Vector2.zero;
	private int lastSelection;
	public float FXSlider = 0.5f;
	private float SongSlider = 0.5f;
	private int lMaxPlayers;
	private int lNoPlayers;
	public int blResetBall;
	private UnityEngine.Vector3 restartPoint;
	private UnityEngine.Quaternion restartRotation;
	private float timeoutHostList;
	private float lastHostListRequest = -1000f;
	private float hostListRefreshTimeout = 10f;
	/// <summary>
	/// Drives the connectivity text on the failure and loading screens. Nothing in this class
	/// assigns it after this initial value.
	/// </summary>
	private UnityEngine.ConnectionTesterStatus natCapable = UnityEngine.ConnectionTesterStatus.Undetermined;
	private bool filterNATHosts;
	private bool probingPublicIP;
	private bool doneTesting;
	private float timer;
	private UnityEngine.GameObject Obj2;
	private object onlineServiceClient;
	private int ConnectedPlayersDebug;
	private int MyPlayerNumber;
	private string strHelp;
	private string strCredit;
	private string strMusic;
	private string strGraphics;
	private float SearchingtimeLeft;
	private float updateInterval;
	private float updateInterval1;
	public float timeLeft1;
	public float timeLeft2;
	public string UserPassword = string.Empty;
	public string UserEmailAddress = string.Empty;
	public bool LogedIn;
	public bool canUpdateProfile;
	public string loginMessage = string.Empty;
	public string regMessage = string.Empty;
	public string LeaderBoardMessage = string.Empty;
	public string ForgotPasswordMessage = string.Empty;
	public string updateCredMessage = string.Empty;
	public bool loginfailed;
	public bool regFailed;
	public bool tbRememberPassword;
	public string sRememberPassword;
	public string UserEmailAddresstest = string.Empty;
	public string UserPasswordtest = string.Empty;
	public string oldPlayerName = string.Empty;
	public string oldUserPassword = string.Empty;
	public bool bsentScore;
	public bool bGotScore;
	/// <summary>
	/// Number of disconnections seen by this object. It is subtracted from connectedPlayers to get
	/// the players still in the game.
	/// </summary>
	public int NoDisconectedPlayers;
	public int LoadedLevel;
	/// <summary>
	/// Number of host-list requests sent; it is shown on the search screen.
	/// </summary>
	public int hostListReqCnt;
	/// <summary>
	/// Seconds left until the next host-list request is allowed. Each refresh resets it to
	/// updateInterval * 0.001, which is 1 second.
	/// </summary>
	public float timeLeft;
	public bool yesyesyes;

	/// <summary>
	/// After a scene loads, it tells every object in the scene that a network level has loaded,
	/// announces this peer to all peers, and switches the menu to the in-game screens.
	/// </summary>
	public virtual void OnLevelWasLoaded()
	{
		UnityEngine.GameObject[] gameObjects = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject)) as UnityEngine.GameObject[];
		int i = 0;
		for (int len = gameObjects.Length; i < len; i++)
		{
			// DontRequireReceiver lets objects without an OnNetworkLoadedLevel method ignore the
			// message instead of raising an error.
			gameObjects[i].SendMessage("OnNetworkLoadedLevel", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		// AllBuffered runs AddOnPlayerConnected on every peer and keeps the call for peers that
		// connect later, so each peer's count includes everyone who loaded.
		this.networkView.RPC("AddOnPlayerConnected", UnityEngine.RPCMode.AllBuffered, new object[]
		{
			1
		});
		// Records the player count as this peer sees it at this moment.
		this.MyPlayerNumber = this.connectedPlayers;
		this.state = 4;
	}

	/// <summary>
	/// RPC target that adds `num` to connectedPlayers; the only sender in this class passes 1.
	/// </summary>
	[UnityEngine.RPC]
	public virtual void AddOnPlayerConnected(int num)
	{
		this.connectedPlayers += num;
	}

	/// <summary>
	/// RPC sent by the lobby's Start Game button to every peer. It starts animations on all
	/// objects, removes the host from the master server list, and returns play to `playingState` 0.
	/// </summary>
	[UnityEngine.RPC]
	public virtual void RPClobby(int num)
	{
		UnityEngine.GameObject[] gameObjects = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject)) as UnityEngine.GameObject[];
		int i = 0;
		for (int len = gameObjects.Length; i < len; i++)
		{
			gameObjects[i].SendMessage("StartAnimation", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		// Unregistering stops quick-match searches from finding this session once it has started.
		UnityEngine.MasterServer.UnregisterHost();
		this.playingState = 0;
	}

	/// <summary>
	/// Unity calls this once InitializeServer succeeds. The host loads the same `levelToLoad` as a
	/// joining client, so both sides run the same scene; OnLevelWasLoaded then takes over.
	/// </summary>
	public virtual void OnServerInitialized()
	{
		this.LoadedLevel++;
		UnityEngine.Application.LoadLevel(this.levelToLoad);
	}

	/// <summary>
	/// Client-side counterpart of OnServerInitialized: once the connection is accepted, the client
	/// loads the shared level.
	/// </summary>
	public virtual void OnConnectedToServer()
	{
		this.LoadedLevel++;
		UnityEngine.Application.LoadLevel(this.levelToLoad);
	}

	public virtual void OnFailedToConnect(UnityEngine.NetworkConnectionError error)
	{
		// State 2 shows the connection-failure screen with its connectivity notes.
		this.state = 2;
	}

	public virtual void OnPlayerDisconnected(UnityEngine.NetworkPlayer player)
	{
		// Runs on the server and removes every network-instantiated object and buffered RPC owned
		// by the player who left.
		UnityEngine.Network.DestroyPlayerObjects(player);
	}

	/// <summary>
	/// Returns to the "Loader" scene. The object is destroyed explicitly here because Awake made it
	/// survive scene loads.
	/// </summary>
	public virtual void OnDisconnectedFromServer(UnityEngine.NetworkDisconnection mode)
	{
		this.NoDisconectedPlayers++;
		UnityEngine.Application.LoadLevel("Loader");
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Points the NAT facilitator at the loopback address and port 10001, replacing the values set
	/// in Awake.
	/// </summary>
	public virtual void ResetIP()
	{
		UnityEngine.Network.natFacilitatorIP = "127.0.0.1";
		UnityEngine.Network.natFacilitatorPort = 10001;
	}

	/// <summary>
	/// Sets the matchmaking endpoints, restores the saved name, email and optional password from
	/// PlayerPrefs, keeps this object alive across scene loads, and records the ball spawn
	/// position.
	/// </summary>
	public virtual void Awake()
	{
		// Master server, NAT facilitator and connection tester each get a fixed host and port
		// before any Network or MasterServer call is made.
		UnityEngine.MasterServer.ipAddress = "masterserver.unity3d.com";
		UnityEngine.MasterServer.port = 23466;
		UnityEngine.Network.natFacilitatorIP = "masterserver.unity3d.com";
		UnityEngine.Network.natFacilitatorPort = 50002;
		UnityEngine.Network.connectionTesterIP = "masterserver.unity3d.com";
		UnityEngine.Network.connectionTesterPort = 10777;
		// On a first run with nothing saved, the name defaults to "UnnamedPlayer", which the name
		// screen (state 18) treats as no name.
		if (!UnityEngine.PlayerPrefs.HasKey("playerName"))
		{
			this.playerName = "UnnamedPlayer";
		}
		else
		{
			this.playerName = UnityEngine.PlayerPrefs.GetString("playerName");
		}
		if (!UnityEngine.PlayerPrefs.HasKey("UserEmailAddress"))
		{
			this.UserEmailAddress = string.Empty;
		}
		else
		{
			this.UserEmailAddress = UnityEngine.PlayerPrefs.GetString("UserEmailAddress");
		}
		// The saved password is restored only when the flag is exactly "true". "False" clears the
		// toggle, and any other value leaves it at its default of false. These literals must match
		// what the login and registration screens write.
		if (!UnityEngine.PlayerPrefs.HasKey("sRememberPassword"))
		{
			this.tbRememberPassword = false;
		}
		else
		{
			this.sRememberPassword = UnityEngine.PlayerPrefs.GetString("sRememberPassword");
			if (this.sRememberPassword == "true")
			{
				this.tbRememberPassword = true;
				if (!UnityEngine.PlayerPrefs.HasKey("UserPassword"))
				{
					this.UserPassword = string.Empty;
				}
				else
				{
					this.UserPassword = UnityEngine.PlayerPrefs.GetString("UserPassword");
				}
			}
			if (this.sRememberPassword == "False")
			{
				this.tbRememberPassword = false;
			}
		}
		// Without this, the next scene load would destroy the menu and its login state.
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.blResetBall = 0;
		// The leading slash limits the search to root-level objects. If nothing is found,
		// restartPoint stays at zero.
		UnityEngine.GameObject obj = UnityEngine.GameObject.Find("/SpawnBall");
		if (obj != null)
		{
			this.restartPoint = obj.transform.position;
		}
	}

	/// <summary>
	/// Finds the online-service component by name, selects the first player object, sets the timers
	/// and builds the static help, credits, music and graphics texts.
	/// </summary>
	public virtual void Start()
	{
		// The component is held as a plain object, so every later call on it goes through
		// UnityRuntimeServices and is looked up by name at runtime.
		this.onlineServiceClient = this.GetComponent("OnlineServiceClient");
		this.PlayerObjectType = this.PlayerObject[0];
		this.updateInterval = 1000f;
		this.updateInterval1 = 20f;
		this.timeLeft = 0f;
		// updateInterval is treated as milliseconds: 1000 * 0.001 gives a 1-second wait. timeLeft
		// starts at 0, so the first host-list request goes out immediately.
		this.SearchingtimeLeft = this.updateInterval * 0.001f;
		this.hostListReqCnt = 0;
		this.gameType = "Points";
		this.strHelp = "\n\tControlls :   \n \n ";
		this.strHelp += "   Shoot :\t\t\t\t\t\tLeft Mouse " + "\n";
		this.strHelp += "    Zoom :\t\t\t\t\t\tScroll Wheel " + "\n";
		this.strHelp += "    ScoreBoard :\t\t\t\tRight Mouse " + "\n";
		this.strHelp += "    See through walls :\tSpace Bar " + "\n\n";
		this.strHelp += "     Points System :" + "\n\n";
		this.strHelp += "    Gold Atom :" + "\n";
		this.strHelp += "    1st Hit :\t\t\t\t\t\t60 " + "\n";
		this.strHelp += "    2nd Hit :\t\t\t\t\t45 " + "\n";
		this.strHelp += "    3rd Hit :\t\t\t\t\t30 " + "\n";
		this.strHelp += "    4th Hit :\t\t\t\t\t\t15 " + "\n\n";
		this.strHelp += "    Silver Atom :" + "\n";
		this.strHelp += "    1st Hit :\t\t\t\t\t\t32 " + "\n";
		this.strHelp += "    2nd Hit :\t\t\t\t\t24 " + "\n";
		this.strHelp += "    3rd Hit :\t\t\t\t\t16 " + "\n";
		this.strHelp += "    4th Hit :\t\t\t\t\t\t8 " + "\n\n";
		this.strHelp += "    Finish Level :" + "\n";
		this.strHelp += "    1st Hit :\t\t\t\t\t\t32 " + "\n";
		this.strHelp += "    2nd Hit :\t\t\t\t\t24 " + "\n";
		this.strHelp += "    3rd Hit :\t\t\t\t\t16 " + "\n";
		this.strHelp += "    4th Hit :\t\t\t\t\t\t8 " + "\n\n";
		this.strHelp += "    Leader Board :" + "\n";
		this.strHelp += "    Only If You'r Loged In" + "\n";
		this.strHelp += "    Score : (Players + 1) - Game Rank" + "\n";
		this.strHelp += "    Ranking : Your Total Score" + "\n\n";
		this.strHelp += "    Trampolines : Silver lattice material" + "\n";
		// strCredit and strMusic start as null, and in C# appending to a null string behaves like
		// appending to an empty one.
		this.strCredit += "\n" + "\t A\tValtaLin Production (C) 2010 - 2011" + "\n";
		this.strCredit += "\n" + "\t Concept :\tAlex Doe " + "\n";
		this.strCredit += "\n" + "\t Coding :\tAlex Doe " + "\n";
		this.strCredit += "  \t\t\t\t\tSam Doe " + "\n";
		this.strCredit += "  \t\t\t\t\tChris Doe " + "\n";
		this.strCredit += "\n" + "\t World :\tAlex Doe " + "\n";
		this.strCredit += "  \t\t\t\t\tSam Doe " + "\n";
		this.strCredit += "  \t\t\t\t\tChris Doe " + "\n";
		this.strCredit += "\n" + "\t Music :\t\tAlex Doe " + "\n";
		this.strCredit += "  \t\t\t\t\tSam Doe " + "\n";
		this.strCredit += "  \t\t\t\t\tChris Doe " + "\n";
		this.strMusic += "\n" + "\tMenu music :" + "\n";
		this.strMusic += "  Journeyman :\t\tAlex Doe" + "\n";
		this.strMusic += "  Space Voyager :\tSam Doe" + "\n";
		this.strMusic += "  Funky :\t\t\t\tAlex Doe " + "\n";
		this.strMusic += "  Eternity :\t\t\tAlex Doe " + "\n";
		this.strGraphics = "\n     Menu Graphics :  \n ";
		// Records the full-screen flag as it was when Start ran; a later toggle does not update
		// this text.
		this.strGraphics += "\n     Full screen : " + UnityEngine.Screen.fullScreen;
		this.strGraphics += "\n     right click and click full screen\n      to go full screen\n";
	}

	/// <summary>
	/// Unity may call this several times per frame, once for each GUI event. Every timer decrement
	/// below therefore counts per call, not per frame, and button results are true only on the call
	/// that handles the click.
	/// </summary>
	public virtual void OnGUI()
	{
		// If the first object tagged "NewMenu" is not this one, that object is destroyed, so a
		// second menu in a newly loaded scene does not draw over this persistent one.
		if (UnityEngine.GameObject.FindWithTag("NewMenu") != this.gameObject)
		{
			UnityEngine.Object.Destroy(UnityEngine.GameObject.FindWithTag("NewMenu"));
		}
		// Returns the last host list received from the master server; screens 5 and 12 read it,
		// and an empty array means no reply or no hosts.
		UnityEngine.HostData[] hostList = UnityEngine.MasterServer.PollHostList();
		string rating = string.Empty;
		// Shrinks this object's transform to nothing on each call. The GUI drawn below does not
		// depend on the transform.
		this.transform.localScale = UnityEngine.Vector3.one * 0f;
		// Every Rect that follows is relative to this group. On a 1024 by 768 screen the group's
		// corner is at (362, 184).
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150, UnityEngine.Screen.height / 2 - 200, 300f, 400f));
		UnityEngine.GUI.skin = this.skin;
		// These two overrides run before the switch on every call. A player who is not logged in
		// is forced back to the login screen, which is why every exit from state 17 sets LogedIn
		// to true first. Any live connection forces the in-game screen and takes precedence.
		if (!this.LogedIn)
		{
			this.state = 17;
		}
		if (UnityEngine.Network.peerType != UnityEngine.NetworkPeerType.Disconnected)
		{
			this.state = 4;
		}

		switch (this.state)
		{
		// Login form. Login, Register, Forgot Password and Skip each set LogedIn so that the
		// override above stops returning here.
		case 17:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 45f, 300f, 320f), this.gameName + "\n Log In ");
			UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 100f, 150f, 50f), "User Name:");
			this.playerName = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 100f, 150f, 30f), this.playerName);
			UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 135f, 150f, 50f), "Password:");
			this.UserPassword = UnityEngine.GUI.PasswordField(new UnityEngine.Rect(130f, 135f, 150f, 30f), this.UserPassword, '*', 25);
			this.tbRememberPassword = UnityEngine.GUI.Toggle(new UnityEngine.Rect(130f, 170f, 165f, 30f), this.tbRememberPassword, "Save Password");
			// Button is checked before the field checks, so a click with an empty name or password
			// is consumed and nothing happens.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 200f, 260f, 30f), "Login") && this.playerName != string.Empty && this.UserPassword != string.Empty)
			{
				// The outcome arrives later through the component's iLogginVerified property,
				// which state 20 polls.
				UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "CheckCredentials", new object[] { this.playerName, this.UserPassword }, typeof(UnityEngine.MonoBehaviour));
				this.LogedIn = true;
				this.loginMessage = "Please Wait\n... Logging In ...";
				this.state = 20;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "Register"))
			{
				this.LogedIn = true;
				this.state = 19;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 280f, 260f, 30f), "Forgot Password"))
			{
				this.LogedIn = true;
				this.state = 24;
			}
			// Skip leads to plain name entry; canUpdateProfile stays false, so no scores are
			// posted for this session.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 320f, 260f, 30f), "Skip"))
			{
				this.LogedIn = true;
				this.state = 18;
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
			}
			break;
		// Name entry for players who skipped login; the name is saved to PlayerPrefs when Start is
		// pressed.
		case 18:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 140f, 300f, 150f), "Welcome to " + this.gameName + "\n Please enter a name: ");
			this.playerName = UnityEngine.GUI.TextField(new UnityEngine.Rect(20f, 200f, 260f, 30f), this.playerName);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "Start"))
			{
				if (this.playerName != string.Empty && this.playerName != "UnnamedPlayer")
				{
					this.LogedIn = true;
				}
				this.state = 0;
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
			}
			break;
		// Registration form. The second password and second email fields are compared with the
		// first ones before anything is sent.
		case 19:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 30f, 300f, 350f), this.gameName + "\n Register Form ");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 95f, 150f, 50f), "User Name:");
			this.playerName = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 95f, 150f, 30f), this.playerName);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 130f, 150f, 50f), "Password:");
			this.UserPassword = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 130f, 150f, 30f), this.UserPassword);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 165f, 150f, 50f), "Password again:");
			this.UserPasswordtest = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 165f, 150f, 30f), this.UserPasswordtest);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 200f, 150f, 50f), "Email:");
			this.UserEmailAddress = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 200f, 150f, 30f), this.UserEmailAddress);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 235f, 150f, 50f), "Email again:");
			this.UserEmailAddresstest = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 235f, 150f, 30f), this.UserEmailAddresstest);
			this.tbRememberPassword = UnityEngine.GUI.Toggle(new UnityEngine.Rect(130f, 270f, 165f, 30f), this.tbRememberPassword, "Save Password");
			// The checks run in sequence and each can overwrite regMessage, so the last failing
			// check decides the message. With the name "a|b" and passwords that differ, the user
			// sees the password-mismatch text. Fields that match but are empty leave the screen
			// unchanged.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 295f, 260f, 30f), "Register"))
			{
				// "Unregistered" is reserved because the lobby posts games of players who are not
				// logged in under that name.
				if (this.playerName.Contains("|") || this.playerName.Contains(",") || this.playerName == "Unregistered")
				{
					this.regMessage = "You may not use ',' or '|'\n in your user name!";
					this.state = 21;
				}
				else if (this.playerName != string.Empty && this.UserPassword != string.Empty && this.UserEmailAddress != string.Empty && this.UserEmailAddress == this.UserEmailAddresstest && this.UserPassword == this.UserPasswordtest)
				{
					// The result comes back through iRegVerified, which state 21 polls.
					UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "Register", new object[] { this.playerName, this.UserPassword, this.UserEmailAddress }, typeof(UnityEngine.MonoBehaviour));
					this.regMessage = "Please Wait\n... Registering ...";
					this.state = 21;
				}
				if (this.UserPassword != this.UserPasswordtest)
				{
					this.regMessage = "The two passwords\ndo not match!";
					this.state = 21;
				}
				if (this.UserEmailAddress != this.UserEmailAddresstest)
				{
					this.regMessage = "The two email addresses\ndo not match!";
					this.state = 21;
				}
			}
			// Leaving the form saves what was typed; the password is kept or deleted according to
			// the toggle. LogedIn becomes false so that the override shows the login screen.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 335f, 260f, 30f), "Back"))
			{
				this.LogedIn = false;
				this.state = 17;
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				if (this.tbRememberPassword)
				{
					UnityEngine.PlayerPrefs.SetString("UserPassword", this.UserPassword);
				}
				else
				{
					UnityEngine.PlayerPrefs.DeleteKey("UserPassword");
				}
				UnityEngine.PlayerPrefs.SetString("UserEmailAddress", this.UserEmailAddress);
			}
			break;
		// Polls the login result on each call: 1 saves the details and unlocks profile features, 2
		// reports wrong credentials, 3 reports a connection failure. Any other value keeps the
		// wait message.
		case 20:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 150f, 300f, 100f), this.loginMessage);
			// EqualityOperator compares the late-bound property value with the boxed 1, because
			// its type is not known at compile time.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iLogginVerified"), 1))
			{
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				UnityEngine.PlayerPrefs.SetString("UserEmailAddress", this.UserEmailAddress);
				if (this.tbRememberPassword)
				{
					// Written as "true" and "False", exactly the literals Awake compares against
					// when the game starts again.
					this.sRememberPassword = "true";
					UnityEngine.PlayerPrefs.SetString("UserPassword", this.UserPassword);
				}
				if (!this.tbRememberPassword)
				{
					this.sRememberPassword = "False";
					UnityEngine.PlayerPrefs.DeleteKey("UserPassword");
				}
				UnityEngine.PlayerPrefs.SetString("sRememberPassword", this.sRememberPassword);
				// canUpdateProfile marks a verified account. It switches the main menu to Update
				// Profile and enables score posting after games.
				this.canUpdateProfile = true;
				this.state = 0;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iLogginVerified"), 2))
			{
				this.loginMessage = "Ooops!\nEnter correct Username and Password";
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iLogginVerified"), 3))
			{
				this.loginMessage = "Ooops!\nCan't connect to host";
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 205f, 260f, 30f), "Back"))
			{
				this.loginfailed = false;
				this.LogedIn = false;
				this.state = 17;
			}
			break;
		// Shows registration progress. Code 1 saves the details and then logs in with the same
		// credentials through state 20. Codes 2 to 5 replace the message with the matching error.
		case 21:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 150f, 300f, 100f), this.regMessage);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iRegVerified"), 1))
			{
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				UnityEngine.PlayerPrefs.SetString("UserEmailAddress", this.UserEmailAddress);
				if (this.tbRememberPassword)
				{
					this.sRememberPassword = "true";
					UnityEngine.PlayerPrefs.SetString("UserPassword", this.UserPassword);
				}
				if (!this.tbRememberPassword)
				{
					this.sRememberPassword = "False";
					UnityEngine.PlayerPrefs.DeleteKey("UserPassword");
				}
				UnityEngine.PlayerPrefs.SetString("sRememberPassword", this.sRememberPassword);
				UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "CheckCredentials", new object[] { this.playerName, this.UserPassword }, typeof(UnityEngine.MonoBehaviour));
				this.loginMessage = "Please Wait\n... Logging In ...";
				this.state = 20;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iRegVerified"), 2))
			{
				this.regMessage = "Sorry\nCan't connect to host!";
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iRegVerified"), 3))
			{
				this.regMessage = "The User Name you chose\n has allready been used!";
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iRegVerified"), 4))
			{
				this.regMessage = "There was a problem \nfinding your email address!";
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iRegVerified"), 5))
			{
				this.regMessage = "Other error: 'DB Error!'";
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 205f, 260f, 30f), "Back"))
			{
				this.state = 19;
			}
			break;
		// Profile update form, entered from the main menu after the old name and password were
		// saved and the password field cleared. Validation and message overwriting work as in the
		// registration form.
		case 22:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 10f, 300f, 375f), this.gameName + "\n Register Form ");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 70f, 150f, 50f), "User Name:");
			this.playerName = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 70f, 150f, 30f), this.playerName);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 105f, 150f, 50f), "Old Password:");
			this.oldUserPassword = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 105f, 150f, 30f), this.oldUserPassword);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 140f, 150f, 50f), "Password:");
			this.UserPassword = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 140f, 150f, 30f), this.UserPassword);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 175f, 150f, 50f), "Password again:");
			this.UserPasswordtest = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 175f, 150f, 30f), this.UserPasswordtest);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 210f, 150f, 50f), "Email:");
			this.UserEmailAddress = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 210f, 150f, 30f), this.UserEmailAddress);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 245f, 150f, 50f), "Email again:");
			this.UserEmailAddresstest = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 245f, 150f, 30f), this.UserEmailAddresstest);
			this.tbRememberPassword = UnityEngine.GUI.Toggle(new UnityEngine.Rect(130f, 275f, 165f, 30f), this.tbRememberPassword, "Save Password");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 300f, 260f, 30f), "Save"))
			{
				if (this.playerName != string.Empty && this.UserPassword != string.Empty && this.UserEmailAddress != string.Empty && this.UserEmailAddress == this.UserEmailAddresstest && this.UserPassword == this.UserPasswordtest)
				{
					// Sends both the old and the new name and password, so the service can
					// identify the account that is being changed.
					UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "UpdateCredentials", new object[] { this.oldPlayerName, this.playerName, this.oldUserPassword, this.UserPassword, this.UserEmailAddress }, typeof(UnityEngine.MonoBehaviour));
					this.updateCredMessage = "Please Wait\n... Updating Profile ...";
					this.state = 23;
				}
				if (this.UserPassword != this.UserPasswordtest)
				{
					this.updateCredMessage = "The two passwords\ndo not match!";
					this.state = 23;
				}
				if (this.UserEmailAddress != this.UserEmailAddresstest)
				{
					this.updateCredMessage = "The two email addresses\ndo not match!";
					this.state = 23;
				}
			}
			// Back restores the name and password saved on entry, discarding the edits.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 340f, 260f, 30f), "Back"))
			{
				this.UserPassword = this.oldUserPassword;
				this.playerName = this.oldPlayerName;
				this.state = 0;
			}
			break;
		// Polls iUpdateCredVerified: 1 returns to the main menu, 2 reports failure. Back reopens
		// the form with its fields intact.
		case 23:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 150f, 300f, 100f), this.updateCredMessage);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iUpdateCredVerified"), 1))
			{
				this.updateCredMessage = "Update succefull!";
				this.state = 0;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "iUpdateCredVerified"), 2))
			{
				this.updateCredMessage = "Update failed!";
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 205f, 260f, 30f), "Back"))
			{
				this.state = 22;
			}
			break;
		// Password reminder request. The email field must not be empty, and the result is polled
		// in state 25.
		case 24:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 150f, 300f, 170f), "Please enter your\nregesterd email address: ");
			this.UserEmailAddress = UnityEngine.GUI.TextField(new UnityEngine.Rect(20f, 205f, 260f, 30f), this.UserEmailAddress);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "Send") && this.UserEmailAddress != string.Empty)
			{
				this.ForgotPasswordMessage = "Please Wait\n... Sending ...";
				UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "ForgotPassword", new object[] { this.UserEmailAddress }, typeof(UnityEngine.MonoBehaviour));
				this.state = 25;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 280f, 260f, 30f), "Back"))
			{
				this.state = 17;
			}
			break;
		// Shows the reminder result from ifpVerified: 1 means sent, 2 means no connection.
		case 25:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 150f, 300f, 100f), this.ForgotPasswordMessage);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "ifpVerified"), 1))
			{
				this.ForgotPasswordMessage = "Profile details sent to\n" + this.UserEmailAddress;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "ifpVerified"), 2))
			{
				this.ForgotPasswordMessage = "Sorry\nCan't connect to host!";
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 205f, 260f, 30f), "Back"))
			{
				// Back acts only after one of the two result messages is shown, because it
				// compares the message text. While "Please Wait" is displayed, pressing it does
				// nothing.
				if (this.ForgotPasswordMessage == "Profile details sent to\n" + this.UserEmailAddress)
				{
					this.state = 17;
				}
				if (this.ForgotPasswordMessage == "Sorry\nCan't connect to host!")
				{
					this.state = 24;
				}
			}
			break;
		// Waits for the leaderboard download started in state 26: glbVerified 1 shows the board, 2
		// shows a connection error.
		case 27:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 150f, 300f, 100f), this.LeaderBoardMessage);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "glbVerified"), 1))
			{
				this.state = 28;
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "glbVerified"), 2))
			{
				this.LeaderBoardMessage = "Sorry\nCan't connect to host!";
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 205f, 260f, 30f), "Back"))
			{
				this.state = 0;
			}
			break;
		// Draws the board as three labels side by side, each made of a heading and the text of one
		// late-bound property of the online component.
		case 28:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 60f, 300f, 300f), string.Concat(new string[]
			{
				"The All Time World Wide\n",
				"'",
				this.gameType,
				"'",
				" Leader Board"
			}));
			UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 110f, 130f, 200f), "Rank:\n------\n" + UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "sRankNumber"));
			UnityEngine.GUI.Label(new UnityEngine.Rect(80f, 110f, 130f, 200f), "User Name:\n------------------------\n" + UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "sName"));
			UnityEngine.GUI.Label(new UnityEngine.Rect(220f, 110f, 130f, 200f), "Score:\n-----------\n" + UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "sScore"));
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 320f, 260f, 30f), "Back"))
			{
				this.state = 26;
			}
			break;
		// Leaderboard options. The request passes the selected game type, a fixed game identifier
		// and "*" in the slot where the post-game lookup passes the player's own name.
		case 26:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 110f, 300f, 180f), this.gameName + "\n Leader Board Options");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 165f, 260f, 30f), "Game Type: " + this.gameType))
			{
				this.SelectGameType();
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 205f, 260f, 30f), "View Leader Board"))
			{
				this.LeaderBoardMessage = "Please wait\n... Loading Score Board ...";
				UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "getLeaderBoard", new object[] { this.gameType, "KinetXsphere", "*" }, typeof(UnityEngine.MonoBehaviour));
				this.state = 27;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 245f, 260f, 30f), "Back"))
			{
				this.state = 0;
			}
			break;
		// Main menu. It frees the cursor, which Update may have locked during play.
		case 0:
			UnityEngine.Screen.showCursor = true;
			UnityEngine.Screen.lockCursor = false;
			// After this the object carries the "Menu" tag, so the "NewMenu" cleanup at the top
			// never picks this object.
			if (this.gameObject.tag != "Menu")
			{
				this.gameObject.tag = "Menu";
			}
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 55f, 300f, 305f), this.gameName + "\n Menu ");
			// Besides opening the Quick Game screen, it sends a throttled host-list request. The
			// key is gameName + " Dev" + gameType, the same string used when registering a host,
			// so only hosts of the same game type are listed: for "Shots" the key ends in "
			// DevShots".
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 110f, 260f, 30f), "Quick Game"))
			{
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				this.state = 10;
				this.timeLeft -= UnityEngine.Time.deltaTime;
				if (this.timeLeft <= 0f)
				{
					this.hostListReqCnt++;
					this.timeLeft = this.updateInterval * 0.001f;
					UnityEngine.MasterServer.ClearHostList();
					UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
				}
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 150f, 260f, 30f), "Party Game"))
			{
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				this.state = 13;
				this.timeLeft -= UnityEngine.Time.deltaTime;
				if (this.timeLeft <= 0f)
				{
					this.hostListReqCnt++;
					this.timeLeft = this.updateInterval * 0.001f;
					UnityEngine.MasterServer.ClearHostList();
					UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
				}
			}
			// Login is offered until a verified login sets canUpdateProfile; after that the same
			// slot opens the profile editor.
			if (!this.canUpdateProfile)
			{
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 190f, 260f, 30f), "Login"))
				{
					this.state = 17;
				}
			}
			else
			{
				// Saves the current name and password for UpdateCredentials and for the form's
				// Back button, then clears the password so a new one must be typed.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 190f, 260f, 30f), "Update Profile"))
				{
					this.oldPlayerName = this.playerName;
					this.oldUserPassword = this.UserPassword;
					this.UserPassword = string.Empty;
					this.state = 22;
				}
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 230f, 260f, 30f), "Leader Board"))
			{
				this.state = 26;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 270f, 260f, 30f), "Options"))
			{
				this.state = 6;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 310f, 260f, 30f), "Credits"))
			{
				this.state = 16;
			}
			break;
		// Host setup. A password is always required here, because shouldRequirePassword is forced
		// to true, so Start Game appears only when both the server name and the password are
		// filled in.
		case 1:
			UnityEngine.Screen.showCursor = true;
			UnityEngine.Screen.lockCursor = false;
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 40f, 300f, 320f), this.gameName + "\n Network Creation");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 100f, 150f, 50f), "Server Name:");
			this.serverName = UnityEngine.GUI.TextField(new UnityEngine.Rect(150f, 100f, 130f, 30f), this.serverName);
			this.shouldRequirePassword = true;
			if (this.shouldRequirePassword)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 130f, 150f, 50f), "Server Password:");
				this.password = UnityEngine.GUI.TextField(new UnityEngine.Rect(150f, 130f, 130f, 30f), this.password);
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 160f, 260f, 30f), "PlayerObject Type: " + this.PlayerObjectType))
			{
				this.SelectPlayerObject();
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 200f, 260f, 30f), "Max Players: " + this.playerLimit))
			{
				this.SelectPlayerLimit();
				if (this.playerLimit > 4)
				{
					this.playerLimit = 2;
				}
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "Game Type: " + this.gameType))
			{
				this.SelectGameType();
			}
			if (this.password != string.Empty && this.serverName != string.Empty)
			{
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 280f, 260f, 30f), "Start Game"))
				{
					if (this.shouldRequirePassword)
					{
						UnityEngine.Network.incomingPassword = this.password;
					}
					// Incoming connections equal the player limit minus the host: a limit of 2
					// allows 1 client. The final argument enables NAT punch-through.
					UnityEngine.Network.InitializeServer(this.playerLimit - 1, this.kPort, true);
					// The comment field carries gameType, and the join screen copies it back into
					// gameType when a player picks this host.
					UnityEngine.MasterServer.RegisterHost(this.gameName + " Dev" + this.gameType, this.serverName, this.gameType);
				}
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 320f, 260f, 30f), "Back"))
			{
				this.state = 13;
			}
			break;
		// Connection-failure screen; the text explains this machine's connectivity from
		// natCapable.
		case 2:
			UnityEngine.Screen.showCursor = true;
			UnityEngine.Screen.lockCursor = false;
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 300f, 150f), this.gameName + "\n !!! Connection Failed !!!");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 100f, 260f, 30f), "Back"))
			{
				this.state = 0;
			}
			if (this.natCapable == UnityEngine.ConnectionTesterStatus.PrivateIPHasNATPunchThrough)
			{
				if (this.doneProbingPublicIP)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 30f, 260f, 200f), "Non-connectable public IP address, NAT punchthrough can circumvent the firewall.");
				}
				else
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 30f, 260f, 200f), "NAT punchthrough capable. " + "Enabling NAT punchthrough functionality.");
				}
			}
			else if (this.natCapable == UnityEngine.ConnectionTesterStatus.PublicIPIsConnectable)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 30f, 260f, 200f), "Directly connectable public IP address.");
			}
			else if (this.natCapable == UnityEngine.ConnectionTesterStatus.PublicIPPortBlocked)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 30f, 260f, 200f), "Non-connectble public IP address (port " + " blocked), running a server is impossible.");
				if (!this.doneProbingPublicIP)
				{
					// Marks the public address as probed. A later private-address status then
					// shows the "non-connectable public IP" wording instead of "punchthrough
					// capable".
					this.doneProbingPublicIP = true;
				}
			}
			else if (this.natCapable == UnityEngine.ConnectionTesterStatus.PublicIPNoServerStarted)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 30f, 260f, 200f), "Public IP address but server not initialized, " + "it must be started to check server accessibility.");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 60f, 260f, 30f), "Network Connection Error !!!");
			break;
		// Shown while Network.Connect is pending. It is left when OnConnectedToServer loads the
		// level, when OnFailedToConnect selects state 2, or when the connection override selects
		// state 4.
		case 3:
			UnityEngine.Screen.showCursor = true;
			UnityEngine.Screen.lockCursor = false;
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 300f, 110f), this.gameName + "\nConnecting...");
			break;
		// In-game screens, chosen by playingState.
		case 4:
			switch (this.playingState)
			{
			// Chooses the phase of play. With no players counted yet it shows the loading screen.
			// With fewer players still present than playerLimit it shows the lobby. Example: limit
			// 2 and one player connected gives 1 < 2, so the lobby. After RPClobby, two players
			// give 2 >= 2, so play stays here.
			case 0:
				if (this.connectedPlayers != 0)
				{
					if (this.connectedPlayers - this.NoDisconectedPlayers >= this.playerLimit)
					{
						this.igMenu = !this.igMenu;
					}
					else
					{
						this.playingState = 7;
					}
				}
				else
				{
					this.playingState = 8;
				}
				// The end-of-game scoreboard opens when play has stopped and every remaining
				// player has finished. Example: 3 connected, 1 disconnected and 2 finished gives 3
				// - 1 == 2, so it opens.
				if (!this.inGame && this.connectedPlayers - this.NoDisconectedPlayers == this.PlayersFinished)
				{
					// Posts once per game for logged-in players. Example: 3 remaining players and
					// rank 1 gives 3 + 1 - 1 = 3 points; rank 3 gives 1. This is the formula given
					// in the help text.
					if (!this.bsentScore && this.canUpdateProfile)
					{
						PlayerData[] players = UnityEngine.Object.FindObjectsOfType(typeof(PlayerData)) as PlayerData[];
						int i = 0;
						for (int len = players.Length; i < len; i++)
						{
							if (players[i].networkView.isMine)
							{
								this.bsentScore = true;
								this.SendScore = this.connectedPlayers - this.NoDisconectedPlayers + 1 - players[i].Rank;
								UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "postToLeaderBoard", new object[] { this.playerName, this.gameType, "KinetXsphere", this.SendScore }, typeof(UnityEngine.MonoBehaviour));
							}
						}
					}
					// Once the online component reports the post as accepted through plbVerified,
					// it asks once for this player's own leaderboard entry.
					if (!this.bGotScore && this.canUpdateProfile && Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "plbVerified")))
					{
						this.strGTSS = string.Empty;
						UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "getLeaderBoard", new object[] { this.gameType, "KinetXsphere", this.playerName }, typeof(UnityEngine.MonoBehaviour));
						this.bGotScore = true;
					}
					// While strGTSS is still empty, it keeps copying sScore, converted to a
					// string, so the line fills in once the lookup returns a non-empty score.
					if (this.strGTSS == string.Empty && this.bGotScore)
					{
						object score = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.onlineServiceClient, "sScore");
						if (!(score is string))
						{
							score = Boo.Lang.Runtime.RuntimeServices.Coerce(score, typeof(string));
						}
						this.strGTSS = (string)score;
					}
					UnityEngine.GUI.skin = this.skin2;
					if (this.canUpdateProfile)
					{
						// Logged-in single player: the score text and a rating come from the
						// PlayerData owned by this peer. If no owned PlayerData is found, the text
						// and rating stay empty.
						if (this.connectedPlayers == 1)
						{
							this.scoretext = string.Empty;
							PlayerData[] players = UnityEngine.Object.FindObjectsOfType(typeof(PlayerData)) as PlayerData[];
							int i = 0;
							for (int len = players.Length; i < len; i++)
							{
								if (players[i].networkView.isMine)
								{
									this.scoretext = string.Concat(new object[]
									{
										"\t",
										" \t Points\t: ",
										players[i].noPoints,
										"\n",
										"\t\t",
										" Level\t: ",
										players[i].level,
										"\n",
										"\t\t",
										" Shots\t: ",
										players[i].noShots,
										"\n",
										"\t                  -----------------\n",
										"\t      Your Score On The Leader\n\t\tBoard for '",
										this.gameType,
										"'\t: ",
										this.strGTSS,
										"\n"
									});
									this.myRank = players[i].Rank;
									// In "Points" games the rating rises with points, for example
									// 850 points is FANTASTIC (at least 800, below 1100). Every
									// other game type, "Levels" included, rates by fewest shots:
									// 33 shots is AWESOME (above 30, at most 35).
									if (this.gameType == "Points")
									{
										if (players[i].noPoints >= 1200)
										{
											rating = "CHAMPION";
										}
										else if (players[i].noPoints >= 1100)
										{
											rating = "AWESOME";
										}
										else if (players[i].noPoints >= 800)
										{
											rating = "FANTASTIC";
										}
										else if (players[i].noPoints >= 600)
										{
											rating = "WELL DONE";
										}
										else if (players[i].noPoints >= 300)
										{
											rating = "GOOD";
										}
										else if (players[i].noPoints >= 200)
										{
											rating = "KEEP TRYING";
										}
										else
										{
											rating = "YOU'LL GET IT RIGHT";
										}
									}
									else if (players[i].noShots <= 30)
									{
										rating = "CHAMPION";
									}
									else if (players[i].noShots <= 35)
									{
										rating = "AWESOME";
									}
									else if (players[i].noShots <= 40)
									{
										rating = "FANTASTIC";
									}
									else if (players[i].noShots <= 50)
									{
										rating = "WELL DONE";
									}
									else if (players[i].noShots <= 60)
									{
										rating = "GOOD";
									}
									else if (players[i].noShots <= 65)
									{
										rating = "KEEP TRYING";
									}
									else
									{
										rating = "YOU'LL GET IT RIGHT";
									}
								}
							}
							UnityEngine.GUI.Box(new UnityEngine.Rect(40f, 100f, 200f, 220f), rating + " !\n Your Score For This Game !\n-----------------");
							UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(25f, 140f, 330f, UnityEngine.Screen.height - 80f));
							UnityEngine.GUILayout.Space(15f);
							this.scrlPos = UnityEngine.GUILayout.BeginScrollView(this.scrlPos, new UnityEngine.GUILayoutOption[0]);
							UnityEngine.GUILayout.Label(this.scoretext, new UnityEngine.GUILayoutOption[0]);
							UnityEngine.GUILayout.EndScrollView();
							UnityEngine.GUILayout.EndArea();
							if (UnityEngine.GUI.Button(new UnityEngine.Rect(60f, 280f, 160f, 30f), "End Game"))
							{
								UnityEngine.Network.Disconnect();
							}
						}
						else
						{
							UnityEngine.GUI.Box(new UnityEngine.Rect(40f, 100f, 200f, 220f), this.ScorBordMessage);
							UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(25f, 140f, 330f, UnityEngine.Screen.height - 80f));
							UnityEngine.GUILayout.Space(15f);
							this.scrlPos = UnityEngine.GUILayout.BeginScrollView(this.scrlPos, new UnityEngine.GUILayoutOption[0]);
							this.scoretext = string.Empty;
							PlayerData[] players = UnityEngine.Object.FindObjectsOfType(typeof(PlayerData)) as PlayerData[];
							int i = 0;
							for (int len = players.Length; i < len; i++)
							{
								if (players[i].networkView.isMine)
								{
									this.scoretext = string.Concat(new object[]
									{
										"\t\t",
										" Rank\t: ",
										this.myRank,
										"\n",
										"\t\t",
										" Points\t: ",
										players[i].noPoints,
										"\n",
										"\t\t",
										" Level\t: ",
										players[i].level,
										"\n",
										"\t\t",
										" Shots\t: ",
										players[i].noShots,
										"\n",
										"\t                  -----------------\n",
										"\t      Your Score On The Leader\n\t\tBoard for '",
										this.gameType,
										"'\t: ",
										this.strGTSS,
										"\n"
									});
									this.myRank = players[i].Rank;
								}
								else if (players[i].Rank == this.myRank)
								{
									if (this.myRank == 1)
									{
										this.ScorBordMessage = "Fantastic!\n You tied for 1st !!";
									}
									if (this.myRank == 2)
									{
										this.ScorBordMessage = "Welldone!\n You tied for 2nd";
									}
									if (this.myRank == 3)
									{
										this.ScorBordMessage = "OK!\nYou tied for 3rd";
									}
									if (this.myRank == 4)
									{
										this.ScorBordMessage = "OOPS!\nYou tied for 4th";
									}
								}
								else
								{
									if (this.myRank == 1)
									{
										this.ScorBordMessage = "Fantastic!\n You Win !!";
									}
									if (this.myRank == 2)
									{
										this.ScorBordMessage = "Welldone!\n You came 2nd";
									}
									if (this.myRank == 3)
									{
										this.ScorBordMessage = "OK!\nYou came 3rd";
									}
									if (this.myRank == 4)
									{
										this.ScorBordMessage = "OOPS!\nYou came 4th";
									}
								}
							}
							UnityEngine.GUILayout.Label(this.scoretext, new UnityEngine.GUILayoutOption[0]);
							UnityEngine.GUILayout.EndScrollView();
							UnityEngine.GUILayout.EndArea();
							if (UnityEngine.GUI.Button(new UnityEngine.Rect(60f, 280f, 160f, 30f), "End Game"))
							{
								UnityEngine.Network.Disconnect();
							}
						}
					}
					else if (this.connectedPlayers == 1)
					{
						this.scoretext = string.Empty;
						PlayerData[] players = UnityEngine.Object.FindObjectsOfType(typeof(PlayerData)) as PlayerData[];
						int i = 0;
						for (int len = players.Length; i < len; i++)
						{
							if (players[i].networkView.isMine)
							{
								this.scoretext = string.Concat(new object[]
								{
									"\t",
									" \t Points\t: ",
									players[i].noPoints,
									"\n",
									"\t\t",
									" Level\t: ",
									players[i].level,
									"\n",
									"\t\t",
									" Shots\t: ",
									players[i].noShots,
									"\n"
								});
								if (this.gameType == "Points")
								{
									if (players[i].noPoints >= 1200)
									{
										rating = "CHAMPION";
									}
									else if (players[i].noPoints >= 1100)
									{
										rating = "AWESOME";
									}
									else if (players[i].noPoints >= 800)
									{
										rating = "FANTASTIC";
									}
									else if (players[i].noPoints >= 600)
									{
										rating = "WELL DONE";
									}
									else if (players[i].noPoints >= 300)
									{
										rating = "GOOD";
									}
									else if (players[i].noPoints >= 200)
									{
										rating = "KEEP TRYING";
									}
									else
									{
										rating = "YOU'LL GET IT RIGHT";
									}
								}
								else if (players[i].noShots <= 30)
								{
									rating = "CHAMPION";
								}
								else if (players[i].noShots <= 35)
								{
									rating = "AWESOME";
								}
								else if (players[i].noShots <= 40)
								{
									rating = "FANTASTIC";
								}
								else if (players[i].noShots <= 50)
								{
									rating = "WELL DONE";
								}
								else if (players[i].noShots <= 60)
								{
									rating = "GOOD";
								}
								else if (players[i].noShots <= 65)
								{
									rating = "KEEP TRYING";
								}
								else
								{
									rating = "YOU'LL GET IT RIGHT";
								}
							}
						}
						UnityEngine.GUI.Box(new UnityEngine.Rect(40f, 110f, 200f, 165f), rating + " !\n Your Score For This Game !\n-----------------");
						UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(25f, 150f, 300f, UnityEngine.Screen.height - 80f));
						UnityEngine.GUILayout.Space(15f);
						this.scrlPos = UnityEngine.GUILayout.BeginScrollView(this.scrlPos, new UnityEngine.GUILayoutOption[0]);
						UnityEngine.GUILayout.Label(this.scoretext, new UnityEngine.GUILayoutOption[0]);
						UnityEngine.GUILayout.EndScrollView();
						UnityEngine.GUILayout.EndArea();
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(60f, 230f, 160f, 30f), "End Game"))
						{
							UnityEngine.Network.Disconnect();
						}
					}
					else
					{
						UnityEngine.GUI.Box(new UnityEngine.Rect(40f, 110f, 200f, 175f), this.ScorBordMessage);
						UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(25f, 150f, 330f, UnityEngine.Screen.height - 80f));
						UnityEngine.GUILayout.Space(15f);
						this.scrlPos = UnityEngine.GUILayout.BeginScrollView(this.scrlPos, new UnityEngine.GUILayoutOption[0]);
						this.scoretext = string.Empty;
						PlayerData[] players = UnityEngine.Object.FindObjectsOfType(typeof(PlayerData)) as PlayerData[];
						int i = 0;
						for (int len = players.Length; i < len; i++)
						{
							if (players[i].networkView.isMine)
							{
								this.scoretext = string.Concat(new object[]
								{
									"\t\t",
									" Rank\t: ",
									this.myRank,
									"\n",
									"\t\t",
									" Points\t: ",
									players[i].noPoints,
									"\n",
									"\t\t",
									" Level\t: ",
									players[i].level,
									"\n",
									"\t\t",
									" Shots\t: ",
									players[i].noShots,
									"\n"
								});
								this.myRank = players[i].Rank;
							}
							else if (players[i].Rank == this.myRank)
							{
								if (this.myRank == 1)
								{
									this.ScorBordMessage = "Fantastic!\n You tied for 1st !!";
								}
								if (this.myRank == 2)
								{
									this.ScorBordMessage = "Welldone!\n You tied for 2nd";
								}
								if (this.myRank == 3)
								{
									this.ScorBordMessage = "OK!\nYou tied for 3rd";
								}
								if (this.myRank == 4)
								{
									this.ScorBordMessage = "OOPS!\nYou tied for 4th";
								}
							}
							else
							{
								if (this.myRank == 1)
								{
									this.ScorBordMessage = "Fantastic!\n You Win !!";
								}
								if (this.myRank == 2)
								{
									this.ScorBordMessage = "Welldone!\n You came 2nd";
								}
								if (this.myRank == 3)
								{
									this.ScorBordMessage = "OK!\nYou came 3rd";
								}
								if (this.myRank == 4)
								{
									this.ScorBordMessage = "OOPS!\nYou came 4th";
								}
							}
						}
						UnityEngine.GUILayout.Label(this.scoretext, new UnityEngine.GUILayoutOption[0]);
						UnityEngine.GUILayout.EndScrollView();
						UnityEngine.GUILayout.EndArea();
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(60f, 245f, 160f, 30f), "End Game"))
						{
							UnityEngine.Network.Disconnect();
						}
					}
				}
				break;
			// Pause menu. Resume re-enables the main camera's MouseOrbit component; the cast fails
			// with a null reference if the camera or that component is missing.
			case 1:
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 110f, 300f, 230f), this.gameName + "\n Paused");
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 290f, 260f, 30f), "End"))
				{
					this.playingState = 5;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 170f, 260f, 30f), "Resume"))
				{
					this.playingState = 0;
					this.igMenu = !this.igMenu;
					((UnityEngine.Behaviour)UnityEngine.Camera.main.GetComponent("MouseOrbit")).enabled = true;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 210f, 260f, 30f), "Options"))
				{
					this.playingState = 2;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 250f, 260f, 30f), "Reset ball in level"))
				{
					this.playingState = 17;
				}
				break;
			// One-step state: sets the public blResetBall flag and goes straight back to play. In
			// this class only Awake sets the flag back to 0.
			case 17:
				this.blResetBall = 1;
				this.playingState = 0;
				this.inGame = true;
				break;
			// In-game options. The 3D-View button toggles DepthPerception on both stereo camera
			// objects, found by root path. Each camera is checked for null on its own, but the
			// StereoController component on it is assumed to exist.
			case 2:
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 70f, 300f, 270f), this.gameName + "\n Options ");
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 130f, 260f, 30f), "Graphics"))
				{
					this.playingState = 3;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 170f, 260f, 30f), "Sound"))
				{
					this.playingState = 6;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 210f, 260f, 30f), "Help"))
				{
					this.playingState = 4;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 250f, 260f, 30f), "3D-View"))
				{
					UnityEngine.GameObject cameraObject = UnityEngine.GameObject.Find("/Main Camera Left");
					if (cameraObject != null)
					{
						StereoController stereoController = (StereoController)cameraObject.GetComponent("StereoController");
						stereoController.DepthPerception = !stereoController.DepthPerception;
					}
					cameraObject = UnityEngine.GameObject.Find("/Main Camera Right");
					if (cameraObject != null)
					{
						StereoController stereoController = (StereoController)cameraObject.GetComponent("StereoController");
						stereoController.DepthPerception = !stereoController.DepthPerception;
					}
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 290f, 260f, 30f), "Back"))
				{
					this.playingState = 1;
				}
				break;
			// Quality presets are raised or lowered through QualitySettings. The scrollable text
			// is drawn as a button in the skin's first custom style, so that style must exist; the
			// click result is ignored.
			case 3:
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 60f, 300f, 280f), "Video Options");
				UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 110f, 260f, 50f), "Graphic level :" + UnityEngine.QualitySettings.currentLevel);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(90f, 135f, 60f, 30f), "+"))
				{
					UnityEngine.QualitySettings.IncreaseLevel();
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 135f, 60f, 30f), "-"))
				{
					UnityEngine.QualitySettings.DecreaseLevel();
				}
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20f, 170f, 260f, 130f));
				this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Button(this.strGraphics, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.EndScrollView();
				UnityEngine.GUILayout.EndArea();
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 300f, 260f, 30f), "Back"))
				{
					this.playingState = 2;
				}
				break;
			case 4:
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 60f, 300f, 300f), "Help");
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20f, 100f, 260f, 210f));
				this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Button(this.strHelp, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.EndScrollView();
				UnityEngine.GUILayout.EndArea();
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 320f, 260f, 30f), "Back"))
				{
					this.playingState = 1;
				}
				break;
			// End confirmation. Yes disconnects before loading the scene; No returns to the pause
			// menu.
			case 5:
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 145f, 300f, 140f), this.gameName + "\n Are you sure you want to end this game");
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 200f, 260f, 30f), "Yes"))
				{
					UnityEngine.Network.Disconnect();
					UnityEngine.Application.LoadLevel(string.Empty);
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "No"))
				{
					this.playingState = 1;
				}
				break;
			// Volume sliders limited to 0 to 1. The values are only stored here, and FXSlider is
			// public so other components can read it.
			case 6:
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 50f, 300f, 300f), this.gameName + "\n Sound  ");
				UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 110f, 150f, 50f), "Music volume :");
				this.SongSlider = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(20f, 130f, 260f, 20f), this.SongSlider, 0f, 1f);
				UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 150f, 150f, 50f), "FX volume :");
				this.FXSlider = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(20f, 170f, 260f, 20f), this.FXSlider, 0f, 1f);
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10f, 190f, 280f, 165f));
				this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Button(this.strMusic, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.EndScrollView();
				UnityEngine.GUILayout.EndArea();
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 310f, 260f, 30f), "Back"))
				{
					this.playingState = 2;
				}
				break;
			// Lobby. Once the player count reaches playerLimit, every peer sees Start Game, and
			// any one of them can start the match for all.
			case 7:
				if (this.connectedPlayers >= this.playerLimit)
				{
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 110f, 300f, 165f), this.gameName + "\n Lobby ");
					UnityEngine.GUI.Label(new UnityEngine.Rect(65f, 160f, 260f, 50f), string.Concat(new object[]
					{
						" Number of players ",
						this.connectedPlayers,
						"/",
						this.playerLimit
					}));
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 190f, 260f, 30f), "Start Game"))
					{
						// Builds a query fragment from the local clock with unpadded numbers:
						// minute 5 becomes "&Minute=5".
						string dateStamp = string.Concat(new object[]
						{
							"&Year=",
							System.DateTime.Now.Year,
							"&Month=",
							System.DateTime.Now.Month,
							"&Day=",
							System.DateTime.Now.Day,
							"&Hour=",
							System.DateTime.Now.Hour,
							"&Minute=",
							System.DateTime.Now.Minute,
							"&Second=",
							System.DateTime.Now.Second
						});
						// A game is recorded under the account name only when the login was
						// verified, and under "Unregistered" otherwise.
						if (this.canUpdateProfile)
						{
							UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "PostPlayed", new object[] { this.playerName, this.gameType, "KinetXsphere", 0, dateStamp }, typeof(UnityEngine.MonoBehaviour));
						}
						else
						{
							UnityScript.Lang.UnityRuntimeServices.Invoke(this.onlineServiceClient, "PostPlayed", new object[] { "Unregistered", this.gameType, "KinetXsphere", 0, dateStamp }, typeof(UnityEngine.MonoBehaviour));
						}
						// Sent to all peers, this one included, so every peer unregisters the host
						// and returns to playingState 0 together.
						this.networkView.RPC("RPClobby", UnityEngine.RPCMode.AllBuffered, new object[]
						{
							this.connectedPlayers
						});
					}
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 230f, 260f, 30f), "Exit"))
					{
						UnityEngine.Network.Disconnect();
						UnityEngine.Application.LoadLevel("Loader");
					}
				}
				else
				{
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 110f, 300f, 150f), this.gameName + "\n Lobby ");
					UnityEngine.GUI.Label(new UnityEngine.Rect(65f, 165f, 260f, 50f), string.Concat(new object[]
					{
						" Number of players ",
						this.connectedPlayers,
						"/",
						this.playerLimit,
						" \n Waiting for players..."
					}));
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 220f, 260f, 30f), "Exit"))
					{
						UnityEngine.Network.Disconnect();
						UnityEngine.Application.LoadLevel("Loader");
					}
				}
				break;
			// Loading screen with connectivity text and controls. It moves to the lobby once the
			// first AddOnPlayerConnected RPC has raised connectedPlayers.
			case 8:
				UnityEngine.Screen.showCursor = true;
				UnityEngine.Screen.lockCursor = false;
				string loadingText = "\n ";
				if (this.natCapable == UnityEngine.ConnectionTesterStatus.PrivateIPHasNATPunchThrough)
				{
					if (this.doneProbingPublicIP)
					{
						loadingText += "Non-connectable public IP address\n NAT punchthrough can circumvent the firewall.";
					}
					else
					{
						loadingText += "NAT punchthrough capable. \n Enabling NAT punchthrough functionality.";
					}
				}
				else if (this.natCapable == UnityEngine.ConnectionTesterStatus.PublicIPIsConnectable)
				{
					loadingText += "Directly connectable public IP address.";
				}
				else if (this.natCapable == UnityEngine.ConnectionTesterStatus.PublicIPPortBlocked)
				{
					loadingText += "Non-connectble public IP address (port " + " blocked) \n running a server is impossible.";
				}
				else if (this.natCapable == UnityEngine.ConnectionTesterStatus.PublicIPNoServerStarted)
				{
					loadingText += "Public IP address but server not initialized, \n it must be started to check server accessibility.";
				}
				loadingText += " \n\n\tShoot\t-\tLeft Mouse " + "\n";
				loadingText += "\tScore Board\t-\tRight mouse" + "\n";
				loadingText += "\tZoom\t-\tMouse Wheel Scroll " + "\n ";
				loadingText += "\tChat Window\t-\tMouse Wheel Click " + "\n ";
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 110f, 300f, 160f), this.gameName + "\n Loading..." + loadingText);
				if (this.connectedPlayers > 0)
				{
					this.playingState = 7;
				}
				break;
			// Any playingState without a screen falls back to play.
			default:
				this.playingState = 0;
				break;
			}
			break;
		// Quick-match search. It joins the first listed host that has no password, has a free slot
		// and uses the same player limit. Every other host leads to a throttled refresh of the
		// host list.
		case 5:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 140f, 300f, 160f), this.gameName + "\n ... Searching ... ");
			foreach (UnityEngine.HostData data in hostList)
			{
				if (!data.passwordProtected && data.connectedPlayers < data.playerLimit && this.playerLimit == data.playerLimit)
				{
					this.useN = data.useNat;
					this.server = string.Empty;
					// The entries of the host's address array are joined with no separator to form
					// the address passed to Network.Connect.
					string[] ip = data.ip;
					int i = 0;
					for (int len2 = ip.Length; i < len2; i++)
					{
						this.server += ip[i];
					}
					this.lMaxPlayers = data.playerLimit;
					this.lNoPlayers = data.connectedPlayers;
					UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
					// Connects on this component's own kPort, with usrPassword, which is empty
					// unless it was typed on the join-parameters screen. The break stops at the
					// first suitable host.
					UnityEngine.Network.Connect(this.server, this.kPort, this.usrPassword);
					this.state = 3;
					break;
				}
				else
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 180f, 260f, 50f), "Searching for game ..." + this.hostListReqCnt);
					this.timeLeft -= UnityEngine.Time.deltaTime;
					if (this.timeLeft <= 0f)
					{
						this.hostListReqCnt++;
						this.timeLeft = this.updateInterval * 0.001f;
						UnityEngine.MasterServer.ClearHostList();
						// If the request for the current game type throws, it tries the "Shots"
						// key and then the "Levels" key.
						try
						{
							UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
						}
						catch (System.Exception)
						{
							try
							{
								UnityEngine.MasterServer.RequestHostList(this.gameName + " DevShots");
							}
							catch (System.Exception)
							{
								UnityEngine.MasterServer.RequestHostList(this.gameName + " DevLevels");
							}
						}
					}
				}
			}
			// SearchingtimeLeft is set to 5 seconds when the search starts and counts down per
			// call. After it expires, the screen offers to host instead of waiting.
			if (this.SearchingtimeLeft >= 0f)
			{
				this.SearchingtimeLeft -= UnityEngine.Time.deltaTime;
			}
			if (this.SearchingtimeLeft <= 0f)
			{
				if (hostList.Length == 0)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 190f, 260f, 50f), "Can't find a " + this.playerLimit + " player game ...");
					this.timeLeft -= UnityEngine.Time.deltaTime;
					if (this.timeLeft <= 0f)
					{
						this.hostListReqCnt++;
						this.timeLeft = this.updateInterval * 0.001f;
						UnityEngine.MasterServer.ClearHostList();
						UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
					}
				}
				// Hosts a game using the current limit and game type; serverName stays the literal
				// "null" unless it was edited on screen 1 or 9.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 220f, 260f, 30f), " Start a game"))
				{
					UnityEngine.Network.InitializeServer(this.playerLimit - 1, this.kPort, true);
					UnityEngine.MasterServer.RegisterHost(this.gameName + " Dev" + this.gameType, this.serverName, this.gameType);
				}
			}
			else
			{
				// Rounds the remaining time plus 0.5 for display: 3.2 seconds shows as 4, and 0.1
				// shows as 1.
				UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 190f, 260f, 50f), "Searching for " + this.playerLimit + " player game ... [" + UnityEngine.Mathf.Round(this.SearchingtimeLeft + 0.5f) + "] " + this.hostListReqCnt);
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 260f, 260f, 50f), "Back"))
			{
				this.state = 10;
			}
			break;
		// Options menu outside a game. Graphics, Sound and Help open states 7, 15 and 8, which
		// repeat the in-game pages for playingState 3, 6 and 4.
		case 6:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 90f, 300f, 230f), this.gameName + "\n Options ");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 150f, 260f, 30f), "Graphics"))
			{
				this.state = 7;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 190f, 260f, 30f), "Sound"))
			{
				this.state = 15;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 230f, 260f, 30f), "Help"))
			{
				this.state = 8;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 270f, 260f, 30f), "Back"))
			{
				this.state = 0;
			}
			break;
		case 7:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 60f, 300f, 280f), "Video Options");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 110f, 260f, 50f), "Graphic level :" + UnityEngine.QualitySettings.currentLevel);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(90f, 135f, 60f, 30f), "+"))
			{
				UnityEngine.QualitySettings.IncreaseLevel();
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 135f, 60f, 30f), "-"))
			{
				UnityEngine.QualitySettings.DecreaseLevel();
			}
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20f, 170f, 260f, 130f));
			this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Button(this.strGraphics, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.EndScrollView();
			UnityEngine.GUILayout.EndArea();
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 300f, 260f, 30f), "Back"))
			{
				this.state = 6;
			}
			break;
		case 8:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 60f, 300f, 300f), "Help");
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20f, 100f, 260f, 210f));
			this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Button(this.strHelp, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.EndScrollView();
			UnityEngine.GUILayout.EndArea();
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 320f, 260f, 30f), "Back"))
			{
				this.state = 6;
			}
			break;
		// Join parameters. The server name and password typed here are what the join list matches
		// against and what the connection uses. The host list keeps refreshing in the background.
		case 9:
			this.timeLeft -= UnityEngine.Time.deltaTime;
			if (this.timeLeft <= 0f)
			{
				this.hostListReqCnt++;
				this.timeLeft = this.updateInterval * 0.001f;
				UnityEngine.MasterServer.ClearHostList();
				UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
			}
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 75f, 300f, 260f), this.gameName + "\n Enter game info. ");
			UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 130f, 150f, 50f), "Server Name:");
			this.serverName = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 130f, 150f, 30f), this.serverName);
			UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 165f, 150f, 50f), "Password:");
			this.usrPassword = UnityEngine.GUI.TextField(new UnityEngine.Rect(130f, 165f, 150f, 30f), this.usrPassword);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 210f, 260f, 30f), "Ball: " + this.PlayerObjectType))
			{
				this.SelectPlayerObject();
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 250f, 260f, 30f), "Find"))
			{
				this.state = 12;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 290f, 260f, 30f), "Back"))
			{
				this.state = 13;
			}
			break;
		// With a player limit of 1, Start Game hosts at once with no incoming slots; any other
		// limit starts the timed search in state 5.
		case 10:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 70f, 300f, 270f), this.gameName + "\n Quick Game");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 130f, 260f, 30f), "Ball: " + this.PlayerObjectType))
			{
				this.SelectPlayerObject();
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 170f, 260f, 30f), "Max Players: " + this.playerLimit))
			{
				this.SelectPlayerLimit();
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 210f, 260f, 30f), "Game Type: " + this.gameType))
			{
				this.SelectGameType();
			}
			if (this.playerLimit != 1)
			{
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 250f, 260f, 30f), "Search For Game"))
				{
					this.SearchingtimeLeft = 5f;
					this.state = 5;
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 290f, 260f, 30f), "Back"))
				{
					this.state = 0;
				}
			}
			else
			{
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 250f, 260f, 30f), "Start Game"))
				{
					UnityEngine.Network.InitializeServer(this.playerLimit - 1, this.kPort, true);
					UnityEngine.MasterServer.RegisterHost(this.gameName + " Dev" + this.gameType, this.serverName, this.gameType);
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 290f, 260f, 30f), "Back"))
				{
					this.state = 0;
				}
			}
			break;
		// Offers to host when no game was found; the incoming password is applied only if
		// shouldRequirePassword is set.
		case 11:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 120f, 300f, 170f), this.gameName + "\n Multiplayer");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 170f, 300f, 50f), "Couldn't find a " + this.playerLimit + " player game");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 200f, 260f, 30f), "Create one"))
			{
				if (this.shouldRequirePassword)
				{
					UnityEngine.Network.incomingPassword = this.password;
				}
				UnityEngine.Network.InitializeServer(this.playerLimit - 1, this.kPort, true);
				UnityEngine.MasterServer.RegisterHost(this.gameName + " Dev" + this.gameType, this.serverName, this.gameType);
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "Back"))
			{
				this.state = 10;
			}
			break;
		// Join list. Only password-protected hosts whose name equals the typed server name become
		// clickable entries. Each other host adds its own "No clan games started" line and a
		// throttled refresh.
		case 12:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 40f, 300f, 320f), this.gameName + "\n Network Join ");
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10f, 120f, 280f, 130f));
			this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
			foreach (UnityEngine.HostData data in hostList)
			{
				if (data.passwordProtected && data.gameName == this.serverName)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(30f, 90f, 280f, 80f), "Is this your game :");
					string hostInfo = "\n" + "      Server Name: " + data.gameName + "\n ";
					hostInfo += "     IP: ";
					string[] ip2 = data.ip;
					int j = 0;
					for (int len3 = ip2.Length; j < len3; j++)
					{
						hostInfo += ip2[j];
					}
					hostInfo += "\n";
					hostInfo += string.Concat(new object[]
					{
						"      Players: ",
						data.connectedPlayers,
						"/",
						data.playerLimit,
						"\n"
					});
					hostInfo += "      Password Protected: " + data.passwordProtected + "\n ";
					hostInfo += "     Uses NAT: " + data.useNat + "\n";
					if (UnityEngine.GUILayout.Button(hostInfo, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]))
					{
						this.useN = data.useNat;
						this.server = string.Empty;
						string[] ip3 = data.ip;
						int k = 0;
						for (int len4 = ip3.Length; k < len4; k++)
						{
							this.server += ip3[k];
						}
						// The joiner takes the host's player limit and, from the registered
						// comment, its game type, so the lobby count and the scoring match the
						// host.
						this.playerLimit = this.lMaxPlayers = data.playerLimit;
						this.lNoPlayers = data.connectedPlayers;
						UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
						this.gameType = data.comment;
						UnityEngine.Network.Connect(this.server, this.kPort, this.usrPassword);
						this.state = 3;
					}
				}
				else
				{
					UnityEngine.GUILayout.Label("No clan games started", new UnityEngine.GUILayoutOption[0]);
					this.timeLeft -= UnityEngine.Time.deltaTime;
					if (this.timeLeft <= 0f)
					{
						this.hostListReqCnt++;
						this.timeLeft = this.updateInterval * 0.001f;
						UnityEngine.MasterServer.ClearHostList();
						UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
					}
				}
			}
			// While the list is empty, the two calls after the throttled block run on every call
			// and request a fresh list again.
			if (hostList.Length == 0)
			{
				UnityEngine.GUILayout.Label("No servers connected", new UnityEngine.GUILayoutOption[0]);
				this.timeLeft -= UnityEngine.Time.deltaTime;
				if (this.timeLeft <= 0f)
				{
					this.hostListReqCnt++;
					this.timeLeft = this.updateInterval * 0.001f;
					UnityEngine.MasterServer.ClearHostList();
					UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
				}
				UnityEngine.MasterServer.ClearHostList();
				UnityEngine.MasterServer.RequestHostList(this.gameName + " Dev" + this.gameType);
			}
			UnityEngine.GUILayout.EndScrollView();
			UnityEngine.GUILayout.EndArea();
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 280f, 260f, 50f), "Search parameters"))
			{
				this.state = 9;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 320f, 260f, 30f), "Main menu"))
			{
				this.state = 0;
			}
			break;
		// Multiplayer menu: Join opens the search parameters, and Start Game opens the host setup.
		case 13:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 100f, 300f, 180f), this.gameName + "\n Multiplayer ");
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 200f, 260f, 30f), "Join Game"))
			{
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				this.state = 9;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 160f, 260f, 30f), "Start Game"))
			{
				UnityEngine.PlayerPrefs.SetString("playerName", this.playerName);
				this.state = 1;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 240f, 260f, 30f), "Back"))
			{
				this.state = 0;
			}
			break;
		// Shows the URL the player was loaded from; there is no button on this screen.
		case 14:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 100f, 300f, 180f), this.gameName + "\n Multiplayer ");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 140f, 260f, 500f), "Fake:" + UnityEngine.Application.absoluteURL);
			break;
		case 15:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 50f, 300f, 300f), this.gameName + "\n Sound  ");
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 110f, 150f, 50f), "Music volume :");
			this.SongSlider = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(20f, 130f, 260f, 20f), this.SongSlider, 0f, 1f);
			UnityEngine.GUI.Label(new UnityEngine.Rect(20f, 150f, 150f, 50f), "FX volume :");
			this.FXSlider = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(20f, 170f, 260f, 20f), this.FXSlider, 0f, 1f);
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10f, 190f, 280f, 165f));
			this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Button(this.strMusic, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.EndScrollView();
			UnityEngine.GUILayout.EndArea();
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 310f, 260f, 30f), "Back"))
			{
				this.state = 6;
			}
			break;
		case 16:
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 40f, 300f, 310f), this.gameName + "\n Credits ");
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10f, 80f, 280f, 220f));
			this.scrollPos = UnityEngine.GUILayout.BeginScrollView(this.scrollPos, new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Button(this.strCredit, this.skin.customStyles[0], new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.EndScrollView();
			UnityEngine.GUILayout.EndArea();
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(20f, 310f, 260f, 30f), "Back"))
			{
				this.state = 0;
			}
			break;
		}
		// Closes the group opened before the switch. Every case ends with a break rather than a
		// return, so this call is always reached.
		UnityEngine.GUI.EndGroup();
	}

	/// <summary>
	/// Moves to the next player object and wraps around. With three entries the index goes 1, 2, 3,
	/// then 4 &gt; 3 sets it back to 1, and the array is read at index - 1. An empty array throws
	/// on the read.
	/// </summary>
	public virtual void SelectPlayerObject()
	{
		this.intPlayerObjectType++;
		if (this.intPlayerObjectType > this.PlayerObject.Length)
		{
			this.intPlayerObjectType = 1;
		}
		this.PlayerObjectType = this.PlayerObject[this.intPlayerObjectType - 1];
	}

	/// <summary>
	/// Cycles the limit 1, 2, 3, 4, then back to 1.
	/// </summary>
	public virtual void SelectPlayerLimit()
	{
		this.playerLimit++;
		if (this.playerLimit > 4)
		{
			this.playerLimit = 1;
		}
	}

	/// <summary>
	/// Moves to the next game type and wraps around; from the initial index 1, the first press
	/// selects "Shots". The chosen type is part of the master-server key, so it decides which hosts
	/// are listed.
	/// </summary>
	public virtual void SelectGameType()
	{
		this.intgametype++;
		if (this.intgametype > 3)
		{
			this.intgametype = 1;
		}
		switch (this.intgametype)
		{
		case 1:
			this.gameType = "Points";
			break;
		case 2:
			this.gameType = "Shots";
			break;
		case 3:
			this.gameType = "Levels";
			break;
		}
	}

	/// <summary>
	/// Works only during a network game. It mirrors the level's finish state into inGame and
	/// PlayersFinished, then handles the "Menu" button and the cursor for play, pause and lobby.
	/// </summary>
	public virtual void Update()
	{
		if (this.state == 4)
		{
			// Searches for the level object each frame until it is found, then keeps the
			// reference.
			if (this.Obj2 == null)
			{
				this.Obj2 = UnityEngine.GameObject.Find("Levels/Level1old/Plane");
			}
			if (this.Obj2 != null)
			{
				// These reads run every frame and overwrite any inGame value the GUI set, whenever
				// the level object exists.
				this.inGame = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.Obj2.GetComponent("Exitgame"), "inGame"));
				this.PlayersFinished = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.Obj2.GetComponent("Exitgame"), "PlayersFinished"));
			}
			switch (this.playingState)
			{
			// During play, releasing "Menu" opens the pause menu. The cursor is locked while play
			// runs and freed on the scoreboard, when the connected count equals the finished
			// count.
			case 0:
				this.igMenu = false;
				if (!this.hasJustPressedEscape)
				{
					if (UnityEngine.Input.GetButtonUp("Menu"))
					{
						this.gameObject.guiText.text = "asd";
						this.playingState = 1;
						this.hasJustPressedEscape = true;
					}
					this.hasJustPressedEscape = false;
				}
				if (!this.inGame)
				{
					if (this.connectedPlayers != this.PlayersFinished)
					{
						return;
					}
					UnityEngine.Screen.showCursor = true;
					UnityEngine.Screen.lockCursor = false;
					return;
				}
				else
				{
					UnityEngine.Screen.showCursor = false;
					UnityEngine.Screen.lockCursor = true;
					return;
				}

			// While paused the cursor stays free, and releasing "Menu" resumes play with camera
			// orbit enabled. Setting guiText fails if this object has no GUIText component.
			case 1:
				this.igMenu = true;
				if (!this.hasJustPressedEscape)
				{
					if (UnityEngine.Input.GetButtonUp("Menu"))
					{
						this.gameObject.guiText.text = "asd";
						this.playingState = 0;
						this.inGame = true;
						((UnityEngine.Behaviour)UnityEngine.Camera.main.GetComponent("MouseOrbit")).enabled = true;
					}
					this.hasJustPressedEscape = false;
				}
				UnityEngine.Screen.showCursor = true;
				UnityEngine.Screen.lockCursor = false;
				this.gameObject.guiText.text = "asd";
				return;

			// In the lobby, releasing "Menu" goes straight to play and re-enables camera orbit.
			case 7:
				if (!this.hasJustPressedEscape)
				{
					if (UnityEngine.Input.GetButtonUp("Menu"))
					{
						this.gameObject.guiText.text = "asd";
						this.playingState = 0;
						this.hasJustPressedEscape = true;
						((UnityEngine.Behaviour)UnityEngine.Camera.main.GetComponent("MouseOrbit")).enabled = true;
					}
					this.hasJustPressedEscape = false;
				}
				UnityEngine.Screen.showCursor = true;
				UnityEngine.Screen.lockCursor = false;
				return;
			}
		}
	}
}
