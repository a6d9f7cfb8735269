// Not part of the game engine's API: the host side of the engine stand-in. The player (stubs/Player) and the
// tests drive the engine through it: settings, scene loading, frames, the player's input and the screen as text.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	public static class EngineHost
	{
		//----------------------------------------------------------------------------
		// 設定
		public static Func<string, bool> SceneBuilder;			// シーン名からオブジェクトを作る; 表になければ false
		public static Func<string, GameObject> PrefabBuilder;	// プレハブ (コンポーネント付き) か null
		public static Action<string> Log = Console.WriteLine;	// Debug.Log などの行
		public static string ServerUrl;							// "*.example" への要求の行き先; 空なら通信できない
		public static string PrefsFile = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
		public static int RandomSeed = 1;						// Reset で Random に渡す種 (プレイヤーは時計から)
		// ゲームの上に開いた Android の画面 (プラグインのウォール広告, Web ビュー)
		public static Func<bool> CloseOnBack;					// 戻るキー: 開いていれば閉じて true (キーはゲームに届かない)
		public static Func<bool> HoldsFrames;					// true の間ゲームにフレームは来ない (全画面のアクティビティ)
		const float FrameTime = 1f / 30f;

		//----------------------------------------------------------------------------
		// 状態
		public static string CurrentScene { get; private set; }
		public static bool QuitRequested;
		public static List<string> OpenedUrls = new List<string>();	// Application.OpenURL の順

		// オブジェクト, 時間, 入力, GUI, 読み込み待ちをすべて忘れる (設定と PlayerPrefs ファイルは残す)
		public static void Reset()
		{
			Engine.Clear();
			Time.sTime = 0; Time.sDeltaTime = 0; Time.sFrameCount = 0;
			Input.sHeld = Input.sDown = Input.sUp = Input.sBack = false;
			Input.sGuiPos = Input.sDownGuiPos = Vector2.zero;
			Input.sAcceleration = new Vector3(0, 0, -1);
			sPress = sRelease = sBack = sShake = false;
			GUI.sRecords = new List<GuiRecord>(); GUI.sLast = new List<GuiRecord>(); GUI.sTyped = null;
			PlayerPrefs.Forget();
			Random.Seed(RandomSeed);
			CurrentScene = null;
			QuitRequested = false;
			OpenedUrls = new List<string>();
		}

		// 今すぐ: シーンのオブジェクトを消して SceneBuilder(name) で作り, Awake を呼ぶ
		public static void LoadScene(string name)
		{
			List<GameObject> old = new List<GameObject>(Engine.sObjects);
			bool ok;
			Engine.sLoading = true;
			try { ok = SceneBuilder != null && SceneBuilder(name); }
			catch (Exception e) { Engine.LogException(e); ok = false; }
			finally { Engine.sLoading = false; }
			List<GameObject> made = Engine.sObjects.FindAll(o => !old.Contains(o));
			if (!ok)
			{
				foreach (GameObject go in made) Engine.DestroyNow(go);
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in old) Engine.DestroyNow(go);
			CurrentScene = name;
			Log("[scene] " + name);
			Engine.AwakeAll(made);
		}

		//----------------------------------------------------------------------------
		// フレーム
		public static void Frame()
		{
			if (QuitRequested) return;
			if (HoldsFrames != null && HoldsFrames()) { sPress = sRelease = sShake = false; return; }	// 入力は上の画面へ
			Time.sFrameCount++;
			Time.sDeltaTime = FrameTime;
			Time.sTime = (float)((double)Time.sFrameCount * FrameTime);
			// 入力をこのフレームに反映
			// 押したままの press は指を動かすだけ
			Input.sDown = sPress && !Input.sHeld; Input.sUp = sRelease; Input.sBack = sBack;
			if (Input.sDown) { Input.sHeld = true; Input.sDownGuiPos = Input.sGuiPos; }
			if (sRelease) Input.sHeld = false;
			Input.sAcceleration = sShake ? new Vector3(2.5f, 2.5f, -1) : new Vector3(0, 0, -1);
			sPress = sRelease = sBack = sShake = false;
			Engine.Frame();
		}

		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }

		//----------------------------------------------------------------------------
		// 入力 (x, y は GUI 座標: 左上が原点, y は下向き). 次のフレームで効く
		static bool sPress, sRelease, sBack, sShake;

		public static void Press(float x, float y) { Input.sGuiPos = new Vector2(x, y); sPress = true; }	// 押したままなら動かす
		public static void Release() { sRelease = true; }
		public static void Back() { if (CloseOnBack == null || !CloseOnBack()) sBack = true; }
		public static void Shake() { sShake = true; }
		public static void TypeText(string text) { GUI.sTyped = text; }

		// アプリがバックグラウンドへ (true) / 戻る (false): 全員に OnApplicationFocus と OnApplicationPause. 今すぐ
		public static void Pause(bool paused)
		{
			if (paused) Engine.Broadcast("OnApplicationFocus", false);
			Engine.Broadcast("OnApplicationPause", paused);
			if (paused) PlayerPrefs.Save();	// バックグラウンドへ行くときエンジンが書き出す
			if (!paused) Engine.Broadcast("OnApplicationFocus", true);
		}

		// 押して 1 フレーム, 離して 1 フレーム
		public static void Tap(float x, float y) { Press(x, y); Frame(); Release(); Frame(); }

		//----------------------------------------------------------------------------
		// 画面
		// 最後のフレームで OnGUI が描いたもの, 1 行に 1 つ
		public static string ScreenText()
		{
			StringBuilder b = new StringBuilder();
			foreach (GuiRecord r in GUI.sLast) b.Append(r).Append('\n');
			return b.ToString();
		}

		// PlayerPrefs の中身 (ファイルと同じ形)
		public static string PrefsText() { return PlayerPrefs.Dump(); }
	}
}
