/*
 * Drives the menu screens through console commands and checks the shown screen lines and component
 * fields after each step. Each test begins with Play.Start, which gives a new prefs file unless
 * newPrefs is false. Because of that, settings carry over between starts only in the test that
 * keeps the typed name.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheLoginScreenAndLoginNeedsAPassword()
	{
		Play.Start();
		Play.Shows("box: Ball Game |  Log In ", "field 1: UnnamedPlayer", "field 2: ", "toggle: [ ] Save Password",
			"button: Login", "button: Register", "button: Forgot Password", "button: Skip");
		// The wait lets a frame pass after the click. With an empty password field, the screen
		// stays on Login and Skip instead of moving on.
		Play.Do("click Login", "wait 0.1");
		Play.Shows("button: Login", "button: Skip");
	}

	[Fact]
	public void SkipAsksForANameThatIsKeptForTheNextStart()
	{
		Play.Start();
		Play.Do("click Skip");
		Assert.Contains("Please enter a name", Play.Screen);
		Play.Do("type 1 Marble", "click Start");
		Play.Shows("button: Quick Game", "button: Party Game", "button: Login", "button: Leader Board", "button: Options", "button: Credits");
		// newPrefs: false reuses the prefs file from the first start, so the name typed there is
		// read back on this start.
		Play.Start(newPrefs: false);
		Play.Shows("field 1: Marble");
	}

	[Fact]
	public void OptionsChangeTheGraphicLevelAndTheVolumes()
	{
		Play.Start();
		Play.Do("click Skip", "click Start", "click Options", "click Graphics");
		Play.Shows("label: Graphic level :Good");
		Play.Do("click +");
		Play.Shows("label: Graphic level :Beautiful");
		// Two steps down from Beautiful pass Good and reach Simple.
		Play.Do("click -", "click -");
		Play.Shows("label: Graphic level :Simple");
		Play.Do("click Back", "click Sound", "slide 1 0.2", "slide 2 0.8", "wait 0.1");
		GUIController2 gui = Play.Find<GUIController2>("/ConnectionGUI");
		// SongSlider is read by name through Play.Get, while FXSlider is read as a field. The
		// music source volume must follow the song slider.
		Assert.Equal(0.2f, (float)Play.Get(gui, "SongSlider"), 3);
		Assert.Equal(0.8f, gui.FXSlider, 3);
		Assert.Equal(0.2f, Play.Find<AudioSource>("/ConnectionGUI/Music").volume, 3);
		Play.Do("click Back", "click Help");
		Assert.Contains("Zoom :      Scroll Wheel", Play.Screen);
		Play.Do("click Back", "click Back");
		Play.Shows("button: Credits");
	}

	[Fact]
	public void CreditsShowTheCreditsText()
	{
		Play.Start();
		Play.Do("click Skip", "click Start", "click Credits");
		Assert.Contains("Concept : Alex Doe", Play.Screen);
		Play.Do("click Back");
		Play.Shows("button: Credits");
	}

	[Fact]
	public void TheJukeBoxLoopsTheFirstSongInTheMenuAndPlaysOnInAGame()
	{
		Play.Start();
		JukeBox box = Play.Find<JukeBox>("/ConnectionGUI/Music");
		// After 31 seconds in the menu the jukebox is still on song 0 and playing, which this test
		// takes as the first song looping.
		Play.Do("wait 31");
		Assert.Equal(0, box.song);
		Assert.True(box.audio.isPlaying);
		Assert.Equal("Journeyman", box.audio.clip.name);
		Play.Do("click Skip", "click Start", "click Quick Game", "click Start Game", "wait 30");
		Assert.Equal(1, box.song);
		Assert.Equal("Space Voyager", box.audio.clip.name);
	}
}
