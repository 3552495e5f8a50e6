[System.Serializable]
public class HighScore : UnityEngine.MonoBehaviour
{
	public System.String secretKey = "YOUR_SECRET_KEY";

	public System.String addScoreUrl = @"";

	public System.String highscoreUrl = @"";

	public System.String highscore_url = @"";

	public System.String domain = @"";

	public virtual void Start()
	{

	}

	/// <summary>
	/// Coroutine that sends one score as an HTTP GET request to addScoreUrl and shows the outcome
	/// in this object's GUI text.
	/// </summary>
	public virtual System.Collections.IEnumerator postScore(System.Object UserName, System.Object GameType, System.Object GameName, System.Object score)
	{
		// Each argument is turned into a string and appended as a query parameter; the full URL is
		// kept in highscore_url so it can be shown below.
		this.highscore_url = this.addScoreUrl + "?" + "UserName=" + UserName + "&GameType=" + GameType + "&GameName=" + GameName + "&score=" + score;
		UnityEngine.WWW hs_post = new UnityEngine.WWW(this.highscore_url);
		// Suspends the coroutine until the request completes.
		yield return hs_post;
		// A non-empty error string marks a failed request.
		if (!System.String.IsNullOrEmpty(hs_post.error))
		{
			UnityEngine.MonoBehaviour.print("There was an error posting the score: " + hs_post.error);
			this.gameObject.guiText.text = this.highscore_url + "\n" + "There was an error posting the score: " + hs_post.error;
		}
		else
		{
			this.gameObject.guiText.text = this.highscore_url + "\n" + "It worked!!!! ";
		}
		yield break;
	}

	public virtual void getScores()
	{

	}

	public virtual void Update()
	{
		if (UnityEngine.Input.GetButtonUp("Bowl"))
		{
			// Fires once per release of the Bowl button; every release starts a separate post with
			// these fixed values.
			this.StartCoroutine(this.postScore("SamplePlayer", "Points", "KinetXsphere", "1861"));
		}
	}

	public virtual void Main()
	{

	}
}
