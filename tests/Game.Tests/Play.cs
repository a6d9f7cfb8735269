using System.Reflection;
using System.Reflection.Emit;
using GameServer;
using UnityEngine;

// Plays the game for a test as the player does: the server stand-in on this machine, a save file of the
// test's own, and the game's static fields as at a fresh start. Set saved values between `new Play()` and
// Start(scene).
public sealed class Play : IDisposable
{
	static readonly StandInServer Server = StandInServer.Start();

	public readonly List<string> Printed = new List<string>();
	public readonly Player.Runner Runner;
	readonly string mPrefs = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid() + ".txt");

	public Play()
	{
		EngineHost.PrefsFile = mPrefs;
		EngineHost.Reset();
		foreach (Type t in typeof(Global).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
			{
				// statics as at a fresh start: zero, then the type initializer's code (TypeInitializer.Invoke does
				// nothing once it has run)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = cctor.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				cctor.Invoke(null, null);
			}
		Runner = new Player.Runner(Printed.Add);
	}

	// online false: no server, as with no network
	public Play Start(string scene, bool online = true)
	{
		PlayerPrefs.Save();
		Runner.Start(scene, online ? Server.Url : null, mPrefs);
		return this;
	}

	// the player's commands; gives what the last one printed
	public string Do(params string[] lines)
	{
		foreach (string line in lines) Runner.Do(line);
		return Printed.Count > 0 ? Printed[Printed.Count - 1] : "";
	}

	public string Screen() { return Do("screen"); }

	public string Scene { get { return EngineHost.CurrentScene; } }

	// runs frames until the scene is the one named, at most `frames`
	public bool WaitFor(string scene, int frames = 600)
	{
		for (int i = 0; i < frames && Scene != scene; i++) EngineHost.Frame();
		return Scene == scene;
	}

	public void Dispose() { File.Delete(mPrefs); }
}
