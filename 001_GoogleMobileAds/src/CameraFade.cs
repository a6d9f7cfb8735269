/*
 * Fades the screen in from a full black cover over Global.fadeDuration seconds and plays one
 * looping BGM clip, changing clips through a queue. Each queued change lowers the volume to zero
 * over BGM_FADE_TIME, swaps the clip, then raises the volume back, and only then does the next
 * queued change start. Global.fadeingForCameraFade stays true from Start until the cover is gone.
 */
using UnityEngine;
using System.Collections;

// カメラフェード（"Main Camera" にアタッチ）：画面のフェードインとBGMの切り替え
public class CameraFade : MonoBehaviour {

	//--フィールド--
	public float		bgmVolumeMax = 1.0f;				// BGMの最大音量
	const float			BGM_FADE_TIME = 1.0f;				// BGMのフェードアウト・インの秒数
	AudioSource			bgmSource;							// BGMプレーヤー
	BGM_PLAY			bgmTypeNow = BGM_PLAY.NORMAL;		// 再生中のBGM
	ArrayList			arrayQueueForBGM = new ArrayList();	// BgmUnit の待ち行列
	Texture				texFade;							// 画面フェード用
	float				valFadeAlpha = 1.0f;				// 画面フェードのアルファ
	//--

	void Start () {
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		bgmSource.clip = GetClipForBGM(bgmTypeNow);
		texFade = Resources.Load("Texture/Common/Fade/fadeWhite") as Texture;
		Global.fadeingForCameraFade = true;
	}

	//--------------------------------------------------------
	// BGMの切り替えを予約する（最後に予約・再生中のものと同じなら何もしない）
	//--------------------------------------------------------
	public void AddQueueForBGM(BGM_PLAY type) {
		// Compares with the last queued type, or with the playing type when the queue is empty, so
		// asking twice for the same BGM queues it only once.
		BgmUnit last = (arrayQueueForBGM.Count > 0)? (BgmUnit)arrayQueueForBGM[arrayQueueForBGM.Count - 1]: null;
		if (((last != null)? last.type: bgmTypeNow) == type) return;

		BgmUnit unit = new BgmUnit();
		unit.type = type;
		arrayQueueForBGM.Add(unit);
	}

	void Update () {
		// 画面フェードイン
		if (valFadeAlpha > 0f) {
			// Alpha falls linearly from 1; with fadeDuration 0.5 at 60 fps, each frame removes
			// about 0.033.
			valFadeAlpha -= Time.deltaTime / Global.fadeDuration;
			if (valFadeAlpha <= 0f) Global.fadeingForCameraFade = false;
		}

		// BGM切り替え　0:フェードアウト 1:フェードイン
		float rate = 1.0f;
		if (arrayQueueForBGM.Count > 0) {
			BgmUnit unit = (BgmUnit)arrayQueueForBGM[0];
			unit.timeTick += Time.deltaTime;
			rate = Mathf.Clamp01(unit.timeTick / BGM_FADE_TIME);
			if (unit.procIndex == 0) {
				// Phase 0 runs the rate from 1 down to 0. At 0 the clip is swapped and phase 1
				// restarts the timer to raise the volume again.
				rate = 1.0f - rate;
				if (rate <= 0f) {
					bgmTypeNow = unit.type;
					bgmSource.Stop();
					bgmSource.clip = GetClipForBGM(bgmTypeNow);
					unit.procIndex = 1;
					unit.timeTick = 0f;
				}
			} else if (rate >= 1f) {
				// The unit is dropped once fully faded in, so the next unit starts its fade-out on
				// a following frame.
				arrayQueueForBGM.RemoveAt(0);
			}
		}

		// BGM設定がOFFなら止める
		if (!Global.enabledSoundForSetup) {
			if (bgmSource.isPlaying) bgmSource.Stop();
			return;
		}
		// rate stays 1 when nothing is queued. Play restarts the source that was stopped by a clip
		// swap.
		bgmSource.volume = bgmVolumeMax * rate;
		if (!bgmSource.isPlaying) bgmSource.Play();
	}

	void OnGUI () {
		if (valFadeAlpha <= 0f) return;
		// A black tint times the white texture gives a black cover at the fade alpha; white is
		// restored after so later GUI is not tinted.
		GUI.color = new Color(0f, 0f, 0f, valFadeAlpha);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), texFade);
		GUI.color = new Color(1f, 1f, 1f, 1f);
	}

	//--------------------------------------------------------
	// BGMのクリップ
	//--------------------------------------------------------
	AudioClip GetClipForBGM(BGM_PLAY type) {
		return Resources.Load("BGM/" + type) as AudioClip;
	}
}
