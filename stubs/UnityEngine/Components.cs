// Stand-in for the game engine's rendering, camera, animation, audio, particle and physics components:
// they keep the state the scripts set and read; nothing is drawn, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	// 描画
	public class Renderer : Component
	{
		Material mMaterial;
		public bool enabled = true;
		public Material sharedMaterial = new Material((Shader)null);
		// material は初めて触ったときに複製される
		public Material material
		{
			get { if (mMaterial == null) mMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial); return mMaterial; }
			set { mMaterial = value; }
		}
		internal override void OnCloned() { if (mMaterial != null) mMaterial = new Material(mMaterial); }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; name = source.name; }
		// 色とテクスチャのずれは持たない (読む者がいない)
		public Color color { set { } }
		public void SetColor(string propertyName, Color color) { }
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
	}

	//----------------------------------------------------------------------------
	// カメラ (正射影だけ: 画面の高さが 2 * orthographicSize)
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.sObjects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize;
			float w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.TransformPoint(local);
		}
	}

	//----------------------------------------------------------------------------
	// アニメーション (再生中かどうかと時間だけ: Update で進まない)
	public sealed class AnimationClip : Object
	{
		public float length = 1f;
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
		public float time;
		public AnimationClip clip = new AnimationClip();
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		string mPlaying, mQueued;

		/// <summary>
		/// Any name, known or not, gets a fresh state with a one-second clip; Unity's indexer gives
		/// null for a name with no clip.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState();
				return s;
			}
		}
		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> states = mStates;
			mStates = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in states)
				mStates[p.Key] = new AnimationState { speed = p.Value.speed, time = p.Value.time, clip = p.Value.clip };
		}
		public bool isPlaying { get { return mPlaying != null; } }
		public bool IsPlaying(string name) { return mPlaying == name; }
		/// <summary>
		/// Always returns true and starts any name, whereas Unity returns false when the animation
		/// has no clip of that name.
		/// </summary>
		public bool Play(string animation) { mPlaying = animation; mQueued = null; this[animation].time = 0; return true; }
		public AnimationState PlayQueued(string animation) { if (mPlaying == null) Play(animation); else mQueued = animation; return this[animation]; }
		public void Stop() { mPlaying = mQueued = null; }
		// フレームごと (エンジン): クリップの時間を進め, 長さ (既定 1 秒) に達したら止めて PlayQueued の次へ
		internal void Advance(float deltaTime)
		{
			if (mPlaying == null) return;
			AnimationState s = this[mPlaying];
			s.time += deltaTime * s.speed;
			if (s.time < s.clip.length) return;
			mPlaying = null;
			if (mQueued != null) Play(mQueued);
		}
	}

	//----------------------------------------------------------------------------
	// 音 (鳴らさない: 再生中かどうかだけ)
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool mPlaying;
		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = clip != null; }
		public void Stop() { mPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	//----------------------------------------------------------------------------
	public class ParticleSystem : Component
	{
		bool mPlaying;
		public float startSize = 1f;
		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = true; }
		public void Stop() { mPlaying = false; }
	}

	//----------------------------------------------------------------------------
	// 物理 (状態だけ)
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial;
	}
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class MeshCollider : Collider { public bool convex; }

	public enum PhysicMaterialCombine { Average = 0 }

	public class PhysicMaterial : Object
	{
		public PhysicMaterial(string name) { this.name = name; }
		public float bounciness;
		public float dynamicFriction, staticFriction;
		public float dynamicFriction2, staticFriction2;
		public Vector3 frictionDirection2;
		public PhysicMaterialCombine bounceCombine;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
