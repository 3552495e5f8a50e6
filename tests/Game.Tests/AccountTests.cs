/*
 * These tests drive the account screens with Play steps against an OnlineService.Service running
 * in the same process. xUnit builds the class for each test, so every test gets a new service, and
 * its url from Play.Service is what Play.Start connects to. Dispose stops the service afterwards.
 */
using UnityEngine;
using Xunit;

public class AccountTests : System.IDisposable
{
	readonly OnlineService.Service service = new OnlineService.Service();
	readonly string url;

	public AccountTests() { url = Play.Service(service); }

	public void Dispose() { service.Stop(); }

	static void LogIn(string name, string password)
	{
		// Fields 1 and 2 take the user name and password. The half-second wait lets the login
		// answer come back before the caller checks the screen.
		Play.Do("type 1 " + name, "type 2 " + password, "click Login", "wait 0.5");
	}

	[Fact]
	public void RegisteringLogsInAndRefusesBadDetails()
	{
		Play.Start(url);
		Play.Register("ann", "pw1", "ann@mail.org");
		Play.Shows("button: Update Profile", "button: Leader Board");

		Play.Start(url);
		Play.Register("bob", "pw", "bob@mail.org", "other@mail.org");
		Play.Shows("box: The two email addresses | do not match!");
		Play.Do("click Back");
		// Back keeps what was typed, so field 5 still holds the mismatched address and only the
		// faulty field is retyped in each following case.
		Play.Shows("button: Register", "field 5: other@mail.org");
		Play.Do("type 1 bo,b", "type 5 bob@mail.org", "click Register");
		Play.Shows("box: You may not use ',' or '|' |  in your user name!");
		Play.Do("click Back", "type 1 bob", "type 3 other", "click Register");
		Play.Shows("box: The two passwords | do not match!");
		// 'ann' was registered at the start of this test, so this case checks that a taken name is
		// refused.
		Play.Do("click Back", "type 1 ann", "type 3 pw", "click Register", "wait 0.5");
		Play.Shows("box: The User Name you chose |  has allready been used!");
	}

	[Fact]
	public void LoggingInChecksThePasswordAndCanSaveIt()
	{
		Play.Start(url);
		Play.Register("ann", "pw1", "ann@mail.org");
		Play.Start(url);
		LogIn("ann", "wrong");
		Play.Shows("box: Ooops! | Enter correct Username and Password");
		Play.Do("click Back");
		Play.Shows("button: Forgot Password");
		Play.Do("click Save Password");
		LogIn("ann", "pw1");
		Play.Shows("button: Update Profile");
		// The restart with newPrefs false expects the name and password stored by Save Password to
		// refill fields 1 and 2, the password shown masked.
		Play.Start(url, newPrefs: false);
		Play.Shows("field 1: ann", "field 2: ***");
	}

	[Fact]
	public void AForgottenPasswordIsSentToARegisteredEmail()
	{
		Play.Start(url);
		Play.Register("ann", "pw1", "ann@mail.org");
		Play.Start(url);
		// An address no account uses gets the same box the game shows for a failed connection.
		Play.Do("click Forgot Password", "type 1 nobody@mail.org", "click Send", "wait 0.5");
		Play.Shows("box: Sorry | Can't connect to host!");
		Play.Do("click Back", "type 1 ann@mail.org", "click Send", "wait 0.5");
		Play.Shows("box: Profile details sent to | ann@mail.org");
		Play.Do("click Back");
		Play.Shows("button: Skip");
	}

	[Fact]
	public void UpdatingTheProfileChangesThePassword()
	{
		Play.Start(url);
		Play.Register("ann", "pw1", "ann@mail.org");
		Play.Do("click Update Profile", "type 2 pw1", "type 3 pw2", "type 4 pw2", "type 5 ann@mail.org", "type 6 ann@mail.org", "click Save", "wait 0.5");
		Play.Shows("button: Update Profile");
		Assert.Equal("Update succefull!", Play.Find<GUIController2>("/ConnectionGUI").updateCredMessage);
		Play.Start(url);
		LogIn("ann", "pw1");
		Play.Shows("box: Ooops! | Enter correct Username and Password");
		Play.Do("click Back");
		LogIn("ann", "pw2");
		Play.Shows("button: Update Profile");
	}

	[Fact]
	public void TheLeaderBoardShowsTheServiceTotalsPerGameType()
	{
		// Scores are posted straight to the service, so the board has known totals: cy with 5
		// ranks above ann with 3.
		service.Answer("/addscore?UserName=ann&GameType=Shots&GameName=G&score=3");
		service.Answer("/addscore?UserName=cy&GameType=Shots&GameName=G&score=5");
		Play.Start(url);
		Play.Do("click Skip", "click Start", "click Leader Board", "click Game Type", "click View Leader Board", "wait 0.5");
		Play.Shows("box: The All Time World Wide | 'Shots' Leader Board", "label: Rank: | ------ | 1 | 2 | ",
			"label: User Name: | ------------------------ | cy | ann | ", "label: Score: | ----------- | 5 | 3 | ");
		Assert.Equal("1 cy 5\n2 ann 3\n", Play.Find<GUIText>("/ConnectionGUI").text);
		// Game Type cycles the choice. From Shots, one click gives Levels and the next gives
		// Points.
		Play.Do("click Back", "click Game Type");
		Play.Shows("button: Game Type: Levels");
		Play.Do("click Game Type");
		Play.Shows("button: Game Type: Points");

		// Stopping the service partway through checks that the board request falls back to the
		// connection error box.
		service.Stop();
		Play.Do("click View Leader Board", "wait 0.5");
		Play.Shows("box: Sorry | Can't connect to host!");
	}
}
