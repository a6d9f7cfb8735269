// Stands in for the engine's scene and prefab files, which the project does not have: for each scene the
// GameObjects the scripts look up by name, with the components they fetch and the public fields they need;
// for each prefab whose scripts fetch their own components, those components. One file per scene under
// Scenes/: a static method of this class marked [Scene("Name")]; a prefab is a method marked
// [Prefab("Prefabs/Name")] returning its GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
	[AttributeUsage(AttributeTargets.Method)]
	sealed class SceneAttribute : Attribute { public string Name; public SceneAttribute(string name) { Name = name; } }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]	// 引数 (string path) のメソッドは複数のパスに使える
	sealed class PrefabAttribute : Attribute { public string Path; public PrefabAttribute(string path) { Path = path; } }

	//----------------------------------------------------------------------------
	public static partial class SceneTable
	{
		static Dictionary<string, MethodInfo> sScenes, sPrefabs;

		static void Index()
		{
			if (sScenes != null) return;
			sScenes = new Dictionary<string, MethodInfo>();
			sPrefabs = new Dictionary<string, MethodInfo>();
			foreach (MethodInfo m in typeof(SceneTable).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				SceneAttribute s = m.GetCustomAttribute<SceneAttribute>();
				if (s != null) sScenes.Add(s.Name, m);
				foreach (PrefabAttribute p in m.GetCustomAttributes<PrefabAttribute>()) sPrefabs.Add(p.Path, m);
			}
		}

		// シーンのオブジェクトを作る. 表になければ false
		public static bool Build(string name)
		{
			Index();
			MethodInfo m;
			if (!sScenes.TryGetValue(name, out m)) return false;
			m.Invoke(null, null);
			return true;
		}

		// プレハブ. 表になければ null (エンジンが空のオブジェクトにする)
		public static GameObject BuildPrefab(string path)
		{
			Index();
			MethodInfo m;
			return sPrefabs.TryGetValue(path, out m) ? (GameObject)m.Invoke(null, m.GetParameters().Length == 0 ? null : new object[] { path }) : null;
		}

		//----------------------------------------------------------------------------
		// シーン記述の道具

		// 名前とコンポーネント; 画像と音の public フィールドは空の代用品で埋める
		static GameObject Make(string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			foreach (Type t in components) Blank(go.AddComponent(t));
			return go;
		}

		static T Make<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }

		static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = Make(name, components);
			go.transform.parent = parent.transform;
			return go;
		}

		// "Main Camera" (タグ MainCamera, Camera) にシーンのスクリプト
		static GameObject MainCamera(params Type[] components)
		{
			GameObject go = Make("Main Camera", typeof(Camera), typeof(AudioSource));
			go.tag = "MainCamera";
			foreach (Type t in components) Blank(go.AddComponent(t));
			return go;
		}

		// 空の public フィールド (Texture, AudioClip, Font, Material) にフィールド名の代用品
		static void Blank(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(c, new Texture2D { name = f.Name });
				else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
				else if (t == typeof(Font)) f.SetValue(c, new Font { name = f.Name });
				else if (t == typeof(Material)) f.SetValue(c, new Material((Shader)null) { name = f.Name });
			}
		}
	}
}
