/*
 * StartGame follows the menus from a fresh start into a solo quick game, then keeps the
 * Player-tagged ball and the GUIController2 on /ConnectionGUI. Each test then opens menus or sets
 * ball state with Play.Do and checks screen lines, component fields, cursor lock, cameras and
 * audio. Every test starts a game of its own, so no state carries between them.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class InGameTests
{
	GameObject ball;
	GUIController2 gui;

	void StartGame()
	{
		Play.Start();
		// The final half-second wait lets the level come up before FindWithTag looks for the ball.
		Play.Do("click Skip", "type 1 Solo", "click Start", "click Quick Game", "click Start Game", "wait 0.1", "click Start Game", "wait 0.5");
		ball = GameObject.FindWithTag("Player");
		gui = Play.Find<GUIController2>("/ConnectionGUI");
	}

	[Fact]
	public void MenuPausesAndResumeGoesBackToPlay()
	{
		StartGame();
		MouseOrbit orbit = Play.Find<MouseOrbit>("/Main Camera Left");
		// The orbit is turned off first so the later assert shows that Resume turns it back on.
		orbit.enabled = false;
		Play.Do("press Menu", "wait 0.1");
		Play.Shows("box: Ball Game |  Paused", "button: Resume", "button: Options", "button: Reset ball in level", "button: End");
		Assert.False(Screen.lockCursor);
		Play.Do("click Resume", "wait 0.1");
		Assert.DoesNotContain("box: Ball Game |  Paused", ConsolePlayer.Screen);
		Assert.True(Screen.lockCursor);
		Assert.True(orbit.enabled);
		// Menu pressed twice opens and then closes the pause screen, so the paused box must be
		// gone and the cursor locked again.
		Play.Do("press Menu", "wait 0.1", "press Menu", "wait 0.1");
		Assert.DoesNotContain("box: Ball Game |  Paused", ConsolePlayer.Screen);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void TheGameOptionsShowGraphicsSoundAndHelp()
	{
		StartGame();
		Play.Do("press Menu", "click Options", "click Graphics", "click +");
		Play.Shows("label: Graphic level :Beautiful");
		Play.Do("click Back", "click Sound", "slide 2 0.7", "click Back", "click Help");
		// Slider 2 on the Sound page sets FXSlider, so 0.7 shows up on the GUI field.
		Assert.Equal(0.7f, gui.FXSlider, 3);
		Assert.Contains("Shoot :      Left Mouse", Play.Screen);
		Play.Do("click Back");
		Play.Shows("box: Ball Game |  Paused");
	}

	[Fact]
	public void TheThreeDViewSplitsTheScreenBetweenTheCameras()
	{
		StartGame();
		Camera left = Play.Find<Camera>("/Main Camera Left"), right = Play.Find<Camera>("/Main Camera Right");
		Play.Do("wait 0.1");
		Assert.False(right.enabled);
		Play.Do("press Menu", "click Options", "click 3D-View", "wait 0.1");
		Assert.True(Play.Find<StereoController>("/Main Camera Left").DepthPerception);
		Assert.True(right.enabled);
		// In 3D view the left camera's rect is half the width and the right one starts at x 0.5.
		// Turning the view off disables the right camera and gives the left one the full width
		// again.
		Assert.Equal(0.5f, left.rect.width);
		Assert.Equal(0.5f, right.rect.x);
		Play.Do("click 3D-View", "wait 0.1");
		// The StereoController on the right camera follows the toggle as well as the one on the
		// left.
		Assert.False(Play.Find<StereoController>("/Main Camera Right").DepthPerception);
		Assert.False(right.enabled);
		Assert.Equal(1f, left.rect.width);
	}

	[Fact]
	public void ResetPutsTheBallAtRestAtTheRestartPoint()
	{
		StartGame();
		// The ball is moved off and set moving so the reset has something to undo. It should come
		// back to x 10, z 10, above y 3.5 and nearly still.
		ball.transform.position = new Vector3(30, 0.5f, 60);
		ball.rigidbody.velocity = new Vector3(3, 0, 3);
		Play.Do("press Menu", "click Reset ball in level", "wait 0.1");
		Assert.Equal(10, ball.transform.position.x, 2);
		Assert.Equal(10, ball.transform.position.z, 2);
		Assert.True(ball.transform.position.y > 3.5f);
		Assert.True(ball.rigidbody.velocity.magnitude < 1);
		// blResetBall must be back to 0 once the reset is done, and the cursor is locked again for
		// play.
		Assert.Equal(0, gui.blResetBall);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void EndAsksFirstThenEndsTheGame()
	{
		StartGame();
		Play.Do("press Menu", "click End");
		Play.Shows("box: Ball Game |  Are you sure you want to end this game", "button: Yes", "button: No");
		Play.Do("click No");
		Play.Shows("box: Ball Game |  Paused");
		Play.Do("click End", "click Yes", "wait 0.1");
		Play.Shows("button: Login", "button: Skip");
		// Ending returns to the login screen with the network peer disconnected.
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}

	[Fact]
	public void ChatSendsTypedLinesAndTheChatButtonCyclesTheWindows()
	{
		StartGame();
		Play.Shows("box: Press 'Scroll Wheel' to view chat history ", "field 1: ");
		Chat1 chat = Play.Find<Chat1>("/Chat");
		// The first Return opens the chat field, and the second sends the typed line and clears
		// the field. Exactly one entry is then held in the chat's entries list, read through
		// Play.Get.
		Play.Do("key Return", "type 1 hello all", "key Return", "wait 0.1");
		Play.Shows("label: : hello all", "field 1: ");
		Assert.Single((ArrayList)Play.Get(chat, "entries"));
		Assert.True(chat.audio.isPlaying);
		// Chat cycles three views: the history box, the short label, then the input box again.
		// After Menu the chat box is hidden and showChat reads 3.
		Play.Do("press Chat");
		Play.Shows("box: Chat History");
		Play.Do("press Chat");
		Play.Shows("label: Press 'Scroll Wheel' to view chat");
		Play.Do("press Chat");
		Play.Shows("box: Press 'Scroll Wheel' to view chat history ");
		Play.Do("press Menu", "wait 0.1");
		Assert.DoesNotContain("box: Press 'Scroll Wheel' to view chat history ", ConsolePlayer.Screen);
		Assert.Equal(3, chat.showChat);
	}

	[Fact]
	public void TheBallRollsAndHitsWithSound()
	{
		StartGame();
		// FXSlider 0.5 scales the hit sound, so the hit volume is expected to be HitVolume × 0.5 ×
		// 2.
		gui.FXSlider = 0.5f;
		ball.transform.position = new Vector3(0, 0.5f, 20);
		// Rolling at 8 units per second plays a rolling sound. Its volume must drop when the speed
		// is cut to 2.
		ball.rigidbody.velocity = new Vector3(8, 0, 0);
		Play.Do("wait 0.1");
		Assert.True(ball.audio.isPlaying);
		float rolling = ball.audio.volume;
		Assert.True(rolling > 0);
		ball.rigidbody.velocity = new Vector3(2, 0, 0);
		Play.Do("wait 0.1");
		Assert.True(ball.audio.volume < rolling);

		// Lifted to y 10 and stopped, the ball has a rolling volume of 0. Up to 100 steps let it
		// fall until the hit sound starts.
		ball.transform.position = new Vector3(0, 10, 20);
		ball.rigidbody.velocity = Vector3.zero;
		Play.Do("wait 0.1");
		Assert.Equal(0, ball.audio.volume);
		AudioSource hit = GameObject.Find("/ConnectionGUI/Sounds/Hitsound").audio;
		for (int i = 0; i < 100 && !hit.isPlaying; i++) ConsolePlayer.Step();
		Assert.True(hit.isPlaying);
		Sound sound = ball.GetComponent<Sound>();
		Assert.True(sound.HitVolume > 0.04f);
		Assert.Equal(sound.HitVolume * 0.5f * 2, hit.volume, 3);
	}
}
