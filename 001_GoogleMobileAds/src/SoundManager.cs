/*
 * Plays sound effects keyed by SE_PTN_TYPE. The first time a type is used, it creates one
 * AudioSource for that type on this object and loads the clip from Resources. One-shot and looping
 * playback only run while Global.enabledEeForSetup is on, but the stop methods always act.
 */
using UnityEngine;

// 効果音管理クラス（"Sound Manager" にアタッチ）
public class SoundManager : MonoBehaviour {

	//--フィールド--
	AudioSource[]		arraySource = new AudioSource[(int)SE_PTN_TYPE.SLOT_STOP_2 + 1];	// SE_PTN_TYPE 毎のプレーヤー
	//--

	//--------------------------------------------------------
	// 効果音を１回再生する
	//--------------------------------------------------------
	public void PlayOneShotForSE(SE_PTN_TYPE type) {
		// NONE is filtered only here, and the other methods index the array with whatever type
		// they are given.
		if (type == SE_PTN_TYPE.NONE || !Global.enabledEeForSetup) return;

		AudioSource source = GetSource(type);
		source.PlayOneShot(source.clip);
	}

	//--------------------------------------------------------
	// 効果音をループ再生する（ループ中なら何もしない）
	//--------------------------------------------------------
	public void PlayLoopSE(SE_PTN_TYPE type) {
		if (!Global.enabledEeForSetup) return;

		AudioSource source = GetSource(type);
		// The loop flag doubles as the "already looping" marker, so repeated calls don't restart
		// the clip until StopLoopSE clears it.
		if (source.loop) return;
		source.loop = true;
		source.Play();
	}

	//--------------------------------------------------------
	// ループ再生を停止する
	//--------------------------------------------------------
	public void StopLoopSE(SE_PTN_TYPE type) {
		AudioSource source = GetSource(type);
		source.Stop();
		source.loop = false;
	}

	//--------------------------------------------------------
	// 再生中の効果音を停止する
	//--------------------------------------------------------
	public void PlaySeStop(SE_PTN_TYPE type) {
		// Stops the source but leaves its loop flag as it is, so a later PlayLoopSE still returns
		// early.
		GetSource(type).Stop();
	}

	//--------------------------------------------------------
	// プレーヤー取得（初回にクリップを読み込んで作成）
	//--------------------------------------------------------
	AudioSource GetSource(SE_PTN_TYPE type) {
		if (arraySource[(int)type] == null) {
			arraySource[(int)type] = gameObject.AddComponent<AudioSource>();
			// The path uses the enum member's name, e.g. "SE/SLOT_STOP_2".
			arraySource[(int)type].clip = Resources.Load("SE/" + type) as AudioClip;
		}
		return arraySource[(int)type];
	}
}
