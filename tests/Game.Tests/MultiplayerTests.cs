/*
 * Runs two games against one local online service. This process plays through Play, while a Peer
 * process shares the same host registry directory and service port. The peer is driven by writing
 * commands to its input and is read through its output lines. The constructor starts the service
 * on a free port before Play.Start and the Peer, and Dispose kills the peer, disconnects the
 * network and stops the service. Waiting mixes Play.Until, which steps this game until its screen
 * matches, and peer.WaitFor, which steps this game until the peer prints matching text, so both
 * sides keep running.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own service and port.
	/// </summary>
	readonly OnlineService.Service service = new OnlineService.Service();
	readonly int port;
	Peer peer;

	public MultiplayerTests()
	{
		// The port is kept so that Play and a new Peer can be started again on it in the leaving
		// test.
		port = new Uri(Play.Service(service)).Port;
		Play.Start("http://localhost:" + port + "/");
		peer = new Peer(port);
	}

	public void Dispose()
	{
		peer.Dispose();
		Network.Disconnect();
		service.Stop();
	}

	/// <summary>The peer hosts a party game for two; this game joins it and the host starts it.</summary>
	void PartyGame()
	{
		peer.Do("click Skip", "type 1 Hosty", "click Start", "click Party Game", "click Start Game", "type 1 party", "type 2 secret", "click Max Players", "click Start Game");
		// Peer output is matched by substring. Seeing one player of two means the host is up
		// before this game searches.
		peer.WaitFor("Number of players 1/2  |  Waiting for players...");
		Play.Do("click Skip", "type 1 Joiny", "click Start", "click Party Game", "click Join Game", "type 1 party", "type 2 secret", "click Find", "click Server Name: party");
		// ConsolePlayer.Screen holds the screen lines, so Contains needs a whole line equal to
		// this label, including its two spaces.
		Play.Until(() => ConsolePlayer.Screen.Contains("label:  Number of players 2/2"));
		peer.WaitFor("Number of players 2/2");
		peer.Do("click Start Game");
		// Screen.lockCursor turns true once the game has started on this side.
		Play.Until(() => Screen.lockCursor);
	}

	[Fact]
	public void APartyGameIsJoinedByNameAndPassword()
	{
		peer.Do("click Skip", "type 1 Hosty", "click Start", "click Party Game", "click Start Game", "type 1 party", "type 2 secret", "click Max Players", "click Start Game");
		peer.WaitFor("Number of players 1/2  |  Waiting for players...");
		// With a wrong password the game is still listed by name, as the 'Players: 1/2' line
		// shows. Connecting to it then fails.
		Play.Do("click Skip", "type 1 Joiny", "click Start", "click Party Game", "click Join Game", "type 1 party", "type 2 wrong", "click Find");
		Play.Until(() => Play.Screen.Contains("Players: 1/2"));
		Play.Do("click Server Name: party");
		Play.Until(() => Play.Screen.Contains("!!! Connection Failed !!!"));
		Play.Do("click Back");
		Play.Shows("button: Party Game");
		// Only the password is typed again; this relies on the name field still holding 'party'.
		Play.Do("click Party Game", "click Join Game", "type 2 secret", "click Find", "click Server Name: party");
		Play.Until(() => ConsolePlayer.Screen.Contains("label:  Number of players 2/2"));
		peer.WaitFor("Number of players 2/2");
		peer.Do("click Start Game");
		Play.Until(() => Screen.lockCursor);
		Assert.Equal(NetworkPeerType.Client, Network.peerType);
	}

	[Fact]
	public void AQuickGameIsHostedByTheFirstAndFoundByTheSecond()
	{
		// With nobody hosting, the search gives up within the 5.5 second wait and offers to start
		// a game.
		Play.Do("click Skip", "click Start", "click Quick Game", "click Max Players", "click Search For Game", "wait 5.5");
		Play.Shows("label: Can't find a 2 player game ...");
		Play.Do("click Start a game");
		Play.Until(() => Play.Screen.Contains("Number of players 1/2"));
		// An extra two-player Points listing is added after this game hosts. The peer still ends
		// up in this game, which the 2/2 count and the Server peer type confirm.
		Host("Points", 2);
		peer.Do("click Skip", "click Start", "click Quick Game", "click Max Players", "click Search For Game");
		Play.Until(() => ConsolePlayer.Screen.Contains("label:  Number of players 2/2"));
		peer.WaitFor("Number of players 2/2");
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
	}

	/// <summary>Lists another open host of the game type for one player of a limit in the host registry.</summary>
	static void Host(string gameType, int limit)
	{
		// Writes one .host file per game type and limit, named with this process id, into the
		// shared registry. The third line is the game type, the fourth the one current player and
		// the fifth the limit.
		System.IO.Directory.CreateDirectory(Play.Hosts);
		System.IO.File.WriteAllLines(System.IO.Path.Combine(Play.Hosts, Environment.ProcessId + "-" + gameType + limit + ".host"),
			new[] { "Ball Game Dev" + gameType, "other", gameType, "1", limit.ToString(), "1", "False" });
	}

	[Fact]
	public void AQuickSearchKeepsToItsGameType()
	{
		// Both extra listings have a limit of three, while one Max Players click sets two. So
		// neither search may join them, and this game, still searching, joins the game the peer
		// starts.
		Host("Shots", 3);
		Host("Points", 3);
		Play.Do("click Skip", "click Start", "click Quick Game", "click Max Players", "click Game Type", "click Search For Game", "wait 2");
		peer.Do("click Skip", "click Start", "click Quick Game", "click Max Players", "click Game Type", "click Search For Game", "wait 5.5", "click Start a game");
		peer.WaitFor("Number of players 1/2");
		Play.Until(() => ConsolePlayer.Screen.Contains("label:  Number of players 2/2"));
		Assert.Equal(NetworkPeerType.Client, Network.peerType);
	}

	[Fact]
	public void PlayersSeeEachOtherScoreAndChat()
	{
		PartyGame();
		GameObject remote = null;
		// The assignment inside the condition keeps the found remote ball for the checks after the
		// loop.
		Play.Until(() => (remote = GameObject.FindWithTag("Enemy")) != null);
		Assert.Equal("BallRemote", remote.name);
		Assert.True(((Behaviour)remote.GetComponent("NetworkRigidbody")).enabled);
		Vector3 before = remote.transform.position;
		// The peer holds Bowl for a second, which shoots its ball. Its copy here must then move
		// more than 3 along z.
		peer.Do("wait 2", "hold Bowl 1");
		Play.Until(() => remote.transform.position.z - before.z > 3);

		// Entries in Input.held act as held buttons for this game until they are removed.
		Input.held.Add("Show Scores");
		Play.Until(() => Play.Screen.Contains("Name: Joiny") && Play.Screen.Contains("Name :Hosty"));
		Input.held.Remove("Show Scores");
		// Once the HUD counts two players, both PlayerData objects exist and their ids can be
		// compared.
		Play.Until(() => GameObject.Find("/GUI/txScoreBalls").GetComponent<DisplayScoreBalls>().playerCount == 2);
		PlayerData[] data = (PlayerData[])UnityEngine.Object.FindObjectsOfType(typeof(PlayerData));
		Assert.NotEqual(data[0].PlayerId, data[1].PlayerId);

		peer.Do("type 1 hi from host", "key Return");
		Play.Until(() => ConsolePlayer.Screen.Contains("label: : hi from host"));
		Play.Do("type 1 hi back", "key Return");
		peer.WaitFor("label: : hi back");
	}

	[Fact]
	public void WhenBothReachTheExitTheScoreScreensRankThem()
	{
		PartyGame();
		peer.Do("wait 1");
		// Six two-second shots, six seconds apart, move the peer's ball toward the exit. This
		// game's ball is then put at z 119, which ends the level as in the single-game exit test.
		for (int i = 0; i < 6; i++) peer.Do("hold Bowl 2", "wait 6");
		GameObject ball = GameObject.FindWithTag("Player");
		ball.transform.position = new Vector3(10, 0.5f, 119);
		// The limit is raised to 60 seconds from the default 30.
		Play.Until(() => Play.Screen.Contains("Welldone! |  You came 2nd"), 60);
		Assert.Contains("Rank : 2", Play.Screen);
		peer.WaitFor("Fantastic! |  You Win !!");
	}

	/// <summary>This game hosts a party game for two; the peer joins it and this game starts it.</summary>
	void HostPartyGame(string name)
	{
		// The peer fills in the join form first but clicks Find only after this game is hosting.
		peer.Do("click Skip", "click Start", "click Party Game", "click Join Game", "type 1 " + name, "type 2 pw");
		Play.Do("click Skip", "click Start", "click Party Game", "click Start Game", "type 1 " + name, "type 2 pw", "click Max Players", "click Start Game");
		Play.Until(() => Play.Screen.Contains("Number of players 1/2"));
		peer.Do("click Find", "click Server Name: " + name);
		Play.Until(() => Play.Screen.Contains("Number of players 2/2"));
		Play.Do("click Start Game");
		// 'chat history' in the peer output is taken as the game having started there.
		peer.WaitFor("chat history");
	}

	[Fact]
	public void LeavingRemovesTheBallAndTheHostEndsTheGameForAll()
	{
		HostPartyGame("party");
		Play.Until(() => GameObject.FindWithTag("Enemy") != null);
		// The peer's output already holds 'button: Skip' from its start screen. Clearing it means
		// the WaitFor below matches only the return to that screen.
		peer.Forget();
		peer.Do("wait 1", "press Menu", "click End", "click Yes");
		Play.Until(() => GameObject.FindWithTag("Enemy") == null);
		peer.WaitFor("button: Skip");
		Assert.NotNull(GameObject.FindWithTag("Player"));
		Assert.Equal(NetworkPeerType.Server, Network.peerType);

		// Disposing waits for the peer to exit, so its game port is free before both games start
		// again on the same service port.
		peer.Dispose();
		Play.Start("http://localhost:" + port + "/");
		peer = new Peer(port);
		HostPartyGame("again");
		peer.Forget();
		// This time the host ends the game, and the peer must return to its start screen as well.
		Play.Do("press Menu", "click End", "click Yes");
		peer.WaitFor("button: Skip");
	}
}
