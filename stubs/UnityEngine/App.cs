// Stand-in for the game engine's application services: Application, Time, Screen, Input, Debug, PlayerPrefs,
// Resources and the asset types they hand out (TextAsset, Texture, Texture2D, Font, AudioClip).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
	public enum KeyCode { Escape = 27 }

	//----------------------------------------------------------------------------
	public static class Application
	{
		/// <summary>
		/// This is always Android in this stub, whereas Unity reports the platform the player is
		/// actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// サーバーの代わりが決まっていなければ通信できない
		public static NetworkReachability internetReachability
		{
			// Reachability depends only on whether EngineHost.ServerUrl is set, not on the
			// device's network as in Unity.
			get { return string.IsNullOrEmpty(EngineHost.ServerUrl) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		// フレームの終わりにホストへ渡す
		public static void LoadLevel(string name) { Engine.sPendingLevel = name; }

		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			Engine.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
			EngineHost.Log("[quit]");
		}

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
			EngineHost.Log("[open] " + url);
		}
	}

	//----------------------------------------------------------------------------
	public static class Time
	{
		internal static float sTime, sDeltaTime;
		internal static int sFrameCount;
		public static float time { get { return sTime; } }
		public static float deltaTime { get { return sDeltaTime; } }
	}

	//----------------------------------------------------------------------------
	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 640 by 960 here; Unity reports the real display size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	//----------------------------------------------------------------------------
	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		// 位置は GUI 座標 (左上が原点) で持つ
		internal static bool sHeld, sDown, sUp, sBack;
		internal static Vector2 sGuiPos, sDownGuiPos;
		internal static Vector3 sAcceleration = new Vector3(0, 0, -1);

		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get { return new Vector3(sGuiPos.x, Screen.height - sGuiPos.y, 0); } }
		/// <summary>
		/// Only button 0 ever reads as held, pressed or released; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		/// <summary>
		/// Only Escape can read as pressed here; every other key gives false, unlike Unity.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && sBack; }
		public static Vector3 acceleration { get { return sAcceleration; } }
		/// <summary>
		/// There is at most one touch, taken from the mouse position, and only while the button is
		/// held or on its release frame.
		/// </summary>
		public static Touch[] touches { get { return sHeld || sUp ? new[] { new Touch { position = mousePosition } } : new Touch[0]; } }
	}

	//----------------------------------------------------------------------------
	public static class Debug
	{
		/// <summary>
		/// Always false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { EngineHost.Log("[error] " + message); }
	}

	//----------------------------------------------------------------------------
	// 値はファイルに持つ: 1 行に「型 TAB キー TAB 値」(キーと値の \ TAB 改行はエスケープ)
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;
		static string sLoadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues != null && sLoadedFrom == EngineHost.PrefsFile) return sValues;
				sValues = new Dictionary<string, object>();
				sLoadedFrom = EngineHost.PrefsFile;
				if (string.IsNullOrEmpty(sLoadedFrom) || !File.Exists(sLoadedFrom)) return sValues;
				foreach (string line in File.ReadAllLines(sLoadedFrom, Encoding.UTF8))
				{
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string key = Unescape(f[1]), v = Unescape(f[2]);
					if (f[0] == "int") sValues[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (f[0] == "float") sValues[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else sValues[key] = v;
				}
				return sValues;
			}
		}

		// ファイルを読み直す (EngineHost.Reset から)
		internal static void Forget() { sValues = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			// With no EngineHost.PrefsFile set, nothing is written, so values last only while the
			// process runs.
			if (string.IsNullOrEmpty(EngineHost.PrefsFile)) return;
			File.WriteAllText(EngineHost.PrefsFile, Dump(), new UTF8Encoding(false));
		}

		// ファイルと同じ形の文字列 (キー順)
		internal static string Dump()
		{
			StringBuilder b = new StringBuilder();
			List<string> keys = new List<string>(Values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
			{
				object v = Values[key];
				string type = v is int ? "int" : v is float ? "float" : "string";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			return b.ToString();
		}
	}

	//----------------------------------------------------------------------------
	// 資産 (中身はない, 名前だけ)
	public class TextAsset : Object
	{
		internal byte[] mBytes;
		public string text { get { return Encoding.UTF8.GetString(mBytes).TrimStart('\uFEFF'); } }
	}
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports one second, not the length of any real audio.
		/// </summary>
		public float length = 1f;
	}

	//----------------------------------------------------------------------------
	public static class Resources
	{
		static readonly string[] sTextExt = { ".txt", ".csv", ".json", ".bytes", ".xml" };
		static readonly string sRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			foreach (string ext in sTextExt)
			{
				string file = Path.Combine(sRoot, path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), mBytes = File.ReadAllBytes(file) };
			}
			string lower = path.ToLowerInvariant();
			if (lower.StartsWith("prefabs/") || lower.StartsWith("effect/")) return Prefab(path);
			if (lower.StartsWith("se/") || lower.StartsWith("bgm/") || lower.StartsWith("voice/") || lower.StartsWith("sound"))
				return new AudioClip { name = path };
			// A path that matches no text file and no listed prefix still gives an empty
			// Texture2D, never null; Unity returns null when no asset exists at the path.
			return new Texture2D { name = path };
		}

		// プレハブ: 表から, なければ空のオブジェクト. シーンには置かず Awake もしない
		static GameObject Prefab(string path)
		{
			bool loading = Engine.sLoading;
			Engine.sLoading = true;
			GameObject prefab = null;
			try { prefab = EngineHost.PrefabBuilder == null ? null : EngineHost.PrefabBuilder(path); }
			finally { Engine.sLoading = loading; }
			if (prefab == null) prefab = new GameObject(Path.GetFileName(path));
			Unlist(prefab);
			return prefab;
		}

		static void Unlist(GameObject go)
		{
			Engine.sObjects.Remove(go);
			foreach (Transform t in go.transform.mChildren) Unlist(t.gameObject);
		}

		/// <summary>
		/// Empty body: nothing is unloaded, and nothing is returned, whereas Unity's method returns
		/// an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
