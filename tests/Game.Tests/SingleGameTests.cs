/*
 * Plays single-player quick games and checks ball physics, scoring, the HUD and the end-of-game
 * flow by putting the ball at fixed level positions. StartGame has to run first in each test: it
 * starts a game through the lobby and fills the ball and data fields that Put and the assertions
 * use. Put sets both position and velocity, so each placement starts from a known motion. The
 * waits after a placement let triggers and physics act before the checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SingleGameTests
{
	/// <summary>
	/// Both fields are set by StartGame. The exit test fetches ball again for its second game, but
	/// data is not refreshed there.
	/// </summary>
	GameObject ball;
	PlayerData data;

	void StartGame(string url = "http://localhost:9/", bool shots = false)
	{
		Play.Start(url);
		// shots switches the game type with one Game Type click. Otherwise a zero wait takes that
		// slot in the command list.
		Play.Do("click Skip", "type 1 Solo", "click Start", "click Quick Game", shots ? "click Game Type" : "wait 0", "click Start Game", "wait 0.1");
		Play.Shows("label:  Number of players 1/1", "button: Start Game");
		Play.Do("click Start Game", "wait 0.5");
		ball = GameObject.FindWithTag("Player");
		// GetComponentInChildren searches the ball itself as well as its children.
		data = ball.transform.GetComponentInChildren(typeof(PlayerData)) as PlayerData;
	}

	void Put(Vector3 position, Vector3 velocity)
	{
		ball.transform.position = position;
		ball.rigidbody.velocity = velocity;
	}

	[Fact]
	public void ASingleGameStartsFromTheLobbyAndPostsThePlayedGame()
	{
		StartGame();
		Assert.True(Screen.lockCursor);
		Assert.Equal("Solo", data._name);
		Assert.True(ball.networkView.isMine);
		Assert.False(((Behaviour)ball.GetComponent("NetworkRigidbody")).enabled);
		Assert.Same(ball.transform, Play.Find<MouseOrbit>("/Main Camera Left").target);
		Assert.Contains("UserName=Unregistered&GameType=Points", Play.Find<OnlineServiceClient>("/ConnectionGUI").sToEncrParam);
		// The Network.buffer count must stay the same over three seconds of idle single play.
		int count = Network.buffer.Count;
		Play.Do("wait 3");
		Assert.Equal(count, Network.buffer.Count);
	}

	[Fact]
	public void HoldingBowlGrowsThePowerBarAndLettingGoShoots()
	{
		StartGame();
		Play.Do("wait 2");
		Assert.Equal(new Rect(15, 15, 30, 147), Play.Find<GUITexture>("/PowerBar/BarHolder").pixelInset);
		Vector3 start = ball.transform.position;
		Input.held.Add("Bowl");
		Play.Do("wait 1");
		// After one second held, power is 50. The bar height is 137 times power over 100, so 137 ×
		// 50 / 100 = 68.5, compared to whole units.
		Assert.Equal(50, ball.GetComponent<Bowl>().Power, 0);
		Assert.Equal(137 * 0.5f, Play.Find<GUITexture>("/PowerBar/Bar").pixelInset.height, 0);
		Input.held.Remove("Bowl");
		Play.Do("wait 1");
		Assert.Equal(0, ball.GetComponent<Bowl>().Power);
		// Letting go resets power to 0 and moves the ball more than 5 along z.
		Assert.True(ball.transform.position.z - start.z > 5);
		Assert.Equal(1, data.noShots);
		// The total afterwards is 2 shots, so only one of these two holds adds a shot; the Menu
		// press lies between them.
		Play.Do("hold Bowl 0.2", "press Menu", "hold Bowl 0.5");
		Input.held.Add("Show Scores");
		Play.Do("wait 0.3");
		Assert.Contains("Name: Solo |   Rank: 1 |   Points:0 |   Level: 0 |   Shots: 2", Play.Screen);
	}

	[Fact]
	public void BoostersPushTheBallWithTheirSoundAtTheFXVolume()
	{
		StartGame();
		// The FX volume is set directly on the controller. The booster sound must play at that
		// volume.
		Play.Find<GUIController2>("/ConnectionGUI").FXSlider = 0.3f;
		Put(new Vector3(10, 0.5f, 37.5f), new Vector3(0, 0, 5));
		Play.Do("wait 0.5");
		Assert.True(ball.rigidbody.velocity.z > 20);
		AudioSource sound = GameObject.Find("/Levels/Level1old/Booster").audio;
		Assert.True(sound.isPlaying);
		Assert.Equal(0.3f, sound.volume, 3);

		// This booster sits at x 38.2; entering it moving along x must lift the ball upward while
		// keeping it moving along x.
		Put(new Vector3(38.2f, 0.5f, 10), new Vector3(5, 0, 0));
		Play.Do("wait 0.1");
		Assert.True(ball.rigidbody.velocity.y > 1);
		Assert.True(ball.rigidbody.velocity.x > 3);
		Assert.True(GameObject.Find("/Levels/Level1old/BoosterUp").audio.isPlaying);

		// The ball moves along negative x into the 45-degree booster and must rise above 3 within
		// 0.8 seconds.
		Put(new Vector3(-16, 0.5f, 10), new Vector3(-5, 0, 0));
		Play.Do("wait 0.8");
		Assert.True(ball.transform.position.y > 3);
		Assert.True(GameObject.Find("/Levels/Level1old/BoosterVertical45").audio.isPlaying);
		// No console output line starting with 'error:' may appear across the three boosters.
		Assert.DoesNotContain(ConsolePlayer.Output, l => l.StartsWith("error:"));
	}

	[Fact]
	public void TheGoldAtomGivesLessOnEachHitAndGoesAfterTheFourth()
	{
		StartGame();
		GameObject proton = GameObject.Find("/Levels/Level1old/GoldAtom/Proton");
		// These are running totals after each hit: 60, then +45, +30 and +15, so each hit gives 15
		// less than the one before.
		int[] totals = { 60, 105, 135, 150 };
		foreach (int total in totals)
		{
			Put(new Vector3(10, 0.5f, -15), Vector3.zero);
			Play.Do("wait 0.1");
			Assert.Equal(total, data.noPoints);
			Assert.True(proton.transform.GetComponentInChildren(typeof(ParticleEmitter)) is ParticleEmitter e && e.emit);
			Assert.True(proton.audio.isPlaying);
			// Moving the ball away and waiting lets it leave the atom, so the next placement
			// counts as a new hit.
			Put(new Vector3(10, 0.5f, 0), Vector3.zero);
			Play.Do("wait 1.5");
		}
		Assert.True(GameObject.Find("/Levels/Level1old/GoldAtom") == null);
	}

	[Fact]
	public void TheFinishGivesPointsAndALevelAndMovesTheRestartPoint()
	{
		StartGame();
		Put(new Vector3(10, 0.5f, 77), Vector3.zero);
		Play.Do("wait 0.2");
		// Touching the finish at z 77 gives 32 points and level 1, and moves the restart point to
		// z 80.
		Assert.Equal(32, data.noPoints);
		Assert.Equal(1, data.level);
		Assert.Equal(new Vector3(10, 0.5f, 80), (Vector3)Play.Get(Play.Find<GUIController2>("/ConnectionGUI"), "restartPoint"));
		// Resetting puts the ball back at z 80 without changing points or level.
		Play.Do("press Menu", "click Reset ball in level", "wait 0.5");
		Assert.Equal(80, ball.transform.position.z, 2);
		Assert.Equal(32, data.noPoints);
		Assert.Equal(1, data.level);
		Assert.Contains("UserName=Unregistered&GameType=Points&GameName=", Play.Find<OnlineServiceClient>("/ConnectionGUI").sToEncrParam);
		Assert.True(GameObject.Find("/Levels/Level1old/Finish").audio.isPlaying);
	}

	[Fact]
	public void TheScoreHudRanksThePlayerAndCopiesTheScoreFrame()
	{
		StartGame();
		Texture2D strip = (Texture2D)GameObject.Find("/GUI/txScoreBalls/PointsStrip").guiTexture.texture;
		// A 20 by 20 red block (400 pixels) is painted at x 440 of the strip. After the ball
		// scores 60, the HUD must have copied that frame into the ball texture, so its first pixel
		// is red.
		Color[] frame = Enumerable.Repeat(new Color(1, 0, 0, 1), 400).ToArray();
		strip.SetPixels(440, 0, 20, 20, frame);
		Put(new Vector3(10, 0.5f, -15), Vector3.zero);
		Play.Do("wait 1.5");
		DisplayScoreBalls hud = GameObject.Find("/GUI/txScoreBalls").GetComponent<DisplayScoreBalls>();
		Assert.Equal(60, hud.maxPoints);
		Assert.Equal(1, hud.myRank);
		Texture2D dest = (Texture2D)GameObject.Find("/GUI/txScoreBalls/txPointsBall").guiTexture.texture;
		Assert.Equal(1, dest.GetPixels(0, 0, 20, 20, 0)[0].r);
	}

	[Fact]
	public void InAShotsGameTheFewestShotsRankFirst()
	{
		// With a single player, the fewest shots always rank first.
		StartGame(shots: true);
		Play.Do("wait 1.5");
		Assert.Equal(1, GameObject.Find("/GUI/txScoreBalls").GetComponent<DisplayScoreBalls>().myRank);
	}

	[Fact]
	public void TheExitEndsTheGameWithTheScoreScreenAndASecondGameGoesAsTheFirst()
	{
		// This test uses its own service so the leader board can be queried at the end.
		OnlineService.Service service = new OnlineService.Service();
		StartGame(Play.Service(service));
		// z 119 is the exit. Reaching it shows the score box and releases the cursor.
		Put(new Vector3(10, 0.5f, 119), Vector3.zero);
		Play.Do("wait 0.2");
		Play.Shows("box: YOU'LL GET IT RIGHT ! |  Your Score For This Game ! | -----------------", "button: End Game");
		Assert.Contains("Points : 0 |    Level : 0 |    Shots : 0", Play.Screen);
		Assert.False(Screen.lockCursor);
		Play.Do("click End Game");
		Play.Shows("button: Login", "button: Skip");
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);

		// Registering logs in as ann. The next game's parameters carry that user name instead of
		// Unregistered.
		Play.Register("ann", "pw1", "ann@mail.org");
		Play.Do("click Quick Game", "click Start Game", "wait 0.1");
		Play.Shows("label:  Number of players 1/1");
		Play.Do("click Start Game", "wait 0.5");
		Assert.Contains("UserName=ann&GameType=Points", Play.Find<OnlineServiceClient>("/ConnectionGUI").sToEncrParam);
		ball = GameObject.FindWithTag("Player");
		((PlayerData)ball.transform.GetComponentInChildren(typeof(PlayerData))).networkView.RPC("AddToScore", RPCMode.All, 300);
		// With 300 points added to all copies by RPC, reaching the exit gives the GOOD box and a
		// leader board place of 1.
		Put(new Vector3(10, 0.5f, 119), Vector3.zero);
		Play.Do("wait 0.5");
		Play.Shows("box: GOOD ! |  Your Score For This Game ! | -----------------");
		Assert.Contains("Your Score On The Leader |   Board for 'Points' : 1", Play.Screen);
		// The query is sent Xor-encoded, and the service answers with the name and place.
		Assert.Equal("ann,1|", service.Answer("/gLeaderBoard?" + System.Uri.EscapeDataString(Xor("GameType=Points&GameName=G&UserName=ann"))));
		service.Stop();
	}

	/// <summary>
	/// XORs each character with 5. Applying it twice gives back the input.
	/// </summary>
	static string Xor(string s) { return new string(s.Select(c => (char)(c ^ 5)).ToArray()); }
}
