/*
 * Animates a 2D element's position, alpha, scale and rotation toward target values and queues a
 * copy of it for drawing. Each Disp call moves every working value one step toward its target. It
 * then hands a shallow clone to SpriteRender, which later calls Draw on that clone, so what is
 * drawn is the state at Disp time. Working values are seeded from the targets on first use, and a
 * ResetAnime call re-seeds them so the change jumps instead of animating.
 */
using UnityEngine;

/// <summary>
/// 2D表示の部品：位置・透明度・拡大・回転を目標値へアニメさせ、Dispで今フレームの描画に積む
/// </summary>
public class Sprite : CommonBase
{
	public Rect rect;							// 表示矩形（目標位置）
	public ScaleMode scaleMode;
	public float rotAngle;						// 回転角度（目標値）
	public float animeFinenessForRot;			// 回転アニメの細かさ
	public Rect rectWork;						// 実際の表示矩形
	public float workPosX;						// 実際の表示位置
	public float workPosY;
	public int id;
	public bool scaleFromDepth;
	public bool disablePushByAlpha = true;		// 透明なら押せない
	public CallBackFunc outPushedCallBackFunc;	// 枠外を押した時

	protected Texture texBody;
	protected float valWorkAlpha;
	protected float valWorkScaleW;
	protected float valWorkScaleH;
	protected float valWorkRot;

	private float valScaleFromW;				// 拡大アニメの開始値
	private bool flgWorkPos;					// 作業値を目標値で初期化済み
	private bool flgWorkAlpha;
	private bool flgWorkScale;
	private bool flgWorkRot;
	private bool flgAnimeForPos;
	private bool flgAnimeForAlpha;
	private bool flgAnimeForScale;
	private bool flgAnimeForRot;

	public Sprite()
	{
	}

	// resPath：Resourcesのパス（nullなら文字のみ）
	public Sprite(string resPath)
	{
		if (resPath != null) {
			LoadRes(resPath);
		}
	}

	public void LoadRes(string path)
	{
		texBody = Resources.Load(path) as Texture;
	}

	public void SetRes(Texture tex)
	{
		texBody = tex;
	}

	//---------------------------------------------
	// 表示（アニメを進めて今フレームの描画に積む）
	//---------------------------------------------
	public void Disp()
	{
		UpdateForAnime();
		// The clone keeps this frame's rectWork and working values, but reference fields such as
		// the texture and text style stay shared with the original.
		SpriteRender.Add((Sprite)MemberwiseClone());
	}

	//---------------------------------------------
	// 押下状態の更新（透明なら押せない）
	//---------------------------------------------
	public override void UpdatePush(Rect r, int index = 0)
	{
		// A fully transparent sprite counts as not pressed and skips the base push update and the
		// outside-press callback.
		if (disablePushByAlpha && alphaColor <= 0.0f) {
			nowPush = false;
			return;
		}
		base.UpdatePush(r, index);
		if (flgOutPush && outPushedCallBackFunc != null) {
			outPushedCallBackFunc(index);
		}
	}

	//---------------------------------------------
	// アニメ
	//---------------------------------------------
	protected void UpdateForAnime()
	{
		// Seeding on the first call means a new sprite appears at its targets instead of sliding
		// in from zero.
		if (!flgWorkPos) ResetAnimeForPos();
		if (!flgWorkAlpha) ResetAnimeForAlpha();
		if (!flgWorkScale) ResetAnimeForScale();
		if (!flgWorkRot) ResetAnimeForRot();

		workPosX = CalcAnime(workPosX, rect.x + offsetPosX, animeFineness, animeEarlyFinishForPos);
		workPosY = CalcAnime(workPosY, rect.y + offsetPosY, animeFineness, animeEarlyFinishForPos);
		valWorkAlpha = CalcAnime(valWorkAlpha, alphaColor, animeFinenessForAlpha, animeEarlyFinishForAlpha);
		valWorkScaleW = CalcAnime(valWorkScaleW, scaleWidth, animeFinenessForScale, animeEarlyFinishForScale);
		valWorkScaleH = CalcAnime(valWorkScaleH, scaleHeight, animeFinenessForScale, animeEarlyFinishForScale);
		valWorkRot = CalcAnime(valWorkRot, rotAngle, animeFinenessForRot, 0.0f);

		// These flags stay true only while a value is short of its target, so callers can wait on
		// the IsAnime methods for an animation to end.
		flgAnimeForPos = workPosX != rect.x + offsetPosX || workPosY != rect.y + offsetPosY;
		flgAnimeForAlpha = valWorkAlpha != alphaColor;
		flgAnimeForScale = valWorkScaleW != scaleWidth || valWorkScaleH != scaleHeight;
		flgAnimeForRot = valWorkRot != rotAngle;

		// 拡大は矩形の中心から
		float w = rect.width * valWorkScaleW;
		float h = rect.height * valWorkScaleH;
		rectWork = new Rect(workPosX + (rect.width - w) / 2.0f, workPosY + (rect.height - h) / 2.0f, w, h);
	}

