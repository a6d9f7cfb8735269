// Stand-in for the iTween tween library, written from NewSideBlockController and WitchController: a small
// working replacement. MoveTo moves the object's world position to the "x"/"y"/"z" given (the others keep
// their value) over "time" seconds, linearly; ShakePosition shakes the object by up to "x"/"y"/"z" around
// where it is for "time" seconds and then puts it back. Each tween is an iTween component on the object whose
// Update runs it; a new tween of the same kind on an object stops the old one. Count() = tweens running.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	private static List<iTween> listTween = new List<iTween>();

	private bool flgShake;
	private Vector3 valFrom;		// MoveTo: 開始位置
	private Vector3 valTo;			// MoveTo: 目標位置 / ShakePosition: 揺れ幅
	private Vector3 valShakeOfs;	// ShakePosition: 今のずれ
	private float valTime;
	private float valCnt;

	//------------------------------------------------------------------
	// 開始
	//------------------------------------------------------------------
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static int Count()
	{
		listTween.RemoveAll(t => t == null);
		return listTween.Count;
	}

	public static void Clear()
	{
		foreach (iTween t in listTween) {
			if (t != null) {
				Destroy(t);
			}
		}
		listTween.Clear();
	}

	private static void Launch(GameObject target, Hashtable args, bool shake)
	{
		foreach (iTween old in listTween.ToArray()) {
			if (old != null && old.gameObject == target && old.flgShake == shake) {
				old.Stop();
			}
		}

		iTween t = target.AddComponent<iTween>();
		Vector3 pos = target.transform.position;
		Vector3 to = shake ? Vector3.zero : pos;
		if (args.ContainsKey("x")) { to.x = (float)args["x"]; }
		if (args.ContainsKey("y")) { to.y = (float)args["y"]; }
		if (args.ContainsKey("z")) { to.z = (float)args["z"]; }
		t.flgShake = shake;
		t.valFrom = pos;
		t.valTo = to;
		t.valTime = args.ContainsKey("time") ? (float)args["time"] : 1.0f;
		listTween.Add(t);
	}

	//------------------------------------------------------------------
	// 更新
	//------------------------------------------------------------------
	void Update()
	{
		if (!listTween.Contains(this)) {
			return;		// 止めたもの (破棄はフレームの終わり)
		}
		valCnt += Time.deltaTime;
		bool end = valCnt >= valTime;
		if (flgShake) {
			Vector3 ofs = end ? Vector3.zero : new Vector3(valTo.x * Random.Range(-1.0f, 1.0f), valTo.y * Random.Range(-1.0f, 1.0f), valTo.z * Random.Range(-1.0f, 1.0f));
			transform.position = transform.position - valShakeOfs + ofs;
			valShakeOfs = ofs;
		}
		else {
			transform.position = end ? valTo : valFrom + (valTo - valFrom) * (valCnt / valTime);
		}
		if (end) {
			Stop();
		}
	}

	private void Stop()
	{
		if (flgShake) {
			transform.position = transform.position - valShakeOfs;
		}
		listTween.Remove(this);
		Destroy(this);
	}
}
