// The host's part: the scenes 'Loader' and 'Level One' and the ball prefab, built in code as the
// engine's editor would hold them. Missing art is blank: textures are empty, clips are silent.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// These two layers are used only by the ball's shell and the BoosterUp trigger. Every other
	/// object built here keeps layer 0, the default a new GameObject gets.
	/// </summary>
	const int ShellLayer = 8, BoosterUpLayer = 9;

	/// <summary>
	/// Sets the parent before the position, so the position given is a world position: a child
	/// placed at its parent's position ends with a zero local offset. Components are added in the
	/// order listed.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GUISkin Skin() { return new GUISkin { customStyles = new[] { new GUIStyle() } }; }

	static void Sound(GameObject go, string clip, float length) { Add<AudioSource>(go).clip = new AudioClip(clip, length); }

	/// <summary>
	/// The size is the box's full extent, so a size of (20, 3, 2) reaches 10, 1.5 and 1 to either
	/// side of the object's position.
	/// </summary>
	static void Trigger(GameObject go, Vector3 size) { BoxCollider c = Add<BoxCollider>(go); c.size = size; c.isTrigger = true; }

	/// <summary>Registers the scenes and the ball prefab; serviceUrl is where the online service listens.</summary>
	public static void Register(string serviceUrl)
	{
		// The shell (layer 8) and the BoosterUp trigger (layer 9) never meet layer 0, where every
		// other object sits, including the ball's own solid collider. Shell and BoosterUp can
		// still meet each other.
		Physics.IgnoreLayerCollision(ShellLayer, 0);
		Physics.IgnoreLayerCollision(0, BoosterUpLayer);
		// The ball is built once and kept out of the scene. AddPrefab stores it under its root
		// name 'Ball', and the Level One builder hands this same object to the spawn point.
		GameObject ball = ConsolePlayer.AddPrefab(() => Ball());
		ConsolePlayer.AddScene("Loader", () => Loader(serviceUrl));
		ConsolePlayer.AddScene("Level One", () => LevelOne(ball));
	}

	static GameObject Ball()
	{
		GameObject ball = Make("Ball", null, Vector3.zero, typeof(Bowl), typeof(Sound), typeof(BallNetworkInit), typeof(NetworkRigidbody));
		ball.tag = "Player";
		Rigidbody body = Add<Rigidbody>(ball);
		body.mass = 100;
		Add<SphereCollider>(ball).radius = 0.5f;
		// The view carries the ball through NetworkRigidbody's OnSerializeNetworkView, which sends
		// position, rotation and velocity.
		Add<NetworkView>(ball).observed = ball.GetComponent<NetworkRigidbody>();
		Sound(ball, "Rolling", 2);
		ball.GetComponent<AudioSource>().loop = true;
		// The ball's shell: the collider that BoosterUp lifts by its parent's rigidbody.
		GameObject shell = Make("Shell", ball.transform, Vector3.zero);
		shell.layer = ShellLayer;
		SphereCollider s = Add<SphereCollider>(shell);
		s.radius = 0.5f;
		s.isTrigger = true;
		// PlayerData sits on a child with its own NetworkView. Bowl picks the PlayerData whose
		// view is the local one and sends AddToShots through it.
		GameObject data = Make("PlayerData", ball.transform, Vector3.zero, typeof(NetworkView), typeof(PlayerData));
		data.tag = "PlayerData";
		return ball;
	}

	static void Loader(string serviceUrl)
	{
		// Bowl finds this object by the root path /ConnectionGUI, so it must keep this name and
		// stay at the root.
		GameObject gui = Make("ConnectionGUI", null, Vector3.zero, typeof(GUIText), typeof(NetworkView));
		GUIController2 controller = Add<GUIController2>(gui);
		controller.gameName = "Ball Game";
		// This is the same name the ball prefab is registered under.
		controller.PlayerObject = new[] { "Ball" };
		controller.skin = Skin();
		controller.skin2 = Skin();
		OnlineServiceClient client = Add<OnlineServiceClient>(gui);
		client.CheckCredentials_url = serviceUrl + "CheckCredentials";
		client.Regestration_url = serviceUrl + "Register";
		client.UpdateCred_url = serviceUrl + "UpdateCred";
		client.ForgotPassword_url = serviceUrl + "ForgotPassword";
		client.PostPlayed_url = serviceUrl + "PostPlayed";
		client.gLeaderBoard_url = serviceUrl + "gLeaderBoard";
		client.pLeaderBoard_url = serviceUrl + "pLeaderBoard";
		GameObject sounds = Make("Sounds", gui.transform, Vector3.zero);
		GameObject hit = Make("Hitsound", sounds.transform, Vector3.zero, typeof(Hitsound));
		Sound(hit, "Hit", 0.3f);
		GameObject music = Make("Music", gui.transform, Vector3.zero);
		Add<AudioSource>(music);
		Add<JukeBox>(music).Queue = new[] { new AudioClip("Journeyman", 30), new AudioClip("Space Voyager", 40), new AudioClip("Funky", 35), new AudioClip("Eternity", 45) };
		Make("SpawnBall", null, new Vector3(10, 4, 10));
	}

	static void LevelOne(GameObject ball)
	{
		// LoadScene numbers this scene's NetworkViews in creation order, starting from a hash of
		// the scene name. Reordering the Make calls here therefore changes which view gets which
		// id.
		Add<CarSpawnPrefab>(Make("SpawnPoint", null, new Vector3(10, 4, 10))).playerPrefab = ball.transform;

		// Both cameras share one pose. StereoController tells them apart by the name 'Main Camera
		// Right', and only the left one is tagged MainCamera, the camera whose forward direction
		// Bowl shoots along.
		GameObject left = Make("Main Camera Left", null, new Vector3(10, 5, 0), typeof(Camera), typeof(MouseOrbit), typeof(StereoController));
		left.tag = "MainCamera";
		left.transform.rotation = Quaternion.Euler(20, 0, 0);
		GameObject right = Make("Main Camera Right", null, new Vector3(10, 5, 0), typeof(Camera), typeof(MouseOrbit), typeof(StereoController));
		right.transform.rotation = Quaternion.Euler(20, 0, 0);

		Transform levels = Make("Levels", null, Vector3.zero).transform;
		Transform level = Make("Level1old", levels, Vector3.zero).transform;
		// The ground's top face is at y 0, and it spans x -90 to 110 and z -100 to 200, under
		// every piece placed below.
		Add<BoxCollider>(Make("Ground", level, new Vector3(10, -0.5f, 50))).size = new Vector3(200, 1, 300);

		// North of the spawn: the booster, then the finish, then the exit.
		GameObject booster = Make("Booster", level, new Vector3(10, 1.5f, 40));
		Trigger(booster, new Vector3(20, 3, 2));
		Sound(booster, "Boost", 1);
		Add<Booster>(booster).boostPower = 50;
		GameObject finish = Make("Finish", level, new Vector3(10, 20.5f, 80), typeof(NetworkView));
		// The box spans x -10 to 30 and y 0 to 41 around the finish's centre at height 20.5. The
		// centre shift set next moves its z range to 76 through 78.
		Trigger(finish, new Vector3(40, 41, 2));
		// The trigger lies 3 m before the finish's centre: the restart point 20 m below that centre is clear of it.
		finish.GetComponent<BoxCollider>().center = new Vector3(0, 0, -3);
		Sound(finish, "Finish", 2);
		Make("Fireworks", finish.transform, finish.transform.position, typeof(ParticleEmitter));
		Add<PowerUpData>(Make("Value", finish.transform, finish.transform.position, typeof(NetworkView))).Value = 32;
		Add<PowerUpTrigger>(finish);
		GameObject exit = Make("Plane", level, new Vector3(10, 1, 120), typeof(NetworkView), typeof(Exitgame));
		Trigger(exit, new Vector3(40, 4, 2));

		// East: the upward booster; west: the 45 degree booster; south: the gold atom.
		GameObject up = Make("BoosterUp", level, new Vector3(40, 1.5f, 10));
		up.layer = BoosterUpLayer;
		Trigger(up, new Vector3(2, 3, 20));
		Sound(up, "Boost", 1);
		Add<BoosterUp>(up);
		GameObject b45 = Make("BoosterVertical45", level, new Vector3(-20, 1.5f, 10));
		Trigger(b45, new Vector3(2, 3, 20));
		Sound(b45, "Boost", 1);
		Add<BoosterVertical45>(b45);
		GameObject atom = Make("GoldAtom", level, new Vector3(10, 1, -15));
		// Make places the proton at the atom's world position, so its local offset is zero. Its
		// radius-12 trigger reaches from z -27 to z -3.
		GameObject proton = Make("Proton", atom.transform, atom.transform.position, typeof(NetworkView));
		SphereCollider core = Add<SphereCollider>(proton);
		core.radius = 12;
		core.isTrigger = true;
		Sound(proton, "Atom", 1);
		Make("Sparks", proton.transform, proton.transform.position, typeof(ParticleEmitter));
		Add<scPowerUp>(proton);
		Add<PowerUpData>(Make("Value", atom.transform, atom.transform.position, typeof(NetworkView))).Value = 60;

		// The score HUD: txScoreBalls ranks the players; each cycler copies a frame of its blank
		// strip into its destination.
		GameObject hud = Make("GUI", null, Vector3.zero);
		GameObject balls = Make("txScoreBalls", hud.transform, Vector3.zero, typeof(DisplayScoreBalls));
		Add<GUITexture>(balls).pixelInset = new Rect(0, 0, 154, 146);
		// Each pass makes a strip and then its tx...Ball sibling. The lookups after the loop find
		// those balls by these exact paths.
		foreach (string type in new[] { "Points", "Level", "Shots", "Rank" })
		{
			GameObject cycler = Make(type + "Strip", balls.transform, Vector3.zero);
			Add<GUITexture>(cycler).texture = new Texture2D(480, 20, TextureFormat.ARGB32, false);
			ScoreBallsTextureCycler c = Add<ScoreBallsTextureCycler>(cycler);
			c.typeStr = type;
			c.destStr = "Ball";
			Add<GUITexture>(Make("tx" + type + "Ball", balls.transform, Vector3.zero)).pixelInset = new Rect(0, 0, 20, 20);
		}
		Add<ScoreBallsPlacerLarge>(GameObject.Find("/GUI/txScoreBalls/txPointsBall"));
		Add<ScoreBallsPlacerSmall>(GameObject.Find("/GUI/txScoreBalls/txLevelBall"));
		Add<OffsetScoreBalls>(GameObject.Find("/GUI/txScoreBalls/txShotsBall"));
		Add<OffsetScoreBalls>(GameObject.Find("/GUI/txScoreBalls/txRankBall")).PosX = 75;

		GameObject bar = Make("PowerBar", null, Vector3.zero);
		Add<GUITexture>(Make("Bar", bar.transform, Vector3.zero)).pixelInset = new Rect(20, 20, 20, 0);
		Add<scPower>(GameObject.Find("/PowerBar/Bar"));
		Add<GUITexture>(Make("BarHolder", bar.transform, Vector3.zero)).pixelInset = new Rect(15, 15, 30, 147);
		Add<scBarHolder>(GameObject.Find("/PowerBar/BarHolder"));

		// Chat1 sends ApplyGlobalChatText through the NetworkView on its own object, so the view
		// must sit on the same object.
		Make("ScoreBoard", null, Vector3.zero, typeof(NetworkView), typeof(ScoreBoard));
		GameObject chat = Make("Chat", null, Vector3.zero, typeof(NetworkView), typeof(Chat1));
		Sound(chat, "Chat", 0.5f);
	}
}
