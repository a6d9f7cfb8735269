// Stand-in for the game's servers, which the project does not have: game-server.example, coinapp.example,
// bonus-server.example, the time server (time-server.example) and coin-items.example. One HttpListener on
// 127.0.0.1 answers for all of them; the engine stand-in's WWW sends every *.example request here, keeping
// path and query, with the header X-Forwarded-Host naming the server meant. State lives in memory and, when
// Start is given a state file (the player's: server-state.json beside the PlayerPrefs file), in that file as
// JSON: read at the start, written after each request that changed it and on Dispose, as a server keeps its users.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
	public sealed class StandInServer : IDisposable
	{
		//----------------------------------------------------------------
		// 認証 (the placeholders the scripts send: DownloadBase.cs, StoryBoardEpisode.cs)
		private const string CSV_USER = "API_USER";
		private const string CSV_PASSWORD = "API_PASSWORD";
		private const string ITEMS_USER_PASSWORD = "<USER>:<PASSWORD>";

		internal static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "Data");

		private HttpListener mListener;
		private GameSite mGameSite;
		private BonusSite mBonusSite;
		private State mState = new State();
		private string mStateFile;				// null: memory only (the tests)
		private string mStateText;				// what the file holds

		// 保存する状態: users (with their tokens, login days, jackpot, presents, used codes) and the last numbers
		private sealed class State
		{
			public Dictionary<string, User> users = new Dictionary<string, User>();	// by id
			public int lastUser;
			public int lastPresent;
		}
		private static readonly JsonSerializerOptions JSON = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public string Url { get; private set; }

		//----------------------------------------------------------------
		// 起動・終了
		// stateFile: where the state is kept between runs; null keeps it in memory only
		public static StandInServer Start(int port = 0, string stateFile = null)
		{
			if(port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			StandInServer server = new StandInServer();
			server.mStateFile = stateFile;
			if(stateFile != null && File.Exists(stateFile))
			{
				server.mStateText = File.ReadAllText(stateFile);
				server.mState = JsonSerializer.Deserialize<State>(server.mStateText, JSON);
			}
			server.mGameSite = new GameSite(server);
			server.mBonusSite = new BonusSite(server);
			server.Url = "http://127.0.0.1:" + port;
			server.mListener = new HttpListener();
			server.mListener.Prefixes.Add(server.Url + "/");
			server.mListener.Start();
			new Thread(server.Loop) { IsBackground = true, Name = "StandInServer" }.Start();
			return server;
		}

		public void Dispose()
		{
			mListener.Close();
			lock(mState)
			{
				SaveState();
			}
		}

		// Writes the state file if the state changed since it was read or written.
		private void SaveState()
		{
			if(mStateFile == null)
			{
				return;
			}
			string text = JsonSerializer.Serialize(mState, JSON);
			if(text != mStateText)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(mStateFile)));
				File.WriteAllText(mStateFile, text);
				mStateText = text;
			}
		}

		// One request at a time; the lock is for Dispose. The state is saved before the reply goes out.
		private void Loop()
		{
			while(true)
			{
				HttpListenerContext context;
				try
				{
					context = mListener.GetContext();
				}
				catch(Exception)
				{
					return;		// closed
				}
				Reply reply;
				lock(mState)
				{
					try
					{
						reply = Answer(context.Request);
						SaveState();
					}
					catch(Exception e)
					{
						reply = new Reply(500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(e.ToString()));
					}
				}
				try
				{
					context.Response.StatusCode = reply.status;
					context.Response.ContentType = reply.type;
					context.Response.ContentLength64 = reply.body.Length;
					context.Response.OutputStream.Write(reply.body, 0, reply.body.Length);
					context.Response.Close();
				}
				catch(Exception)
				{
				}
			}
		}

		//----------------------------------------------------------------
		// 振り分け
		private Reply Answer(HttpListenerRequest request)
		{
			string host = (request.Headers["X-Forwarded-Host"] ?? string.Empty).Split(':')[0].ToLowerInvariant();
			string path = request.Url.AbsolutePath;
			string body = string.Empty;
			if(request.HasEntityBody)
			{
				using(StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
			}
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			switch(host)
			{
				case "time-server.example":
					return Reply.Text(Stamp(DateTime.Now));
				case "coin-items.example":
					return Wallpaper(request, path);
				case "bonus-server.example":
					return mBonusSite.Answer(request, path, form);
				case "game-server.example":
				case "coinapp.example":
					if(path == "/api/index.php" && request.QueryString["mode"] == "CheckCsv")
					{
						return Reply.Text(File.ReadAllText(Path.Combine(DataDir, host, "version.txt")).Trim());
					}
					if(path.StartsWith("/item/csv/"))
					{
						return ParameterFile(request, host, path.Substring("/item/csv/".Length), form);
					}
					if(host == "game-server.example")
					{
						return mGameSite.Answer(request, path, form);
					}
					break;
			}
			return Reply.Status(404);
		}

		//----------------------------------------------------------------
		// パラメータファイル: Data/<host>/csv/<name>, basic auth by header or by the form user/password
		private Reply ParameterFile(HttpListenerRequest request, string host, string name, NameValueCollection form)
		{
			if(request.Headers["Authorization"] != Basic(CSV_USER + ":" + CSV_PASSWORD)
				&& (form["user"] != CSV_USER || form["password"] != CSV_PASSWORD))
			{
				return Reply.Status(401);
			}
			string file = Path.Combine(DataDir, host, "csv", name);
			if(name.Length == 0 || name != Path.GetFileName(name) || !File.Exists(file))
			{
				return Reply.Status(404);
			}
			return Reply.Text(File.ReadAllText(file).TrimEnd());
		}

		//----------------------------------------------------------------
		// 壁紙: a blank placeholder image for every name under /item/list/
		private Reply Wallpaper(HttpListenerRequest request, string path)
		{
			if(request.Headers["Authorization"] != Basic(ITEMS_USER_PASSWORD))
			{
				return Reply.Status(401);
			}
			if(!path.StartsWith("/item/list/") || path.Length == "/item/list/".Length)
			{
				return Reply.Status(404);
			}
			return new Reply(200, "image/png", BLANK_PNG);
		}

		// A 1 x 1 white PNG: signature, IHDR (1 x 1, 8 bit RGB), IDAT (one white pixel, zlib), IEND.
		private static readonly byte[] BLANK_PNG = {
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A,
			0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x02, 0x00, 0x00, 0x00, 0x90, 0x77, 0x53, 0xDE,
			0x00, 0x00, 0x00, 0x0C, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0xF8, 0xFF, 0xFF, 0x3F, 0x00, 0x05, 0xFE, 0x02, 0xFE, 0x0D, 0xEF, 0x46, 0xB8,
			0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82};

		//----------------------------------------------------------------
		// ユーザー (shared by game-server.example and bonus-server.example)
		internal Reply CreateUser(DateTime now)
		{
			string id;
			do
			{
				id = "usr" + (100000000 + ++mState.lastUser);
			}
			while(mState.users.ContainsKey(id));
			User user = new User(id, Guid.NewGuid().ToString("N"), now);
			user.presents.Add(new Present(NewPresentCode(), BonusSite.INSTALL_ITEM, BonusSite.INSTALL_CNT, null));	// the first-start present
			mState.users[id] = user;
			return Reply.Text("status=OK\napp_uid=" + user.id + "\naccess_token=" + user.token);
		}

		// An id this server has not seen (made by a run that kept no state, as the tests' runs) gets a fresh record.
		internal User FindUser(string id, DateTime now)
		{
			if(string.IsNullOrEmpty(id))
			{
				return null;
			}
			User user;
			if(!mState.users.TryGetValue(id, out user))
			{
				user = new User(id, null, now);
				mState.users[id] = user;
			}
			return user;
		}

		internal User FindUserByToken(string token)
		{
			foreach(User user in mState.users.Values)
			{
				if(user.token != null && user.token == token)
				{
					return user;
				}
			}
			return null;
		}

		// A friend code is the user's id without its 3-character prefix; Privilege sends it after its app code.
		internal User FindUserByFriendCode(string code, string appCode)
		{
			code = code ?? string.Empty;
			if(!string.IsNullOrEmpty(appCode) && code.StartsWith(appCode))
			{
				code = code.Substring(appCode.Length);
			}
			foreach(User user in mState.users.Values)
			{
				if(code.Length > 0 && user.id.Length > 3 && user.id.Substring(3) == code)
				{
					return user;
				}
			}
			return null;
		}

		internal string NewPresentCode()
		{
			return "P" + (++mState.lastPresent);
		}

		//----------------------------------------------------------------
		// 共通
		internal static string Stamp(DateTime time)
		{
			return time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		}

		private static string Basic(string userPassword)
		{
			return "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(userPassword));
		}
	}
}
