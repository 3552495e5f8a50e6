/*
 * Sends account, play and score requests to web endpoints and shows each reply on this
 * GameObject's GUIText. Each request coroutine builds a query string, passes it through cryptStr
 * (a byte-wise XOR with 5), URL-escapes the result and appends it after '?' to a base URL set in
 * the inspector, then waits for the WWW response. The coroutines share sToEncrParam, sEncrParam
 * and sDecr, which therefore hold whichever request wrote them last. Outcomes go to per-request
 * int flags, most of which are reset to 0 one frame later. These methods are iterators, so they
 * must be started with StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OnlineServiceClient : MonoBehaviour
{
	private string CheckCredentials_url_Full;

	/// <summary>
	/// Only the base addresses are set here; each *_Full partner is rebuilt on every call as base +
	/// "?" + escaped payload.
	/// </summary>
	public string CheckCredentials_url;

	private string Regestration_url_Full;

	public string Regestration_url;

	private string UpdateCred_url_Full;

	public string UpdateCred_url;

	private string ForgotPassword_url_Full;

	public string ForgotPassword_url;

	public string PostPlayed_url_Full;

	public string PostPlayed_url;

	private string gLeaderBoard_url_Full;

	public string gLeaderBoard_url;

	public string pLeaderBoard_url_Full;

	public string pLeaderBoard_url;

	/// <summary>
	/// Status flags: 0 means no result yet, 1 success, and 2 or higher a failure kind chosen by the
	/// method that sets it.
	/// </summary>
	private int iLogginVerified;

	private int iRegVerified;

	private int iUpdateCredVerified;

	private int ifpVerified;

	private int glbVerified;

	private int plbVerified;

	private string domain;

	private string sLeaderBoard;

	private string sName;

	private string sScore;

	private string dateStamp;

	private string sRankNumber;

	/// <summary>
	/// Loop index shared by cryptStr and getLeaderBoard; each of those loops resets it before use.
	/// </summary>
	private int i;

	private int iLeaderBoard;

	public string RecID;

	public string sToEncrParam;

	public string sEncrParam;

	public string sDecr;

	/// <summary>
	/// Strings start empty rather than null; Unity then overwrites serialized public fields such as
	/// the base URLs with inspector values after construction.
	/// </summary>
	public OnlineServiceClient()
	{
		this.CheckCredentials_url_Full = string.Empty;
		this.CheckCredentials_url = string.Empty;
		this.Regestration_url_Full = string.Empty;
		this.Regestration_url = string.Empty;
		this.UpdateCred_url_Full = string.Empty;
		this.UpdateCred_url = string.Empty;
		this.ForgotPassword_url_Full = string.Empty;
		this.ForgotPassword_url = string.Empty;
		this.PostPlayed_url_Full = string.Empty;
		this.PostPlayed_url = string.Empty;
		this.gLeaderBoard_url_Full = string.Empty;
		this.gLeaderBoard_url = string.Empty;
		this.pLeaderBoard_url_Full = string.Empty;
		this.pLeaderBoard_url = string.Empty;
		this.domain = string.Empty;
		this.sLeaderBoard = string.Empty;
		this.sName = string.Empty;
		this.sScore = string.Empty;
		this.dateStamp = string.Empty;
		this.sRankNumber = string.Empty;
		this.RecID = string.Empty;
		this.sToEncrParam = string.Empty;
		this.sEncrParam = string.Empty;
		this.sDecr = string.Empty;
	}

	public virtual void Awake()
	{
	}

	/// <summary>
	/// plbVerified stays 0 unless the request succeeds, and unlike the login and registration flags
	/// it is not reset afterwards, so it keeps 1 until the next call.
	/// </summary>
	public virtual IEnumerator postToLeaderBoard(object UserName, object GameType, object GameName, object score)
	{
		this.plbVerified = 0;
		// Only UserName is escaped before the XOR; GameType, GameName and score go in as their
		// ToString text, so they must not contain '&' or '=' to keep the fields separate.
		this.sToEncrParam = "UserName=" + WWW.EscapeURL("" + UserName) + "&GameType=" + GameType + "&GameName=" + GameName + "&score=" + score;
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		// Escaping after the XOR is needed because XOR can turn ordinary characters into reserved
		// ones, e.g. '#' (35) XOR 5 gives '&' (38).
		this.pLeaderBoard_url_Full = this.pLeaderBoard_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW plbResult = new WWW(this.pLeaderBoard_url_Full);
		yield return plbResult;
		if (!string.IsNullOrEmpty(plbResult.error))
		{
			MonoBehaviour.print("There was an error posting the high score: " + plbResult.error);
			// Needs a GUIText on this GameObject; every outcome of every request is written there.
			this.gameObject.guiText.text = this.pLeaderBoard_url + "\n" + "There was an error posting the high score: " + plbResult.error;
		}
		else
		{
			this.plbVerified = 1;
			this.gameObject.guiText.text = this.pLeaderBoard_url + "\n" + "It worked!!!! ";
		}
	}

	/// <summary>
	/// An empty RecID sends RecID=0; the first successful reply then supplies RecID, which later
	/// calls send instead.
	/// </summary>
	public virtual IEnumerator PostPlayed(object UserName, object GameType, object GameName, object levels, object datetime)
	{
		if (this.RecID == string.Empty)
		{
			// levels and datetime are joined directly after "&level=" with no separator between
			// them, and Application.absoluteURL is inserted unescaped.
			this.sToEncrParam = "UserName=" + WWW.EscapeURL("" + UserName) + "&GameType=" + GameType + "&GameName=" + GameName + "&level=" + levels + datetime + "&RecID=0" + "&AbsoluteURL=" + Application.absoluteURL;
		}
		else
		{
			this.sToEncrParam = "UserName=" + WWW.EscapeURL("" + UserName) + "&GameType=" + GameType + "&GameName=" + GameName + "&level=" + levels + datetime + "&RecID=" + RecID + "&AbsoluteURL=" + Application.absoluteURL;
		}
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		this.PostPlayed_url_Full = this.PostPlayed_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW ppResult = new WWW(this.PostPlayed_url_Full);
		yield return ppResult;
		if (!string.IsNullOrEmpty(ppResult.error))
		{
			MonoBehaviour.print("There was an error posting the high score: " + ppResult.error);
			this.gameObject.guiText.text = this.PostPlayed_url_Full + "\n" + "There was an error posting the high score: " + ppResult.error;
		}
		else
		{
			if (string.IsNullOrEmpty(this.RecID))
			{
				this.sDecr = ppResult.text;
				// The reply must contain at least one ':'; the text between the first and any
				// second colon becomes RecID, e.g. "ID:42" gives "42".
				string[] arrRecID = this.sDecr.Split(':');
				this.RecID = arrRecID[1];
			}
			this.gameObject.guiText.text = this.PostPlayed_url_Full + "\n" + "It worked!!!! ";
		}
	}

	/// <summary>
	/// XORs every byte of the ASCII encoding with 5 and decodes back to a string; applying it twice
	/// returns the input, e.g. 'A' (65) becomes 'D' (68) and back. Non-ASCII characters become '?'
	/// during encoding, before the XOR.
	/// </summary>
	public virtual string cryptStr(string to_enc)
	{
		int key = 5;
		byte[] toArray = System.Text.Encoding.ASCII.GetBytes(to_enc);
		int j = 0;
		string s = null;
		// The outer loop runs once, with j = 0, so the key is always 5.
		while (j < 1)
		{
			this.i = 0;
			while (this.i < toArray.Length)
			{
				toArray[this.i] = Xor((byte)(key + j), toArray[this.i]);
				this.i++;
			}
			s = System.Text.Encoding.ASCII.GetString(toArray);
			to_enc = s;
			j++;
		}
		return s;
	}

	/// <summary>
	/// Keeps bits set in either operand but not in both, the same result as left ^ right; e.g.
	/// 1000001 and 0000101 give 1000100.
	/// </summary>
	public static byte Xor(byte left, byte right)
	{
		return (byte)((left | right) & ~(left & right));
	}

	/// <summary>
	/// Sets iLogginVerified to 1 when the reply contains the confirmation phrase, 3 when it reports
	/// it couldn't connect to host, and 2 for any other reply or a transport error. The success
	/// phrase is tested first, so a reply holding both counts as confirmed.
	/// </summary>
	public virtual IEnumerator CheckCredentials(object UserName, object Password)
	{
		this.iLogginVerified = 0;
		this.sToEncrParam = "UserName=" + WWW.EscapeURL("" + UserName) + "&password=" + WWW.EscapeURL("" + Password);
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		this.CheckCredentials_url_Full = this.CheckCredentials_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW LogResult = new WWW(this.CheckCredentials_url_Full);
		yield return LogResult;
		if (string.IsNullOrEmpty(LogResult.error))
		{
			this.sDecr = LogResult.text;
			if (this.sDecr.Contains("Credentials are confirmed."))
			{
				this.iLogginVerified = 1;
				this.gameObject.guiText.text = "Credentials confirmed: \n" + this.sDecr;
			}
			else if (LogResult.text.Contains("couldn't connect to host."))
			{
				this.iLogginVerified = 3;
				this.gameObject.guiText.text = "Credentials are not confirmed: \n" + this.sDecr;
			}
			else
			{
				this.iLogginVerified = 2;
				this.gameObject.guiText.text = "Credentials are not confirmed: \n" + this.sDecr;
			}
		}
		else
		{
			this.iLogginVerified = 2;
			this.gameObject.guiText.text = "Credentials not confirmed: \n" + LogResult.error;
		}
		// Waiting one frame before resetting to 0 leaves the result readable for just that frame,
		// so a poller must check then.
		yield return null;
		this.iLogginVerified = 0;
	}

	/// <summary>
	/// Maps the reply text to iRegVerified 1 to 5 in the order the phrases are tested; the first
	/// matching phrase wins.
	/// </summary>
	public virtual IEnumerator Register(object UserName, object password, object emailAddress)
	{
		this.iRegVerified = 0;
		this.sToEncrParam = "UserName=" + WWW.EscapeURL("" + UserName) + "&password=" + WWW.EscapeURL("" + password) + "&emailAddress=" + WWW.EscapeURL("" + emailAddress) + "&AbsoluteURL=" + Application.absoluteURL;
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		this.Regestration_url_Full = this.Regestration_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW RegResult = new WWW(this.Regestration_url_Full);
		yield return RegResult;
		if (string.IsNullOrEmpty(RegResult.error))
		{
			this.sDecr = RegResult.text;
			if (this.sDecr.Contains("New user added."))
			{
				this.iRegVerified = 1;
				this.gameObject.guiText.text = "New user added: \n" + this.sDecr;
			}
			else if (this.sDecr.Contains("New user failed to add!"))
			{
				this.iRegVerified = 2;
				this.gameObject.guiText.text = "Regetration did not work: \n" + this.sDecr;
			}
			else if (this.sDecr.Contains("User exists allready!"))
			{
				this.iRegVerified = 3;
				this.gameObject.guiText.text = "User exists allready!: \n" + this.sDecr;
			}
			else if (this.sDecr.Contains("Email Address error!"))
			{
				this.iRegVerified = 4;
				this.gameObject.guiText.text = "There was a problem finding your email address !: \n" + this.sDecr;
			}
			else
			{
				this.iRegVerified = 5;
				this.gameObject.guiText.text = "Other!: \n" + this.sDecr;
			}
		}
		else
		{
			// A transport error reuses code 2, the same as the server reporting a failed add, so
			// the flag alone cannot tell the two apart.
			this.iRegVerified = 2;
			this.gameObject.guiText.text = "Registration failed: \n" + RegResult.error;
		}
		yield return null;
		this.iRegVerified = 0;
	}

	/// <summary>
	/// Sends old and new username and password plus email in one request; iUpdateCredVerified is 1
	/// only when the reply contains the update confirmation, otherwise 2, and returns to 0 after a
	/// frame.
	/// </summary>
	public virtual IEnumerator UpdateCredentials(object oldUserName, object UserName, object oldPassword, object password, object emailAddress)
	{
		this.iUpdateCredVerified = 0;
		this.sToEncrParam = "oldusername=" + WWW.EscapeURL("" + oldUserName) + "&UserName=" + WWW.EscapeURL("" + UserName) + "&password=" + WWW.EscapeURL("" + password) + "&oldpassword=" + WWW.EscapeURL("" + oldPassword) + "&emailAddress=" + WWW.EscapeURL("" + emailAddress);
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		this.UpdateCred_url_Full = this.UpdateCred_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW UpdateCredResult = new WWW(this.UpdateCred_url_Full);
		yield return UpdateCredResult;
		if (string.IsNullOrEmpty(UpdateCredResult.error))
		{
			this.sDecr = UpdateCredResult.text;
			if (this.sDecr.Contains("User updated."))
			{
				this.iUpdateCredVerified = 1;
				this.gameObject.guiText.text = "Update succeful: \n" + this.sDecr;
			}
			else
			{
				this.iUpdateCredVerified = 2;
				this.gameObject.guiText.text = "Update Failed: \n" + this.sDecr;
			}
		}
		else
		{
			this.iUpdateCredVerified = 2;
			this.gameObject.guiText.text = "Update Failed: \n" + UpdateCredResult.error;
		}
		yield return null;
		this.iUpdateCredVerified = 0;
	}

	/// <summary>
	/// Follows the same 1 or 2, then 0, flag pattern, keyed on the reply containing the emailed
	/// phrase.
	/// </summary>
	public virtual IEnumerator ForgotPassword(object emailAddress)
	{
		this.ifpVerified = 0;
		this.sToEncrParam = "emailAddress=" + WWW.EscapeURL("" + emailAddress);
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		this.ForgotPassword_url_Full = this.ForgotPassword_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW fpResult = new WWW(this.ForgotPassword_url_Full);
		yield return fpResult;
		if (string.IsNullOrEmpty(fpResult.error))
		{
			this.sDecr = fpResult.text;
			if (fpResult.text.Contains("Profile detail emailed"))
			{
				this.ifpVerified = 1;
				this.gameObject.guiText.text = "Sent: \n" + this.sDecr;
			}
			else
			{
				this.ifpVerified = 2;
				this.gameObject.guiText.text = "Update Failed: \n" + this.sDecr;
			}
		}
		else
		{
			this.ifpVerified = 2;
			this.gameObject.guiText.text = "Update Failed: \n" + fpResult.error;
		}
		yield return null;
		this.ifpVerified = 0;
	}

	public virtual IEnumerator getLeaderBoard(object GameType, object GameName, object playerName)
	{
		this.glbVerified = 0;
		this.sToEncrParam = "GameType=" + GameType + "&GameName=" + GameName + "&UserName=" + WWW.EscapeURL("" + playerName);
		this.sEncrParam = this.cryptStr(this.sToEncrParam);
		this.gLeaderBoard_url_Full = this.gLeaderBoard_url + "?" + WWW.EscapeURL(this.sEncrParam);
		WWW Result = new WWW(this.gLeaderBoard_url_Full);
		yield return Result;
		if (!string.IsNullOrEmpty(Result.error))
		{
			this.glbVerified = 2;
			this.gameObject.guiText.text = "Update Failed: \n" + Result.error;
		}
		else
		{
			this.sDecr = Result.text;
			// The reply is read as rows separated by '|', each holding name and score separated by
			// ','.
			string[] rows = this.sDecr.Split('|');
			string[] fields;
			this.sName = string.Empty;
			this.sScore = string.Empty;
			this.sRankNumber = string.Empty;
			this.sLeaderBoard = string.Empty;
			// iLeaderBoard counts the piece after the last '|' too, so it is one more than the
			// rows shown.
			this.iLeaderBoard = rows.Length;
			// The last split piece is skipped, expecting a trailing '|'; "Ann,40|Bob,30|" gives "1
			// Ann 40\n2 Bob 30\n". Every other row needs a comma, or fields[1] throws
			// IndexOutOfRangeException.
			for (this.i = 0; this.i < rows.Length - 1; this.i++)
			{
				fields = rows[this.i].Split(',');
				this.sName += fields[0] + "\n";
				this.sScore += fields[1] + "\n";
				this.sRankNumber += (this.i + 1) + "\n";
				this.sLeaderBoard += (this.i + 1) + " " + fields[0] + " " + fields[1] + "\n";
			}
			this.glbVerified = 1;
			this.gameObject.guiText.text = this.sLeaderBoard;
		}
	}

	/// <summary>
	/// Requests one fixed page and only reports on the GUIText whether it loaded, showing the error
	/// and address when it did not.
	/// </summary>
	public virtual IEnumerator SkipCount()
	{
		WWW Result = new WWW("http://www.studio.example/game/googleanalytics/skiplogin.htm");
		yield return Result;
		if (!string.IsNullOrEmpty(Result.error))
		{
			this.gameObject.guiText.text = "Skip Not Working: \n" + Result.error + "\n" + Result.url;
		}
		else
		{
			this.gameObject.guiText.text = "Working";
		}
	}

	public virtual void Update()
	{
		// Rebuilds the local-time stamp every frame as query fields without zero padding, e.g.
		// 9:05:07 on March 4 gives "...&Month=3&Day=4&Hour=9&Minute=5&Second=7".
		this.dateStamp = "&Year=" + System.DateTime.Now.Year + "&Month=" + System.DateTime.Now.Month + "&Day=" + System.DateTime.Now.Day + "&Hour=" + System.DateTime.Now.Hour + "&Minute=" + System.DateTime.Now.Minute + "&Second=" + System.DateTime.Now.Second;
		if (Input.GetButtonUp("Bowl"))
		{
		}
	}
}
