// Plain stand-in for the game portal's web server (not the portal): a small HTTP server on 127.0.0.1 that answers
// the actions the game's Evvivan client posts, keeps what it is sent per player hash and answers from that.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Portal
{
	public class Player
	{
		public string hash, name;
		public bool subscriber, purchased;
		public string gameData = "", bestRecords = "";
		public readonly Dictionary<int, int> achievements = new Dictionary<int, int>();
		public readonly Dictionary<string, string> options = new Dictionary<string, string>();
		public readonly List<string> gameLogs = new List<string>();
		public int gamesBegun;
	}

	public class PortalServer : IDisposable
	{
		static readonly Dictionary<int, (int points, string name, string description)> achievementList = new Dictionary<int, (int, string, string)>
		{
			{ 190, (5, "Welcome Back", "Play for fifteen seconds on the portal.") },
			{ 192, (10, "High Donkey", "Climb above 20 metres without a cannon.") },
			{ 193, (20, "Higher Donkey", "Climb above 41 metres without a cannon.") },
			{ 194, (10, "Balanced Diet", "Eat a taco, a burrito and a milkshake in one run.") },
			{ 195, (50, "Taco Lover", "Eat 1000 tacos in all.") },
			{ 196, (20, "Taco Feast", "Eat 100 tacos in one game.") },
			{ 197, (20, "Taco Tour", "Eat 20 different tacos in one run.") },
			{ 198, (30, "Half a Million", "Score 500,000 points in one game.") },
			{ 199, (50, "Millionaire", "Score 1,000,000 points in one game.") },
			{ 200, (50, "Wrecking Ball", "Break 1000 crates and fences in all.") },
			{ 201, (20, "Demolition Day", "Break 100 crates and fences in one game.") },
			{ 202, (20, "Frequent Traveller", "Use ten different spawn points.") },
			{ 203, (20, "Human Cannonball", "Ride five different cannons.") },
			{ 204, (20, "Shake It", "Drink five different milkshakes in one run.") },
			{ 205, (50, "Serial Millionaire", "Score 1,000,000 points in ten games.") },
			{ 206, (30, "Lone Donkey", "Score 400,000 points with ten donkeys or fewer.") },
			{ 207, (20, "Great Escape", "Escape the compound.") },
			{ 208, (10, "Bridge Builder", "Lower the bridge.") },
			{ 209, (20, "Fence Breaker", "Break every fence of the shipping compound.") },
			{ 210, (30, "Combo King", "Eat a combo of 30.") },
		};

		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		public readonly List<KeyValuePair<string, Dictionary<string, string>>> requests = new List<KeyValuePair<string, Dictionary<string, string>>>();
		int gameLogCount;
		public readonly string url;

		public PortalServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public Player AddPlayer(string hash, string name)
		{
			lock (players) return players[hash] = new Player { hash = hash, name = name };
		}
		public Player Get(string hash) { lock (players) return players.TryGetValue(hash, out Player p) ? p : null; }

		// The page that holds the web player: its query carries the player's session and options, as the portal writes them.
		public string PageUrl(string hash)
		{
			Player p = Get(hash);
			IEnumerable<string> pairs = new[] { "hash" + (char)30 + hash }.Concat(p.options.Select(o => o.Key + (char)30 + o.Value));
			string data = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join(((char)29).ToString(), pairs)));
			return url + "play/?" + Uri.EscapeDataString(data);
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath;
				byte[] body;
				if (path.StartsWith("/img/achievements/")) body = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4//8/AwAI/AL+hc2rNAAAAABJRU5ErkJggg==");
				else if (path.StartsWith("/__game/"))
				{
					string form = new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
					Dictionary<string, string> fields = form.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split('='))
						.GroupBy(f => WebUtility.UrlDecode(f[0])).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.Last().ElementAtOrDefault(1) ?? ""));
					string action = path.Substring("/__game/".Length);
					lock (players)
					{
						requests.Add(new KeyValuePair<string, Dictionary<string, string>>(action, fields));
						body = Encoding.UTF8.GetBytes(Flip(string.Join("\n", Answer(action, fields))));
					}
				}
				else { context.Response.StatusCode = 404; body = new byte[0]; }
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		IEnumerable<string> Answer(string action, Dictionary<string, string> fields)
		{
			Player p = fields.TryGetValue("hash", out string hash) ? Get(hash) : null;
			if (p == null) return new[] { "ERROR", "Unknown player." };
			switch (action)
			{
				case "player_login":
					return new[] { "OK", p.name, p.subscriber ? "1" : "0", p.purchased ? "1" : "0",
						string.Join("|", p.achievements.Select(a => a.Key + ":" + a.Value)), p.gameData };
				case "player_game_begin":
					p.gamesBegun++;
					return new[] { "OK", (++gameLogCount).ToString(), "time-donkey", "Time Donkey" };
				case "player_set_gamedata":
					p.gameData = fields.GetValueOrDefault("data", "");
					p.bestRecords = fields.GetValueOrDefault("bestrecords", "");
					return new[] { "OK" };
				case "player_achievement":
					int id = int.Parse(fields.GetValueOrDefault("id", "0"));
					if (!achievementList.TryGetValue(id, out var a)) return new[] { "ERROR", "Unknown achievement." };
					p.achievements[id] = 1;
					return new[] { "OK", a.points.ToString(), a.name, a.description };
				case "player_game_log":
					p.gameLogs.Add(fields.GetValueOrDefault("scorelog", ""));
					return new[] { "OK" };
				case "set_option":
					p.options[fields.GetValueOrDefault("key", "")] = fields.GetValueOrDefault("value", "");
					return new[] { "OK" };
			}
			return new[] { "ERROR", "Unknown action." };
		}

		// The portal's answers are sent with the printable characters mirrored, as the client's TextRead undoes.
		static string Flip(string s) { return new string(s.Select(c => c < 32 || c > 126 ? c : (char)(158 - c)).ToArray()); }

		public void Dispose() { listener.Close(); }
	}
}
