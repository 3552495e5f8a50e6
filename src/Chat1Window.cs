using UnityEngine;
using System.Collections;


public partial class Chat1 : MonoBehaviour
{

// Draws the entries in a scroll view and the input field; Return sends a typed line to all.
public void GlobalChatWindow (int id)
{
	scrollPosition = GUILayout.BeginScrollView(scrollPosition);
	foreach (ChatEntry entry in entries)
	{
		GUILayout.Label(entry.sender + ": " + entry.text);
	}
	GUILayout.EndScrollView();

	if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return && inputField.Length > 0)
	{
		networkView.RPC("ApplyGlobalChatText", RPCMode.All, inputField);
		inputField = "";
	}

	GUI.SetNextControlName("Chat input field");
	inputField = GUILayout.TextField(inputField);
}
}
