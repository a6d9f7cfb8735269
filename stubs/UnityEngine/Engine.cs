// Stand-in for the game engine's player loop: the object registry, messages by name, coroutines,
// Destroy at the end of the frame, Instantiate, and the frame itself
// (Awake, Start, Update, coroutines, LateUpdate, OnGUI). Driven through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	internal static class Engine
	{
		internal static List<GameObject> sObjects = new List<GameObject>();
		static List<Object> sDestroyQueue = new List<Object>();
		static Dictionary<(Type, string, Type), MethodInfo> sMethods = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static bool sLoading;		// シーン構築中は Awake を後回し
		internal static string sPendingLevel;

		//----------------------------------------------------------------------------
		// 登録と検索
		internal static void Register(GameObject go) { sObjects.Add(go); }

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				// "親/子" の経路
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject top = sObjects.Find(o => o != null && o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy);
				Transform t = top == null ? null : top.transform.Find(parts[1]);
				return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
			}
			foreach (GameObject go in sObjects) if (go != null && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal static GameObject GameObjectOf(Object obj)
		{
			return obj is GameObject ? (GameObject)obj : obj is Component ? ((Component)obj).gameObject : null;
		}

		internal static void Clear()
		{
			// 忘れたオブジェクトは破棄済み (== null): static に残った参照も取り直させる
			foreach (GameObject go in sObjects) { go.mDestroyed = true; foreach (Component c in go.mComponents) c.mDestroyed = true; }
			sObjects.Clear(); sDestroyQueue.Clear(); sPendingLevel = null; sLoading = false;
		}

		//----------------------------------------------------------------------------
		// メソッドを名前で呼ぶ (private も)
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			(Type, string, Type) key = (type, name, value == null ? null : value.GetType());
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && (found == null || value == null)) found = m;	// 値なしなら引数なしを選ぶ (SlotManager の Start と Start(float))
					if (n == 1 && (value == null ? found == null : m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) { found = m; if (value != null) break; }
				}
			sMethods[key] = found;
			return found;
		}

		// 見つかれば true (例外はログに出して続ける)
		internal static bool CallMethod(object target, string name, object value, bool withValue)
		{
			MethodInfo m = FindMethod(target.GetType(), name, value);
			if (m == null) return false;
			object ret = Call(target, m, m.GetParameters().Length == 0 ? null : new object[] { withValue ? value : null });
			if (ret is IEnumerator && target is MonoBehaviour) StartRoutine((MonoBehaviour)target, (IEnumerator)ret, null);
			return true;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (Exception e) { LogException(e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		//----------------------------------------------------------------------------
		// 生成と有効化
		internal static void OnAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || sLoading || !c.gameObject.activeInHierarchy) return;
			Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.mAwoken || mb.mDestroyed) return;
			mb.mAwoken = true;
			CallMethod(mb, "Awake", null, false);
			if (mb.enabled) CallMethod(mb, "OnEnable", null, false);
		}

		// 構築し終えたオブジェクトを目覚めさせる (シーン読み込み, Instantiate)
		internal static void AwakeAll(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in new List<GameObject>(objects))
				if (go != null && go.activeInHierarchy)
					foreach (Component c in go.mComponents.ToArray()) if (c is MonoBehaviour) Awake((MonoBehaviour)c);
		}

		internal static void OnActivated(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (!mb.mAwoken) Awake(mb);
				else if (mb.enabled) CallMethod(mb, "OnEnable", null, false);
			}
			foreach (Transform t in go.transform.mChildren.ToArray()) if (t.gameObject.mActive) OnActivated(t.gameObject);
		}

		internal static void OnDeactivated(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.mAwoken) continue;
				if (mb.enabled) CallMethod(mb, "OnDisable", null, false);
				mb.mRoutines.Clear();	// 非アクティブでコルーチンは止まる
			}
			foreach (Transform t in go.transform.mChildren.ToArray()) if (t.gameObject.mActive) OnDeactivated(t.gameObject);
		}

		//----------------------------------------------------------------------------
		// 破棄
		internal static void Destroy(Object obj)
		{
			if (obj.mDestroyPending) return;
			obj.mDestroyPending = true;
			sDestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
				if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
				sObjects.Remove(go);
			}
			else if (comp != null)
			{
				// A Transform is skipped here without any message; Unity also refuses this call,
				// but it logs an error saying the Transform component can't be destroyed.
				if (comp is Transform) return;	// Transform だけは消せない
				DestroyComponent(comp);
				if (comp.gameObject != null) comp.gameObject.mComponents.Remove(comp);
			}
			obj.mDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.mAwoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) CallMethod(mb, "OnDisable", null, false);
				CallMethod(mb, "OnDestroy", null, false);
				mb.mRoutines.Clear();
			}
			c.mDestroyed = true;
		}

		//----------------------------------------------------------------------------
		// 複製 (子とコンポーネントも). スクリプトはエンジンと同じく作り直して, 保存される public フィールド
		// (値, 文字列, Object, それらの配列とリスト) だけを写す. 複製元の中を指す参照は複製先へ付け替える
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = GameObjectOf(original);
			if (src == null) { Object copy = original.CloneObject(); copy.mDestroyPending = false; return copy; }

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(src, null, map, made);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Value is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (!sLoading) AwakeAll(made);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.mActive = src.mActive;
			go.transform.mParent = parent;
			if (parent != null) parent.mChildren.Add(go.transform);
			go.transform.mLocalPosition = src.transform.mLocalPosition;
			go.transform.mLocalRotation = src.transform.mLocalRotation;
			go.transform.mLocalScale = src.transform.mLocalScale;
			map[src] = go; map[src.transform] = go.transform;
			made.Add(go);
			foreach (Component c in src.mComponents)
			{
				if (c is Transform || c == null) continue;
				Component copy;
				if (c is MonoBehaviour && c.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					copy = (Component)Activator.CreateInstance(c.GetType(), true);
					((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				}
				else
				{
					copy = (Component)c.CloneObject();
					copy.OnCloned();
				}
				copy.mDestroyPending = false;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.mChildren) CloneTree(child.gameObject, go.transform, map, made);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = to.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					// Only public instance fields are copied, so a private field marked
					// SerializeField keeps its initializer value on the clone, while Unity's
					// Instantiate copies such fields too.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					object v;
					if (Copy(f.GetValue(from), f.FieldType, map, out v)) f.SetValue(to, v);
				}
		}

		static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (type.IsValueType || type == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object to;
				if (value != null && map.TryGetValue((Object)value, out to) && type.IsInstanceOfType(to)) copy = to;
				return true;
			}
			Type item = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			object dummy;
			// A field of a plain class type, or an array or list of one, returns false here and
			// keeps what the clone's constructor gave it, whereas Unity also copies classes marked
			// Serializable.
			if (item == null || !Copy(null, item, map, out dummy) || item.IsArray || item.IsGenericType) return false;	// 保存されない型
			if (value == null) return true;
			IList src = (IList)value;
			IList list = type.IsArray ? (IList)Array.CreateInstance(item, src.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < src.Count; i++)
			{
				Copy(src[i], item, map, out dummy);
				if (type.IsArray) list[i] = dummy; else list.Add(dummy);
			}
			copy = list;
			return true;
		}

		//----------------------------------------------------------------------------
		// コルーチン
		internal sealed class Routine
		{
			internal string name;
			internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
			internal bool done;
			internal float wakeAt = -1;
			internal Routine waitFor;
			internal MonoBehaviour owner;
			internal List<Routine> waiters = new List<Routine>();	// この終わりを待つもの
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
		{
			Routine r = new Routine { name = name, owner = mb };
			r.stack.Push(e);
			mb.mRoutines.Add(r);
			Step(mb, r);
			return new Coroutine { mRoutine = r };
		}

		// 次の yield まで進める
		static void Step(MonoBehaviour mb, Routine r)
		{
			while (!r.done)
			{
				if (r.stack.Count == 0) { Finish(r); return; }
				IEnumerator e = r.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); r.done = true; return; }
				if (!more) { r.stack.Pop(); continue; }
				object y = e.Current;
				if (y is WaitForSeconds) { r.wakeAt = Time.time + ((WaitForSeconds)y).mSeconds; return; }
				if (y is Coroutine) { r.waitFor = ((Coroutine)y).mRoutine; if (r.waitFor == null || r.waitFor.done) { r.waitFor = null; continue; } r.waitFor.waiters.Add(r); return; }
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				if (y is WWW) continue;		// WWW は作った時点で終わっている
				return;	// null ほか: 次のフレーム
			}
		}

		// 終わったら待っていたものを同じフレームで続ける
		static void Finish(Routine r)
		{
			r.done = true;
			foreach (Routine w in r.waiters)
				if (!w.done && w.waitFor == r && Alive(w.owner, false)) { w.waitFor = null; Step(w.owner, w); }
		}

		static void RunRoutines(MonoBehaviour mb)
		{
			foreach (Routine r in mb.mRoutines.ToArray())
			{
				if (r.done) continue;
				if (r.wakeAt >= 0 && Time.time + 1e-4f < r.wakeAt) continue;
				if (r.waitFor != null && !r.waitFor.done) continue;
				r.wakeAt = -1; r.waitFor = null;
				Step(mb, r);
			}
			mb.mRoutines.RemoveAll(x => x.done);
		}

		//----------------------------------------------------------------------------
		// 1 フレーム
		static List<MonoBehaviour> Live(bool enabledOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in sObjects)
				if (go != null && go.activeInHierarchy)
					foreach (Component c in go.mComponents)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.mAwoken && !mb.mDestroyed && (!enabledOnly || mb.enabled)) list.Add(mb);
					}
			return list;
		}

		static bool Alive(MonoBehaviour mb, bool enabledOnly)
		{
			return !mb.mDestroyed && mb.gameObject != null && mb.gameObject.activeInHierarchy && (!enabledOnly || mb.enabled);
		}

		internal static void Frame()
		{
			// Start (初めての Update の前)
			foreach (MonoBehaviour mb in Live(true))
				if (!mb.mStarted && Alive(mb, true)) { mb.mStarted = true; CallMethod(mb, "Start", null, false); }

			List<MonoBehaviour> live = Live(true);
			foreach (MonoBehaviour mb in live) if (mb.mStarted && Alive(mb, true)) CallMethod(mb, "Update", null, false);
			foreach (GameObject go in sObjects) if (go.activeInHierarchy) foreach (Component c in go.mComponents) if (c is Animation) ((Animation)c).Advance(Time.deltaTime);
			foreach (MonoBehaviour mb in Live(false)) if (Alive(mb, false)) RunRoutines(mb);
			foreach (MonoBehaviour mb in live) if (mb.mStarted && Alive(mb, true)) CallMethod(mb, "LateUpdate", null, false);

			GUI.BeginFrame();
			// OnGUI runs once per frame here and only records what is drawn; Unity calls it
			// several times per frame, once for each GUI event such as layout, repaint and input.
			foreach (MonoBehaviour mb in Live(true)) if (mb.mStarted && Alive(mb, true)) CallMethod(mb, "OnGUI", null, false);
			GUI.EndFrame();

			EndFrame();
		}

		internal static void EndFrame()
		{
			while (sDestroyQueue.Count > 0)
			{
				Object[] queue = sDestroyQueue.ToArray();
				sDestroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (sPendingLevel != null)
			{
				string level = sPendingLevel;
				sPendingLevel = null;
				EngineHost.LoadScene(level);
			}
		}

		// OnApplicationQuit などを全員に
		internal static void Broadcast(string name, object value)
		{
			foreach (MonoBehaviour mb in Live(false)) if (Alive(mb, false)) CallMethod(mb, name, value, value != null);
		}
	}
}
