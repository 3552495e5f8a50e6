// Stand-in for the game's web service: users (name, password, email), played games with their
// RecID, and leader-board totals per game type, kept in memory. It listens on localhost at a port
// that is a setting and answers with the phrases that the game's OnlineServiceClient tests for.
// Queries come XORed with 5 and URL-escaped (a protocol encoding), their values escaped within;
// /addscore takes a plain query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace OnlineService
{
	public class Service
	{
		class User { public string name, password, email; }

		readonly List<User> users = new List<User>();
		readonly Dictionary<int, Dictionary<string, string>> played = new Dictionary<int, Dictionary<string, string>>();
		readonly Dictionary<string, Dictionary<string, int>> totals = new Dictionary<string, Dictionary<string, int>>();
		HttpListener listener;

		public static int DefaultPort
		{
			get { return int.TryParse(Environment.GetEnvironmentVariable("ONLINE_SERVICE_PORT"), out int p) ? p : 8421; }
		}

		public static void Main(string[] args)
		{
			new Service().Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort);
			Console.WriteLine("online service listening");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext c;
					try { c = listener.GetContext(); } catch (Exception) { return; }
					byte[] body = Encoding.ASCII.GetBytes(Answer(c.Request.RawUrl));
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		public void Stop() { listener.Close(); }

		static Dictionary<string, string> Fields(string query)
		{
			Dictionary<string, string> f = new Dictionary<string, string>();
			foreach (string pair in query.Split('&'))
			{
				int i = pair.IndexOf('=');
				if (i > 0) f[pair.Substring(0, i)] = Uri.UnescapeDataString(pair.Substring(i + 1));
			}
			return f;
		}

		/// <summary>Undoes the client's encoding: URL-unescape, then XOR each byte with 5.</summary>
		static string Decode(string query)
		{
			return new string(Uri.UnescapeDataString(query).Select(ch => (char)(ch ^ 5)).ToArray());
		}

		public string Answer(string rawUrl)
		{
			int q = rawUrl.IndexOf('?');
			string path = (q < 0 ? rawUrl : rawUrl.Substring(0, q)).Trim('/');
			string query = q < 0 ? "" : rawUrl.Substring(q + 1);
			Dictionary<string, string> f = Fields(path == "addscore" ? query : Decode(query));
			string Get(string key) { return f.TryGetValue(key, out string v) ? v : ""; }
			lock (users)
			{
				User user = users.FirstOrDefault(u => u.name == Get("UserName"));
				switch (path)
				{
					case "CheckCredentials":
						return user != null && user.password == Get("password") ? "Credentials are confirmed." : "Credentials are not confirmed.";
					case "Register":
						if (user != null) return "User exists allready!";
						if (!Get("emailAddress").Contains("@")) return "Email Address error!";
						users.Add(new User { name = Get("UserName"), password = Get("password"), email = Get("emailAddress") });
						return "New user added.";
					case "UpdateCred":
						User old = users.FirstOrDefault(u => u.name == Get("oldusername") && u.password == Get("oldpassword"));
						if (old == null || (user != null && user != old)) return "User not updated.";
						old.name = Get("UserName"); old.password = Get("password"); old.email = Get("emailAddress");
						return "User updated.";
					case "ForgotPassword":
						return users.Any(u => u.email == Get("emailAddress")) ? "Profile detail emailed" : "No user with that email address.";
					case "PostPlayed":
						int id = int.TryParse(Get("RecID"), out int r) && played.ContainsKey(r) ? r : played.Count + 1;
						played[id] = f;
						return "RecID:" + id;
					case "gLeaderBoard":
						totals.TryGetValue(Get("GameType"), out Dictionary<string, int> board);
						board = board ?? new Dictionary<string, int>();
						IEnumerable<string> names = Get("UserName") == "*" ? users.Select(u => u.name).Union(board.Keys) : new[] { Get("UserName") };
						return string.Concat(names.Select(n => new { n, s = board.TryGetValue(n, out int s) ? s : 0 })
							.OrderByDescending(x => x.s).Select(x => x.n + "," + x.s + "|"));
					case "pLeaderBoard":
					case "addscore":
						if (!totals.ContainsKey(Get("GameType"))) totals[Get("GameType")] = new Dictionary<string, int>();
						Dictionary<string, int> t = totals[Get("GameType")];
						t[Get("UserName")] = (t.TryGetValue(Get("UserName"), out int had) ? had : 0) + (int.TryParse(Get("score"), out int add) ? add : 0);
						return "Score added.";
				}
			}
			return "Unknown request.";
		}
	}
}
