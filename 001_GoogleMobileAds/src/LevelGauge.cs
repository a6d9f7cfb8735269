/*
 * Draws a level gauge whose width eases toward a 0–100 value set through percent, and swaps the
 * meter texture and shows an extra object while Global.itemLevel is true. Start instantiates the
 * gauge prefab and then finds the meter and extra object by name, so they must exist before this
 * runs.
 */
using UnityEngine;

public class LevelGauge : MonoBehaviour
{
	private		GameObject	objResLevelGauge;
	private		GameObject	objLevelGauge;
	private		GameObject	objLevelGaugeMeter;
	private		GameObject	objLevelExp;	// ボーナスの経験値GameObject

	private		float		valPercentNow		= -1f;
	private		float		valPercent	= 0;
	private		float		valWorkPercent	= 0;
	public 		float		animeFineness	= 10;

	private		Texture		defaultTex;
	private		Texture		newTex;

	void Start ()
	{
		objResLevelGauge		= (GameObject)Resources.Load("Prefabs/LevelGauge");
		objLevelGauge			= (GameObject)Instantiate(objResLevelGauge);
		objLevelGauge			.transform.position = new Vector3(100, 6.155858f, -2.756637f);
		objLevelGaugeMeter		= GameObject.Find("LevelGaugeMeter");
		objLevelExp				= GameObject.Find("Exp2");
		objLevelExp				.renderer.enabled = false;
		//------------------------
		defaultTex				= objLevelGaugeMeter.renderer.sharedMaterial.mainTexture;
		newTex					= Resources.Load("Texture/MainGame/01main_ex04") as Texture;
	}

	void Update ()
	{
		// どっかから値が飛んできて描画するイメージ
		if (valPercent != valPercentNow)
		{
			valPercentNow = valPercent;
		}

		float f;
		f = animeFineness / Global.frameRateForAddCnt;
		// Each frame closes 1/f of the remaining gap, with f = animeFineness / frameRateForAddCnt.
		// With f = 10, a change from 0 to 50 shows 5, then 9.5, and so on.
		valWorkPercent += (valPercent - valWorkPercent) / f;

		if (valWorkPercent > 100) valWorkPercent = 100;
		if (valWorkPercent <= 0) valWorkPercent = 0;

		// 0.009615385 × 100 ≈ 0.96, so a full gauge has an X scale of about 0.96.
		objLevelGaugeMeter.transform.localScale = new Vector3(0.009615385f * valWorkPercent, 1, 1.5f);

		if (Global.itemLevel)
		{
			// Reads sharedMaterial but writes material, which gives the renderer its own copy.
			// After the write both report the new texture, so the swap runs once per change.
			if (objLevelGaugeMeter.renderer.sharedMaterial.mainTexture != newTex)
			{
				objLevelExp				.renderer.enabled = true;
				objLevelGaugeMeter.renderer.material.mainTexture = newTex;
			}
		}
		else
		{
			if (objLevelGaugeMeter.renderer.sharedMaterial.mainTexture != defaultTex)
			{
				objLevelExp				.renderer.enabled = false;
				objLevelGaugeMeter.renderer.material.mainTexture = defaultTex;
			}
		}
	}

	public void ResetAnime()
	{
		valWorkPercent	= valPercent;
	}

	public float percent
	{
		set
		{
			valPercent	= value;

			if (valPercent > 100) valPercent = 100;
			if (valPercent <= 0) valPercent = 0;

			// While the fade-in lock is set, the shown value jumps straight to the new one instead
			// of easing.
			if( true == Global.fadeInLock )
			{
				ResetAnime();
			}
		}

		get
		{
			return valPercent;
		}
	}
}
