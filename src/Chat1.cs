using UnityEngine;
using System.Collections;


	[System.Serializable]
	public class ChatEntry
	{
		public string sender = "";
		public string text = "";
	}

[System.Serializable]
public partial class Chat1 : MonoBehaviour
{
	public GUISkin skin;
	/// <summary>
	/// 1 shows the compact chat window, 2 the history window, 3 only a hint label.
	/// </summary>
	public int showChat = 0;
	private string inputField = "";
	private bool display = true; // Displays Global Chat
	private ArrayList entries = new ArrayList(); // Array for saving entries
	private Vector2 scrollPosition; // Position of the chat scroll window
public float chatOn = 0;
public GameObject Obj1;
public GameObject Obj2;
public string PlayerName;
public int intShowChatOld;
public bool menuIsOn;
private bool hasJustPressedEscape = false;
public bool igMenu;
private Rect window = new Rect (50, 50, 500, 200);
public bool processingInsert;
public Event CurrentEvent = Event.current;
public float updateInterval;
public float timeLeft;


public void Start()
{

chatOn = 0;  // When it is activated this is the var used
showChat = 1;   // In case a scene is loaded with it as disabled in my level format, this sets it enabled.
intShowChatOld = showChat;

Obj2 = GameObject.Find("/ConnectionGUI");
processingInsert = false;
igMenu = false;
updateInterval = 2;
timeLeft =  0;
}

public void CloseChatWindow()
{
}

public void FocusControl()
{
	GUI.FocusWindow(1);
	GUI.FocusControl("Chat input field");
}


public void OnGUI()
{

	timeLeft -= Time.deltaTime;
		if( timeLeft <= 0)
		
		{
	timeLeft = updateInterval*0.001f;
	}
	
	this.transform.localScale = new Vector3(-10,-10,-100); // De-Scale, move away, and turn off the whole thing because we dont want it until a network game is started.
	
	
	GUI.skin = skin;
	
	if (Network.peerType != NetworkPeerType.Disconnected) { // in a network game
	
		// While the in-game menu is open, chat drops to the label and gives up focus so the menu
		// gets input.
		if (igMenu == true) {
			showChat = 3;
			GUI.UnfocusWindow();
			GUI.FocusControl("");
		
		} else {
			GUI.FocusWindow(1);
			GUI.FocusControl("Chat input field");
		

			if (showChat == 1) {
				FocusControl();
				// Window id 1 matches the id that FocusControl focuses.
				window = GUI.Window(1,new Rect (Screen.width*.25f,Screen.height-5-120 ,Screen.width*.50f, 120), GlobalChatWindow, "Press 'Scroll Wheel' to view chat history ");			
			}
			
			if (showChat == 2) {
				window = GUI.Window (1, new Rect (Screen.width*.25f, Screen.height-6-Screen.height*.425f,
				Screen.width*.50f, Screen.height*.425f), GlobalChatWindow, "Chat History");
				FocusControl(); // Call the Method(function) To Focus on the Control/Object
			}
		
			if (showChat == 3) {
				GUI.Label(new Rect (Screen.width*.37f, Screen.height-25,Screen.width*.50f, 40), "Press 'Scroll Wheel' to view chat");
			}
		}
	}

}


// Gets called everytime a text is sent.	

[RPC]
public void ApplyGlobalChatText (string str)
{
// Create ChatEntry
	string playerName = PlayerName;
	ChatEntry entry = new ChatEntry();
		entry.sender = playerName;
		entry.text = str;
// Add ChatEntry
	entries.Add( entry );
// Remove Firstentry if there are > 50 entries
	if ( entries.Count > 50 )
		entries.RemoveAt(0);

// Scroll down after new entry
	if (showChat == 3) {
	// A new message reopens the compact window if chat was reduced to the label.
	showChat = 1;
	}
	GetComponent<AudioSource>().Play();
	// A very large y scrolls to the bottom; the scroll view clamps it.
	scrollPosition.y = 1000000;
}

public void Update ()
{
// igMenu mirrors the connection GUI every frame; Obj2 must have been found in Start.
igMenu = ((GUIController2)Obj2.GetComponent("GUIController2")).igMenu;

  	if (igMenu == false) {
		if (Input.GetButtonUp("Chat"))
	  	{
			// Each press of the Chat button cycles 1, 2, 3, then back to 1.
			showChat += 1;
				if (showChat > 3) {
				showChat = 1;
				}
			scrollPosition.y = 1000000;
			intShowChatOld = showChat;
		}	
	}

}
}
