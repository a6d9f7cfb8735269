// The start (stands in for the engine's player): runs the game on the engine stand-in, scene by scene,
// from typed commands. The program (Program.cs) and the tests use it.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	//----------------------------------------------------------------------------
	public sealed class Runner
	{
		Action<string> mPrint;
		string mServerUrl;		// network on で戻す行き先

		// print: where the log, scene changes, opened addresses and command output go
		public Runner(Action<string> print) { mPrint = print; }

		// エンジンを初期化して最初のシーンを読む
		public void Start(string scene, string serverUrl, string prefsFile)
		{
			EngineHost.Log = mPrint;
			EngineHost.SceneBuilder = SceneTable.Build;
			EngineHost.PrefabBuilder = SceneTable.BuildPrefab;
			EngineHost.CloseOnBack = AdBannerObserver.CloseOnBack;
			EngineHost.HoldsFrames = AdBannerObserver.IsShownWallAd;
			EngineHost.ServerUrl = mServerUrl = serverUrl;
			EngineHost.PrefsFile = prefsFile;
			EngineHost.Reset();
			EngineHost.LoadScene(scene);
		}

		// 1 行ずつ, quit か入力の終わりまで
		public void Run(TextReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null)
				if (!Do(line)) return;
			Do("quit");
		}

		// コマンド 1 つ. ゲームが終わったら false
		public bool Do(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return !EngineHost.QuitRequested;
			string arg = w.Length > 1 ? w[1] : "";
			switch (w[0])
			{
			// Unlike the engine's player, which runs frames by itself, the game here advances only
			// when a command runs frames: wait N runs N, wait with no number runs one, and press,
			// release, back, type, shake and resume each run one after their input.
			case "wait": EngineHost.Frames(arg == "" ? 1 : int.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "tap": { float[] p = Point(arg); EngineHost.Tap(p[0], p[1]); break; }
			case "press": { float[] p = Point(arg); EngineHost.Press(p[0], p[1]); EngineHost.Frame(); break; }
			case "release": EngineHost.Release(); EngineHost.Frame(); break;
			case "back": EngineHost.Back(); EngineHost.Frame(); break;
			case "type": EngineHost.TypeText(arg); EngineHost.Frame(); break;
			case "shake": EngineHost.Shake(); EngineHost.Frame(); break;
			case "pause": EngineHost.Pause(true); break;
			case "resume": EngineHost.Pause(false); EngineHost.Frame(); break;
			case "screen": mPrint(EngineHost.ScreenText().TrimEnd('\n')); break;
			case "save": mPrint(EngineHost.PrefsText().TrimEnd('\n')); break;
			case "scene": mPrint(EngineHost.CurrentScene ?? "(none)"); break;
			case "network": EngineHost.ServerUrl = arg == "off" ? null : mServerUrl; break;
			case "quit": Application.Quit(); break;
			default: mPrint("unknown command: " + w[0] + " (wait N, tap X Y, press X Y, release, back, type TEXT, shake, pause, resume, network off|on, screen, save, scene, quit)"); break;
			}
			return !EngineHost.QuitRequested;
		}

		static float[] Point(string arg)
		{
			string[] p = arg.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
			return new[] { float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture) };
		}
	}
}