	// 目標値へ残りの 1/fineness ずつ近づける（earlyFinish*0.01 未満で到達、最低0.01）
	protected float CalcAnime(float work, float dest, float fineness, float earlyFinish)
	{
		// Zero fineness, or a quotient below 1, means a single step, so the value jumps straight
		// to dest.
		float steps = (fineness == 0.0f) ? 1.0f : fineness / Global.frameRateForAddCnt;
		if (steps < 1.0f) {
			steps = 1.0f;
		}
		work += (dest - work) / steps;
		// Example with steps 4: 0 heading to 100 becomes 25, then 43.75. Once the gap drops under
		// 0.01 times earlyFinish (never under 0.01), it snaps to dest.
		if (Mathf.Abs(dest - work) < 0.01f * (earlyFinish > 1.0f ? earlyFinish : 1.0f)) {
			work = dest;
		}
		return work;
	}

	public bool IsAnimeForPos() { return flgAnimeForPos; }
	public bool IsAnimeForAlpha() { return flgAnimeForAlpha; }
	public bool IsAnimeForScale() { return flgAnimeForScale; }
	public bool IsAnimeForRot() { return flgAnimeForRot; }

	// 作業値を目標値に合わせる
	public void ResetAnimeForPos()
	{
		workPosX = rect.x + offsetPosX;
		workPosY = rect.y + offsetPosY;
		flgWorkPos = true;
	}

	public void ResetAnimeForAlpha()
	{
		valWorkAlpha = alphaColor;
		flgWorkAlpha = true;
	}

	public void ResetAnimeForScale()
	{
		valWorkScaleW = scaleWidth;
		valWorkScaleH = scaleHeight;
		// The scale start point is recorded only here, so GetScaleAnimFramePercent measures
		// progress from the last reset.
		valScaleFromW = scaleWidth;
		flgWorkScale = true;
	}

	public void ResetAnimeForRot()
	{
		valWorkRot = rotAngle;
		flgWorkRot = true;
	}

	// 拡大アニメの進み具合（0～1）
	public float GetScaleAnimFramePercent()
	{
		// This avoids dividing by zero when the target equals the start. Example: start 1, target
		// 2, current 1.5 gives 0.5.
		if (scaleWidth == valScaleFromW) {
			return 1.0f;
		}
		return (valWorkScaleW - valScaleFromW) / (scaleWidth - valScaleFromW);
	}

	//---------------------------------------------
	// 描画（SpriteRenderから）
	//---------------------------------------------
	public void Draw()
	{
		if (valWorkAlpha <= 0.0f) {
			return;
		}
		Vector2 pivot = new Vector2(rectWork.x + rectWork.width / 2.0f, rectWork.y + rectWork.height / 2.0f);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, valWorkAlpha);
		// The rotation and colour set here are undone at the end, so later GUI drawing is
		// unaffected.
		GUIUtility.RotateAroundPivot(valWorkRot, pivot);

		if (texBody != null) {
			// Full 0..1 coordinates draw with scaleMode, while any sub-rect is drawn through
			// DrawTextureWithTexCoords.
			if (rectCoords.x == 0 && rectCoords.y == 0 && rectCoords.width == 1 && rectCoords.height == 1) {
				GUI.DrawTexture(rectWork, texBody, scaleMode, true);
			} else {
				GUI.DrawTextureWithTexCoords(rectWork, texBody, rectCoords);
			}
		}

		if (!string.IsNullOrEmpty(text)) {
			Rect rectText = new Rect(rectWork.x + textOffsetPosition.x, rectWork.y + textOffsetPosition.y, rectWork.width, rectWork.height);
			if (textStyle == null) {
				GUI.Label(rectText, text);
			} else {
				// 拡大する時だけ文字の大きさを変えた複製で描く
				GUIStyle style = textStyle;
				if (scaleHeightForText != 1.0f) {
					// A copy is made so the shared textStyle keeps its own font size.
					style = new GUIStyle(textStyle);
					style.fontSize = (int)(textStyle.fontSize * scaleHeightForText);
				}
				GUI.Label(rectText, text, style);
			}
		}

		GUIUtility.RotateAroundPivot(-valWorkRot, pivot);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}
}
