/*
 * Draws one textured plane in the 3D scene. On each Disp it eases the plane toward a target
 * position and colour, on top of the alpha, scale and rotation easing that UpdateForAnime does in
 * Sprite. The first Disp snaps position and colour straight to their targets, and later calls step
 * toward them. The plane is built from the Plane prefab on first use and stays until Destroy is
 * called.
 */
using UnityEngine;

/// <summary>
/// 3D空間に置く板：Spriteと同じアニメ（透明度・拡大・回転）に位置と色のアニメを加えて板へ反映する
/// </summary>
public class BillBoard : Sprite
{
	public Vector3 pos;						// 位置（目標値）
	public float offsetPosZ;				// 奥行きのオフセット
	public bool posStraight;				// 等速で移動
	public int procIndex;					// 呼び出し側の処理段階
	public float colorR = 1.0f;				// 色（目標値）
	public float colorG = 1.0f;
	public float colorB = 1.0f;
	public float animeFinenessForColor;
	public float scaleMulOfsW = 1.0f;		// 板の大きさの倍率
	public float scaleMulOfsH = 1.0f;

	private GameObject objBoard;
	private Vector3 vecWorkPos;
	private Vector3 vecPosFrom;				// 移動の開始位置
	private float valWorkColorR;
	private float valWorkColorG;
	private float valWorkColorB;
	private bool flgWorkPos;
	private bool flgWorkColor;
	private bool flgAnimeForPos;
	private bool flgAnimeForColor;

	public BillBoard(string resPath) : base(resPath)
	{
	}

	//---------------------------------------------
	// 表示（アニメを進めて板へ反映）
	//---------------------------------------------
	new public void Disp()
	{
		UpdateForAnime();
		if (!flgWorkPos) ResetAnimeForPos();
		if (!flgWorkColor) ResetAnimeForColor();

		// 位置
		Vector3 dest = pos + new Vector3(0.0f, 0.0f, offsetPosZ);
		// Number of frames the move takes: animeFineness divided by Global.frameRateForAddCnt, at
		// least 1. For example, 10 / 2 gives 5 frames, and a fineness of 0 gives 1, an instant
		// jump.
		float steps = (animeFineness == 0.0f) ? 1.0f : animeFineness / Global.frameRateForAddCnt;
		if (steps < 1.0f) {
			steps = 1.0f;
		}
		Vector3 vecMove = dest - vecWorkPos;
		if (posStraight) {
			// Fixed step: the distance from vecPosFrom is split into steps, so 10 units over 5
			// steps moves 2 a frame, landing on dest once the rest is no longer than one step.
			float step = Vector3.Distance(vecPosFrom, dest) / steps;
			vecWorkPos = (vecMove.magnitude <= step) ? dest : vecWorkPos + vecMove.normalized * step;
		} else {
			// Otherwise each frame covers 1/steps of what is left, slowing near the target, so the
			// 0.01 snap below is what ends the move.
			vecWorkPos = vecWorkPos + vecMove * (1.0f / steps);
		}
		if (Vector3.Distance(vecWorkPos, dest) < 0.01f) {
			vecWorkPos = dest;
		}
		flgAnimeForPos = Vector3.Distance(vecWorkPos, dest) != 0.0f;

		// 色
		valWorkColorR = CalcAnime(valWorkColorR, colorR, animeFinenessForColor, 0.0f);
		valWorkColorG = CalcAnime(valWorkColorG, colorG, animeFinenessForColor, 0.0f);
		valWorkColorB = CalcAnime(valWorkColorB, colorB, animeFinenessForColor, 0.0f);
		flgAnimeForColor = valWorkColorR != colorR || valWorkColorG != colorG || valWorkColorB != colorB;

		// 板（カメラへ向けた平面）
		if (objBoard == null) {
			// The prefab's material is replaced by a transparent one so the alpha in the colour
			// set below takes effect.
			objBoard = (GameObject)Instantiate(Resources.Load("Prefabs/Plane") as GameObject, vecWorkPos, Quaternion.identity);
			objBoard.renderer.material = new Material(Shader.Find("Transparent/Diffuse"));
		}
		objBoard.transform.position = vecWorkPos;
		// Stands the flat plane up by 90 degrees about the left axis so it faces along z, then
		// spins it by the eased rotation about z.
		objBoard.transform.rotation = Quaternion.AngleAxis(valWorkRot, Vector3.forward) * Quaternion.AngleAxis(90.0f, Vector3.left);
		objBoard.transform.localScale = new Vector3(valWorkScaleW * scaleMulOfsW, 1.0f, valWorkScaleH * scaleMulOfsH);
		objBoard.renderer.material.mainTexture = texBody;
		objBoard.renderer.material.color = new Color(valWorkColorR, valWorkColorG, valWorkColorB, valWorkAlpha);
	}

	new public bool IsAnimeForPos() { return flgAnimeForPos; }
	public bool IsAnimeForColor() { return flgAnimeForColor; }

	new public void ResetAnimeForPos()
	{
		vecWorkPos = pos + new Vector3(0.0f, 0.0f, offsetPosZ);
		vecPosFrom = vecWorkPos;
		flgWorkPos = true;
	}

	public void ResetAnimeForColor()
	{
		valWorkColorR = colorR;
		valWorkColorG = colorG;
		valWorkColorB = colorB;
		flgWorkColor = true;
	}

	// 板を破棄
	public void Destroy()
	{
		// Only the plane is removed; a later Disp would build a new one.
		if (objBoard != null) {
			GameObject.Destroy(objBoard);
		}
	}
}
