// Stand-in for the game's HTTP server: accounts, saved data, player names, high scores, gift codes and the payment check, kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	/// <summary>
	/// Answers what the game sends (RegistLogin, GiftCard, ScoreManager) in the form it parses:
	/// {"ret":N,"msg":"...","data":{...}}, ret 0 meaning done.
	/// </summary>
	public class Server : IDisposable
	{
		class Account
		{
			public string password;
			/// <summary>The save the game sent: "data" of defaultData at registration, then of each upload.</summary>
			public JsonObject data;
			public bool uploaded;
			public string playerName;
			public int levelHighScore, endlessHighScore;
			public readonly HashSet<string> giftTypes = new HashSet<string>();
		}

		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		readonly Dictionary<string, string> giftCodes = new Dictionary<string, string>();
		readonly HashSet<string> usedCodes = new HashSet<string>();
		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>The base URL the game's GAME_SERVER_URL setting takes, e.g. http://127.0.0.1:9001/.</summary>
		public readonly string Url;
		/// <summary>Where each request and its answer are written, one line each; nowhere when null.</summary>
		public TextWriter Log;

		Server(int port)
		{
			Url = "http://127.0.0.1:" + port + "/";
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GiftCodes.txt")))
			{
				string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 2 && !line.StartsWith("#")) giftCodes[words[0]] = words[1];
			}
			listener.Prefixes.Add(Url);
		}

		/// <summary>Starts listening on 127.0.0.1 at the port (a free one when 0) and answers on a thread of its own.</summary>
		public static Server Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Server server = new Server(port);
			server.listener.Start();
			new Thread(server.Serve) { IsBackground = true }.Start();
			return server;
		}

		public void Dispose() { listener.Close(); }

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath.Trim('/');
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				NameValueCollection form = HttpUtility.ParseQueryString(body);
				JsonNode answer;
				lock (gate) answer = Answer(context.Request.HttpMethod, path, form);
				string text = answer == null ? "not found" : answer.ToJsonString(plain);
				if (Log != null) Log.WriteLine(context.Request.HttpMethod + " /" + path + " " + form["username"] + " -> " + text);
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				context.Response.StatusCode = answer == null ? 404 : 200;
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		JsonNode Answer(string method, string path, NameValueCollection form)
		{
			string user = form["username"] ?? "";
			Account account;
			accounts.TryGetValue(user, out account);
			if (method == "GET")
			{
				// leaderboards/lhighscore/<page> and leaderboards/ehighscore/<page>: 20 named players a page, best first.
				string[] parts = path.Split('/');
				int page;
				if (parts.Length != 3 || parts[0] != "leaderboards" || !int.TryParse(parts[2], out page)) return null;
				bool level = parts[1] == "lhighscore";
				if (!level && parts[1] != "ehighscore") return null;
				JsonArray list = new JsonArray();
				foreach (Account a in accounts.Values.Where(a => a.playerName != null)
					.OrderByDescending(a => level ? a.levelHighScore : a.endlessHighScore).Skip(page * 20).Take(20))
					list.Add(new JsonObject { ["playerName"] = a.playerName, [level ? "levelhighscore" : "endlesshighscore"] = level ? a.levelHighScore : a.endlessHighScore });
				return list;
			}
			switch (path)
			{
				case "users":
					if (account != null || user == "") return Ret(1, "用户已经存在");
					account = new Account { password = form["password"] ?? "" };
					accounts[user] = account;
					Keep(account, form["defaultData"]);
					return Ret(0, "注册成功");
				case "users/login":
					if (account == null) return Ret(2, "用户名不存在");
					if (account.password != form["password"]) return Ret(1, "用户名密码不正确");
					return Ret(0, "登陆成功", LoginData(account));
				case "users/savedata":
					if (account == null) return Ret(2, "用户名不存在");
					Keep(account, form["saveData"]);
					account.uploaded = true;
					// The time of the upload, which the game keeps and shows as its last save.
					return Ret(0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				case "users/update":
					if (account == null) return Ret(2, "用户名不存在");
					string name = (string)JsonNode.Parse(form["updateData"])["data"]["user"]["playerName"];
					if (accounts.Any(a => a.Value != account && a.Value.playerName == name)) return Ret(1, "昵称已存在");
					account.playerName = name;
					return Ret(0, "修改成功");
				case "leaderboards/lhighscore":
					if (account == null) return Ret(2, "用户名不存在");
					account.playerName = form["playerName"];
					account.levelHighScore = ToInt(form["levelhighscore"]);
					account.endlessHighScore = ToInt(form["endlesshighscore"]);
					return Ret(0, "提交成功");
				case "giftcard/giftid":
					string code = form["giftId"] ?? "", type;
					if (!giftCodes.TryGetValue(code, out type)) return Ret(1, "卡号不对");
					if (usedCodes.Contains(code)) return Ret(2, "卡号已经使用过");
					HashSet<string> taken = account != null ? account.giftTypes : new HashSet<string>();
					if (!taken.Add(type)) return Ret(3, "此类型已经领过了");
					usedCodes.Add(code);
					return Ret(0, "领取成功", new JsonObject { ["typeId"] = type });
				case "hgirl/gfind/getpayres":
					// The payment check: nothing is ever paid here.
					return Ret(1, "未支付");
				default:
					return null;
			}
		}

		/// <summary>Keeps the "data" of a save the game sent, and its high scores.</summary>
		static void Keep(Account account, string save)
		{
			if (string.IsNullOrEmpty(save)) return;
			account.data = JsonNode.Parse(save)["data"].AsObject();
			JsonNode scores = account.data["highscore"];
			if (scores == null) return;
			account.levelHighScore = ToInt((string)scores["levelhighscore"]);
			account.endlessHighScore = ToInt((string)scores["endlesshighscore"]);
		}

		/// <summary>
		/// What users/login answers: the account's save, its player name and its high scores (under
		/// "leaderboards"). isNewUser stays "0" until the first upload, so a login then keeps the
		/// device's own progress.
		/// </summary>
		static JsonObject LoginData(Account account)
		{
			JsonObject data = account.data == null ? new JsonObject { ["user"] = new JsonObject() } : (JsonObject)account.data.DeepClone();
			data.Remove("highscore");
			JsonObject user = data["user"].AsObject();
			user["playerName"] = account.playerName;
			user["isNewUser"] = account.uploaded ? "1" : "0";
			data["leaderboards"] = new JsonObject
			{
				["levelhighscore"] = account.levelHighScore.ToString(),
				["endlesshighscore"] = account.endlessHighScore.ToString()
			};
			return data;
		}

		static JsonObject Ret(int ret, string msg, JsonNode data = null)
		{
			JsonObject answer = new JsonObject { ["ret"] = ret, ["msg"] = msg };
			if (data != null) answer["data"] = data;
			return answer;
		}

		static int ToInt(string s)
		{
			int n;
			return int.TryParse(s, out n) ? n : 0;
		}
	}
}
