/*
 * Base for scene scripts. It copies the screen ratio and fonts into Global, frees unused assets,
 * reports the first frame of a scene, and loads another scene after the fade time. NextScreen acts
 * only on its first call for this object; later calls are dropped.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// シーンの基底：画面比率、フォント、初回フラグ、シーン遷移
/// </summary>
public class CommonObject : CommonBase
{
	/// <summary>
	/// Both ratios stay 1 until SetScreenRatioForShare fills them from Global.
	/// </summary>
	public float ratioWidth = 1.0f;			// 画面比率（640x960基準）
	public float ratioHeight = 1.0f;

	public Font fontForMessage;				// 共有するフォント
	public Font fontForSelect;
	public Font fontForGuide;

	public bool mImobileFail;				// 広告SDKの失敗

	private bool flgNextScreen;				// 遷移中

	//-------------------------------------------------------------------------
	// 画面比率を取得
	//-------------------------------------------------------------------------
	public void SetScreenRatioForShare()
	{
		ratioWidth = Global.GetWidthOfScreenRatio();
		ratioHeight = Global.GetHeightOfScreenRatio();
	}

	//-------------------------------------------------------------------------
	// フォントを共有に登録（未設定のものは残す）
	//-------------------------------------------------------------------------
	public void SetFontForShare()
	{
		if (fontForMessage != null) Global.fontForMessage = fontForMessage;
		if (fontForSelect != null) Global.fontForSelect = fontForSelect;
		if (fontForGuide != null) Global.fontForGuide = fontForGuide;
	}

	//-------------------------------------------------------------------------
	// メモリ解放
	//-------------------------------------------------------------------------
	public void GC_Memory()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	//-------------------------------------------------------------------------
	// シーンの初回か（reset:初回フラグを下ろす）. 初回で前のシーンのローディング表示を消す
	//-------------------------------------------------------------------------
	public bool IsInit(bool reset = true)
	{
		bool flg = flgInit;
		// Only a call made while flgInit is still set hides the loading display.
		if (flg) Global.showLoading = false;
		// With reset false the flag stays up, so the next call also reports the first time.
		if (reset) ResetInit();
		return flg;
	}

	//-------------------------------------------------------------------------
	// フェードの時間を待って次のシーンへ（adSplash:広告スプラッシュを経由）
	//-------------------------------------------------------------------------
	public void NextScreen(string scene, GL_FADE_TYPE fade, float duration, bool adSplash = false)
	{
		// flgNextScreen is never cleared here, so it stays set for this object's life.
		if (flgNextScreen) {
			return;
		}
		flgNextScreen = true;

		// With ads hidden the wanted scene loads directly. Otherwise it is stored in Global and
		// the ad splash scene loads first.
		if (adSplash && !Global.hideAds) {
			Global.mNextScreenIMobile = scene;
			scene = Global.GetSceneName(GL_SCENE_TYPE.AD_SPLASH);
		}
		// A NONE fade waits 0 seconds; any other fade waits the given duration, for example half a
		// second for 0.5.
		StartCoroutine(WaitNextScreen(scene, fade == GL_FADE_TYPE.NONE ? 0.0f : duration));
	}

	private IEnumerator WaitNextScreen(string scene, float duration)
	{
		yield return new WaitForSeconds(duration);
		Global.NextScene(scene);
	}
}
