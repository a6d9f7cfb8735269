// Stand-in for the game engine's Transform: the object hierarchy and positions, with real math.
using System.Collections.Generic;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	public sealed class Transform : Component
	{
		internal Vector3 mLocalPosition;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = new Vector3(1, 1, 1);
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		//----------------------------------------------------------------------------
		// 階層
		public Transform parent
		{
			get { return mParent; }
			set
			{
				// ワールド座標を保つ
				Vector3 pos = position; Quaternion rot = rotation;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				// Only the world position and rotation are put back, and the local scale is left
				// as it was, so under a scaled parent the world scale changes; Unity's parent
				// setter also adjusts localScale to keep the world scale.
				position = pos; rotation = rot;
			}
		}
		public int GetChildCount() { return mChildren.Count; }
		public Transform GetChild(int index) { return mChildren[index]; }
		public void DetachChildren() { foreach (Transform c in mChildren.ToArray()) c.parent = null; }

		// "a/b" のような経路も使える
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform hit = null;
				foreach (Transform c in t.mChildren) if (c != null && c.gameObject.name == part) { hit = c; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		//----------------------------------------------------------------------------
		// 座標
		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		internal Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		//----------------------------------------------------------------------------
		// 回転
		public void Rotate(Vector3 eulerAngles) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
