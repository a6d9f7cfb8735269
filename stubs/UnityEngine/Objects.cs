// Stand-in for the game engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// GameObjects live in a registry (EngineHost); components are found by type, generic or class name;
// messages call methods by name, private ones too; Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	public class Object
	{
		string mName;
		internal bool mDestroyed;		// 破棄済み (== null になる)
		internal bool mDestroyPending;	// フレームの終わりに破棄

		public virtual string name { get { return mName; } set { mName = value; } }

		public static void Destroy(Object obj) { if (obj != null) Engine.Destroy(obj); }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.mDestroyed, bn = ReferenceEquals(b, null) || b.mDestroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the short type name, as in "Player (GameObject)"; Unity gives the
		/// namespace-qualified name, as in "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object CloneObject() { return (Object)MemberwiseClone(); }
		internal virtual void OnCloned() { }	// 複製したエンジン部品が中身を分ける
	}

	//----------------------------------------------------------------------------
	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		Transform mTransform;

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			mTransform = new Transform();
			Attach(mTransform);
			Engine.Register(this);
		}

		/// <summary>
		/// A plain field that takes any string; in Unity, tag is a property, and setting a tag that
		/// is not defined in the project throws an exception.
		/// </summary>
		public string tag;

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeSelf { get { return mActive; } }
		/// <summary>
		/// Internal in this stub, while Unity exposes activeInHierarchy publicly, so game code
		/// cannot read it here.
		/// </summary>
		internal bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (mActive == value) return;
			mActive = value;
			if (value) Engine.OnActivated(this);
			else Engine.OnDeactivated(this);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (c != null && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
				for (Type t = c == null ? null : c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type || t.FullName == type) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.OnAdded(c);
			return c;
		}
		internal void Attach(Component c) { c.mGameObject = this; mComponents.Add(c); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in mComponents.ToArray())
					if (c is MonoBehaviour && c != null) found |= Engine.CallMethod(c, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	//----------------------------------------------------------------------------
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Animation animation { get { return mGameObject.animation; } }
		public Camera camera { get { return mGameObject.camera; } }
		public string tag { get { return mGameObject.tag; } }
		public override string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { if (mGameObject == null) base.name = value; else mGameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
	}

	//----------------------------------------------------------------------------
	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (this is MonoBehaviour && gameObject != null && gameObject.activeInHierarchy) Engine.CallMethod(this, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	//----------------------------------------------------------------------------
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;
		internal List<Engine.Routine> mRoutines = new List<Engine.Routine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }) as IEnumerator;
			return e == null ? null : Engine.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (Engine.Routine r in mRoutines) if (r.name == methodName) r.done = true; }
	}

	//----------------------------------------------------------------------------
	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal Engine.Routine mRoutine; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}
}
