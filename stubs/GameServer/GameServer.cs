// Stand-in for the game's own servers, on 127.0.0.1 (ports from Resources/conf):
//  - the gateway NetworkControl posts commands to (http://127.0.0.1:PORT/gateway; form fields c, pId, sesId, d),
//    each answered from this program's memory: player ids, id blocks, social links, saved states,
//    screenshot awards, asset versions, buddies and gifts, and the messages queued for each player
//    (the server's settings with the first answer of each start of the game, that is of each session the client names);
//  - the asset files AssetBundleControl downloads (http://127.0.0.1:PORT/assets/...), from a folder;
//  - the analytics receiver AsyncSocket writes lines to (TCP), printing each line it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	class Player
	{
		public string bvId;
		public string alias = string.Empty;
		public string session;
		public int level = 1;
		public Dictionary<string, int> lastGuid = new Dictionary<string, int>();
		public Dictionary<string, string> states = new Dictionary<string, string>();
		public List<Dictionary<string, object>> messages = new List<Dictionary<string, object>>();
		public DateTime lastScreenshotAward = DateTime.MinValue;
		public DateTime lastDailyBonus = DateTime.MinValue;
	}

	static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	const int ScreenshotAwardSeconds = 24 * 60 * 60;
	const int MessageSystemProperties = 2, MessageGift = 3, MessageDailyBonus = 7, MessageShareScreenShotBonus = 8, MessageFacebookShareImage = 13;
	/// <summary>The share page the client shows before posting a picture: the picture it saved beside the page, and a
	/// comment field whose form the game's web view reports as "form?msg=COMMENT".</summary>
	const string SharePage = "<html><body><img src=\"screenshot.png\" width=\"100%\">"
		+ "<form action=\"form\"><input type=\"text\" name=\"msg\" autofocus><input type=\"submit\" value=\"Post\"></form></body></html>";

	readonly object _lock = new object();
	readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
	readonly Dictionary<string, string> _socialLinks = new Dictionary<string, string>();  // "type:id" -> bvId
	int _nextPlayer = 1;

	HttpListener _http;
	TcpListener _analytics;
	CancellationTokenSource _stop;
	string _assetsRoot;

	/// <summary>Lines the analytics receiver got, in order.</summary>
	public readonly List<string> analyticsLines = new List<string>();
	public TextWriter log = Console.Out;
	/// <summary>The day of the daily bonus row sent with a player's first answer of each day (0: no daily bonus).</summary>
	public int dailyBonusDay;
	/// <summary>Messages ("cMt" type, "cMm" body) each player gets with its first answer of this run, after the settings.</summary>
	public readonly List<Dictionary<string, object>> firstAnswerMessages = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> _nextAnswerMessages = new List<Dictionary<string, object>>();

	public int GatewayPort { get; private set; }
	public int AnalyticsPort { get; private set; }

	public void Start(int gatewayPort, int analyticsPort, string assetsRoot)
	{
		_assetsRoot = assetsRoot;
		_stop = new CancellationTokenSource();
		_http = new HttpListener();
		_http.Prefixes.Add("http://127.0.0.1:" + gatewayPort + "/");
		_http.Start();
		GatewayPort = gatewayPort;
		_analytics = new TcpListener(IPAddress.Loopback, analyticsPort);
		_analytics.Start();
		AnalyticsPort = ((IPEndPoint)_analytics.LocalEndpoint).Port;
		Task.Run(ServeHttp);
		Task.Run(ServeAnalytics);
		Log("gateway http://127.0.0.1:" + gatewayPort + "/gateway, assets http://127.0.0.1:" + gatewayPort + "/assets from " + assetsRoot + ", analytics 127.0.0.1:" + AnalyticsPort);
	}

	public void Stop()
	{
		_stop.Cancel();
		try { _http.Stop(); _http.Close(); } catch (Exception) { }
		try { _analytics.Stop(); } catch (Exception) { }
	}

	void Log(string line)
	{
		lock (log) { log.WriteLine("GameServer: " + line); log.Flush(); }
	}

	//--- Analytics -------------------------------------------------------

	async Task ServeAnalytics()
	{
		while (!_stop.IsCancellationRequested)
		{
			TcpClient client;
			try { client = await _analytics.AcceptTcpClientAsync(_stop.Token); }
			catch (Exception) { return; }
			_ = Task.Run(() =>
			{
				using (client)
				using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						if (line.Length == 0) continue;
						lock (analyticsLines) analyticsLines.Add(line);
						Log("analytics " + line);
					}
				}
			});
		}
	}

	//--- HTTP ------------------------------------------------------------

	async Task ServeHttp()
	{
		while (_http.IsListening)
		{
			HttpListenerContext context;
			try { context = await _http.GetContextAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Handle(context));
		}
	}

	void Handle(HttpListenerContext context)
	{
		try
		{
			string path = context.Request.Url.AbsolutePath;
			if (path == "/gateway" && context.Request.HttpMethod == "POST")
			{
				string body;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
				Dictionary<string, string> form = ParseForm(body);
				string reply = Gateway(Get(form, "c"), Get(form, "pId"), Get(form, "d"), Get(form, "sesId"));
				Send(context, 200, "application/json", Encoding.UTF8.GetBytes(reply));
			}
			else if (path.StartsWith("/assets/"))
			{
				string relative = Uri.UnescapeDataString(path.Substring("/assets/".Length));
				string file = FindAsset(relative);
				byte[] content = file != null ? File.ReadAllBytes(file) : relative.EndsWith("bundles/CSVCharts" + ChartsVersion() + ".unity3d") ? ChartsBundle() : null;
				if (content == null)
				{
					Log("asset not found " + path);
					Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				}
				else
				{
					Log("asset " + path);
					Send(context, 200, "application/octet-stream", content);
				}
			}
			else
			{
				Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
		}
		catch (Exception ex)
		{
			Log("error " + ex.Message);
			try { Send(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message)); } catch (Exception) { }
		}
	}

	static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
	{
		context.Response.StatusCode = status;
		context.Response.ContentType = contentType;
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.OutputStream.Close();
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	static string Get(Dictionary<string, string> form, string key)
	{
		string value;
		return form.TryGetValue(key, out value) ? value : string.Empty;
	}

	/// <summary>A file under the assets folder; a chart ("/charts/NAMEChart.txt", the client's URL of chart NAME) is found in
	/// Charts/ as NAME under any extension.</summary>
	string FindAsset(string relative)
	{
		if (relative.Contains("..")) return null;
		string direct = Path.Combine(_assetsRoot, relative);
		if (File.Exists(direct)) return direct;
		int charts = relative.IndexOf("/charts/", StringComparison.OrdinalIgnoreCase);
		if (charts >= 0 && relative.EndsWith("Chart.txt"))
		{
			string stem = relative.Substring(charts + 8, relative.Length - charts - 8 - "Chart.txt".Length);
			string dir = Path.Combine(_assetsRoot, "Charts");
			if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir))
				{
					if (Path.GetFileNameWithoutExtension(file) == stem) return file;
				}
			}
		}
		return null;
	}

	//--- Gateway ---------------------------------------------------------

	/// <summary>Messages to send, one a line: the type ("cMt") and the body ("cMm") as JSON, e.g. `6 {}` or
	/// `10 {"npU":"file:///tmp/news.html"}`; each goes with the next answer to a player.</summary>
	public void ReadMessages(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			int space = line.IndexOf(' ');
			Dictionary<string, object> message = new Dictionary<string, object> {
				{ "cMt", int.Parse(line.Substring(0, space)) }, { "cMm", JsonDocument.Parse(line.Substring(space + 1)).RootElement.Clone() } };
			lock (_lock) _nextAnswerMessages.Add(message);
			Log("message queued " + JsonSerializer.Serialize(message, Json));
		}
	}

	/// <summary>Answers one gateway command; the reply is a JSON object with "s" and any queued messages as "cM".</summary>
	public string Gateway(string command, string bvId, string dataJson, string session)
	{
		JsonElement data = string.IsNullOrEmpty(dataJson) ? default(JsonElement) : JsonDocument.Parse(dataJson).RootElement;
		Dictionary<string, object> reply;
		lock (_lock)
		{
			Player player = string.IsNullOrEmpty(bvId) ? null : GetPlayer(bvId);
			if (player != null && player.session != session)
			{
				// A new start of the game (another session): the server's settings for the client come first.
				player.session = session;
				player.messages.Insert(0, new Dictionary<string, object> {
					{ "cMt", MessageSystemProperties },
					{ "cMm", new Dictionary<string, object> { { "afA", true }, { "mfA", true }, { "disPImg", 1 } } } });
			}
			if (player != null)
			{
				player.messages.AddRange(_nextAnswerMessages);
				_nextAnswerMessages.Clear();
			}
			reply = Answer(command, player, data);
			if (player != null && dailyBonusDay > 0 && player.lastDailyBonus != DateTime.UtcNow.Date)
			{
				player.lastDailyBonus = DateTime.UtcNow.Date;
				player.messages.Add(new Dictionary<string, object> {
					{ "cMt", MessageDailyBonus }, { "cMm", new Dictionary<string, object> { { "cMBl", dailyBonusDay } } } });
			}
			if (player != null && player.messages.Count > 0)
			{
				reply["cM"] = new List<Dictionary<string, object>>(player.messages);
				player.messages.Clear();
			}
		}
		string json = JsonSerializer.Serialize(reply, Json);
		Log("gateway " + command + " (" + (string.IsNullOrEmpty(bvId) ? "-" : bvId) + ") -> " + json);
		return json;
	}

	Player GetPlayer(string bvId)
	{
		Player player;
		if (!_players.TryGetValue(bvId, out player))
		{
			player = new Player { bvId = bvId };
			_players[bvId] = player;
			// First contact in this run: the share page.
			player.messages.Add(new Dictionary<string, object> {
				{ "cMt", MessageFacebookShareImage }, { "cMm", new Dictionary<string, object> { { "cMFSiHtml", Uri.EscapeDataString(SharePage) } } } });
			player.messages.AddRange(firstAnswerMessages);
		}
		return player;
	}

	static string Str(JsonElement data, string key)
	{
		JsonElement value;
		if (data.ValueKind != JsonValueKind.Object || !data.TryGetProperty(key, out value)) return string.Empty;
		return value.ValueKind == JsonValueKind.String ? value.GetString() : value.ToString();
	}

	static int Int(JsonElement data, string key)
	{
		int value;
		return int.TryParse(Str(data, key), out value) ? value : 0;
	}

	static Dictionary<string, object> Reply(bool success)
	{
		return new Dictionary<string, object> { { "s", success } };
	}

	Dictionary<string, object> Answer(string command, Player player, JsonElement data)
	{
		Dictionary<string, object> reply;
		switch (command)
		{
			case "nP":
			{
				string bvId;
				do { bvId = "p" + (_nextPlayer++); } while (_players.ContainsKey(bvId));
				Player created = GetPlayer(bvId);
				created.alias = Str(data, "a");
				reply = Reply(true);
				reply["pId"] = JsonSerializer.Serialize(bvId, Json);
				return reply;
			}
			case "gGuid":
			{
				if (player == null) return Reply(false);
				string type = Str(data, "t");
				int last;
				player.lastGuid.TryGetValue(type, out last);
				int start = Math.Max(last, Int(data, "l")) + 1;
				int end = start + Math.Max(1, Int(data, "n")) - 1;
				player.lastGuid[type] = end;
				reply = Reply(true);
				reply["t"] = type;
				reply["gS"] = start;
				reply["gE"] = end;
				return reply;
			}
			case "dSAE":
			{
				string bvId;
				reply = Reply(true);
				if (_socialLinks.TryGetValue(Str(data, "sAt") + ":" + Str(data, "sId"), out bvId))
				{
					reply["r"] = "sAaE";
					reply["stST"] = Uri.EscapeDataString(JsonSerializer.Serialize(new Dictionary<string, string> { { "bvId", bvId }, { "alias", _players[bvId].alias } }, Json));
				}
				else
				{
					reply["r"] = "sAnE";
				}
				return reply;
			}
			case "lATS":
			{
				if (player == null) return Reply(false);
				string key = Str(data, "sAt") + ":" + Str(data, "sId");
				string linkedTo;
				if (_socialLinks.TryGetValue(key, out linkedTo) && linkedTo != player.bvId)
				{
					reply = Reply(false);
					reply["fR"] = "sALifAe";
					return reply;
				}
				_socialLinks[key] = player.bvId;
				if (player.alias.Length == 0) player.alias = Str(data, "sAl");
				reply = Reply(true);
				reply["lpTa"] = true;
				return reply;
			}
			case "uSA":
			{
				string key = Str(data, "sAt") + ":" + Str(data, "sId");
				string linkedTo;
				if (player == null || !_socialLinks.TryGetValue(key, out linkedTo) || linkedTo != player.bvId) return Reply(false);
				_socialLinks.Remove(key);
				reply = Reply(true);
				reply["sAtUn"] = Str(data, "sAt");
				return reply;
			}
			case "gSAS":
			{
				if (player == null) return Reply(false);
				int secondsLeft = Math.Max(0, ScreenshotAwardSeconds - (int)(DateTime.UtcNow - player.lastScreenshotAward).TotalSeconds);
				reply = Reply(true);
				reply["sABi"] = secondsLeft == 0 ? 1 : 0;
				reply["sAsUnA"] = secondsLeft;
				return reply;
			}
			case "gSA":
			{
				if (player == null || (DateTime.UtcNow - player.lastScreenshotAward).TotalSeconds < ScreenshotAwardSeconds) return Reply(false);
				player.lastScreenshotAward = DateTime.UtcNow;
				player.messages.Add(new Dictionary<string, object> {
					{ "cMt", MessageShareScreenShotBonus }, { "cMm", new Dictionary<string, object> { { "cMBl", 1 } } } });
				return Reply(true);
			}
			case "rAB":
			{
				reply = Reply(true);
				reply["aV"] = AssetVersions();
				return reply;
			}
			case "sS":
			{
				if (player == null) return Reply(false);
				player.states[Str(data, "n")] = Str(data, "st");
				if (Int(data, "lvl") > 0) player.level = Int(data, "lvl");
				return Reply(true);
			}
			case "lS":
			{
				string state, buddy;
				// A buddy's state: the player linked to the social account named.
				if (Str(data, "sAt").Length > 0) player = _socialLinks.TryGetValue(Str(data, "sAt") + ":" + Str(data, "sId"), out buddy) ? _players[buddy] : null;
				if (player == null || !player.states.TryGetValue(Str(data, "n"), out state))
				{
					reply = Reply(false);
					reply["fR"] = "nS";
					return reply;
				}
				reply = Reply(true);
				reply["st"] = state;
				return reply;
			}
			case "mL":
			{
				JsonElement entries;
				if (data.ValueKind == JsonValueKind.Object && data.TryGetProperty("e", out entries) && entries.ValueKind == JsonValueKind.Array)
				{
					foreach (JsonElement entry in entries.EnumerateArray()) Log("metrics " + entry.GetString());
				}
				return Reply(true);
			}
			case "gB":
			{
				List<Dictionary<string, object>> buddies = new List<Dictionary<string, object>>();
				JsonElement accounts;
				if (data.ValueKind == JsonValueKind.Object && data.TryGetProperty("b", out accounts) && accounts.ValueKind == JsonValueKind.Array)
				{
					foreach (JsonElement account in accounts.EnumerateArray())
					{
						string key = account.GetString();
						string bvId;
						if (_socialLinks.TryGetValue(key, out bvId))
						{
							int colon = key.IndexOf(':');
							buddies.Add(new Dictionary<string, object> {
								{ "sAt", key.Substring(0, colon) }, { "sId", key.Substring(colon + 1) }, { "lvl", _players[bvId].level } });
						}
					}
				}
				reply = Reply(true);
				reply["b"] = buddies;
				return reply;
			}
			case "sG":
			{
				string bvId;
				if (player == null || !_socialLinks.TryGetValue(Str(data, "tSat") + ":" + Str(data, "tSid"), out bvId)) return Reply(false);
				_players[bvId].messages.Add(new Dictionary<string, object> {
					{ "cMt", MessageGift },
					{ "cMm", new Dictionary<string, object> { { "gT", Str(data, "gT") }, { "gA", Int(data, "gA") }, { "fAl", player.alias } } } });
				return Reply(true);
			}
			default:
				reply = Reply(false);
				reply["fR"] = "unknown command";
				return reply;
		}
	}

	/// <summary>Bundle files "NameVERSION.unity3d" in a bundles/ folder of the assets (VersionFolder/bundles/, where the
	/// client downloads them) give the bundle's short name (as the client translates it back) -> VERSION; the charts give
	/// CSVCharts (abCC) its version.</summary>
	Dictionary<string, string> AssetVersions()
	{
		Dictionary<string, string> shortNames = new Dictionary<string, string> {
			{ "CSVCharts", "abCC" }, { "AtlasesSD", "abAsd" }, { "AtlasesHD", "abAhd" }, { "Audio", "abA" }, { "Audio_LQ", "abALq" } };
		Dictionary<string, string> versions = new Dictionary<string, string>();
		foreach (string file in Directory.GetFiles(_assetsRoot, "*.unity3d", SearchOption.AllDirectories))
		{
			string stem = Path.GetFileNameWithoutExtension(file);
			int digits = stem.Length;
			while (digits > 0 && char.IsDigit(stem[digits - 1])) digits--;
			string name;
			if (Path.GetFileName(Path.GetDirectoryName(file)) == "bundles" && digits < stem.Length && shortNames.TryGetValue(stem.Substring(0, digits), out name))
				versions[name] = stem.Substring(digits);
		}
		versions["abCC"] = ChartsVersion().ToString();
		return versions;
	}

	/// <summary>The charts' files (Charts/ of the assets), by name.</summary>
	string[] ChartFiles()
	{
		string dir = Path.Combine(_assetsRoot, "Charts");
		string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
		Array.Sort(files, StringComparer.Ordinal);
		return files;
	}

	/// <summary>The CSVCharts version: a number (1 and up) worked out from the charts' names and contents, so a changed chart
	/// gives another.</summary>
	int ChartsVersion()
	{
		uint hash = 2166136261;
		foreach (string file in ChartFiles())
		{
			foreach (byte b in Encoding.UTF8.GetBytes(Path.GetFileName(file))) hash = (hash ^ b) * 16777619;
			foreach (byte b in File.ReadAllBytes(file)) hash = (hash ^ b) * 16777619;
		}
		return (int)(hash % 1000000000) + 1;
	}

	/// <summary>The charts' bundle (bundles/CSVChartsVERSION.unity3d): a zip of the charts' files.</summary>
	byte[] ChartsBundle()
	{
		MemoryStream bundle = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(bundle, ZipArchiveMode.Create, true))
		{
			foreach (string file in ChartFiles()) zip.CreateEntryFromFile(file, Path.GetFileName(file));
		}
		return bundle.ToArray();
	}
}
