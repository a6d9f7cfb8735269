/*
 * Animates one slot charge pip made of an on child and an off child. The enableShow and blink
 * properties decide which child should show, and Update applies that choice each frame; blinking
 * swaps the two children every 0.5 s. A pip whose index is at or beyond Global.slotChargeMax is
 * forced hidden, and when it leaves that state it pops in from transparent at double scale.
 * UpdateForAnime eases scale and alpha toward their targets every frame and writes the results to
 * both children. SlotChargeManager creates the pips and sets their index and properties.
 */
using UnityEngine;

public class SlotChargeController : MonoBehaviour
{
	//--フィールド--
	private float					valWaitTime;						// スロットのスキップを感知する待ち時間
	/// <summary>
	/// Which child the blink last chose, with true meaning the on child. The blink setter starts it
	/// at false, so the first swap, 0.5 s later, shows the on child.
	/// </summary>
	private bool					flgBlinkDir;						// 点滅方向（表示⇔非表示）
	private bool					flgBlink;							// 点滅フラグ

	/// <summary>
	/// Wanted render state of the two children, set by SetShow and copied to the renderers in
	/// Update; forced hiding overrides them for the frame without changing them.
	/// </summary>
	private bool					flgEnabledForOn;					// 表示してある絵[ON]
	private bool					flgEnabledForOff;					// 表示してある絵[OFF]

	/// <summary>
	/// True while index + 1 exceeds Global.slotChargeMax; for example, with slotChargeMax 3, the
	/// pips with index 3 and above are hidden.
	/// </summary>
	private bool					flgForceHide;						// 強制ねかし

	private GameObject				objChargeOn;						// チャージ絵[ON]
	private GameObject				objChargeOff;						// チャージ絵[OFF]


	public					int		index;									// インデックス

	/// <summary>
	/// Easing divisors for scale and alpha; UpdateForAnime scales them by
	/// Global.frameRateForAddCnt.
	/// </summary>
	public					float	animeFinenessForScale = 5f;			// アニメ用変動係数
	public					float	animeFinenessForAlpha = 5f;			// アニメ用変動係数
	private	const			float	valWaitTimeMax = 0.5f;				// スロットのスキップを感知する待ち時間

	private					float	valWorkScaleW = 1.0f;				// 動的な変化を伴う拡大率
	private					float	valWorkScaleH = 1.0f;				// 動的な変化を伴う拡大率
	/// <summary>
	/// Targets that the working scale eases toward; the pop-in sets them to 2 for a moment and then
	/// back to 1.
	/// </summary>
	public					float	scaleWidth    = 1.0f;				// 目標拡大率
	public					float	scaleHeight   = 1.0f;				// 目標拡大率

	private					Vector2	vecWorkScale  = new Vector2 ( 0f, 0f );

	private					float	valWorkAlpha  = 1.0f;				// 動的な変化を伴う半透明色参照値
	/// <summary>
	/// Target alpha that valWorkAlpha eases toward.
	/// </summary>
	public					float	alphaColor    = 1.0f;				// 保有する透明度

	private					float	valWorkColorR = 1.0f;					// 動的な変化を伴う色値
	private					float	valWorkColorG = 1.0f;					// 動的な変化を伴う色値
	private					float	valWorkColorB = 1.0f;					// 動的な変化を伴う色値

	/// <summary>
	/// Fixed multipliers applied after easing to the x and z of both children's localScale; y stays
	/// 1.
	/// </summary>
	public					float	scaleMulOfsW  = 1.15f;
	public					float	scaleMulOfsH  = 2f;
	//----


	// Use this for initialization
	void Start () {

		objChargeOn		= this.transform.FindChild ( "ChargeOn"  ).gameObject;			// 表示用絵を読み込み
		objChargeOff	= this.transform.FindChild ( "ChargeOff" ).gameObject;			// 表示用絵を読み込み

		// Setting enableShow to false does not hide the pip: it stops blinking and selects the off
		// child.
		enableShow		= false;														// デフォルトは表示しない

	}

	// Update is called once per frame
	void Update () {

		// 通常 - 手動
		if ( flgBlink ){															// 点滅モード

			// Counts down by frame time; once it drops below 0 it is reset to the full 0.5 s, and
			// any overshoot is dropped.
			valWaitTime -= Time.deltaTime;											// 待機タイマー更新

			if ( valWaitTime < 0 ){													// 待機タイマ満了
				valWaitTime = valWaitTimeMax;										// ﾘｾｯﾄ
				flgBlinkDir = flgBlinkDir == false ? true : false;					// 表示方向を反転
				SetShow ( flgBlinkDir );											// 表示/非表示
			}
		}

		// Copies the wanted state every frame, which is why SetShow only changes flags and takes
		// effect here.
		objChargeOn .renderer.enabled = flgEnabledForOn;							// [ON]  表示/非表示の設定反映
		objChargeOff.renderer.enabled = flgEnabledForOff;							// [OFF] 表示/非表示の設定反映


		//----[ チャージ上限を超えるインデックスは不可視とする ]----//
		bool flgNextForceHide = this.index + 1 > Global.slotChargeMax ? true : false;		// 不要と判断した場合の切替
		if ( this.flgForceHide != flgNextForceHide ){
			this.flgForceHide = flgNextForceHide;

			// When a pip becomes visible again, its working values are snapped to alpha 0 and
			// scale 2 and the targets are then put back to 1, so UpdateForAnime eases it from
			// transparent and double size to normal.
			if ( this.flgForceHide == false ){
				this.alphaColor = 0;

				this.scaleWidth  = 2f;
				this.scaleHeight = 2f;

				ResetAnimeForAlpha ();
				ResetAnimeForScale ();

				this.alphaColor = 1f;

				this.scaleWidth  = 1f;
				this.scaleHeight = 1f;
			}

		}
		// Runs after the copy above, so forced hiding wins for this frame.
		if ( flgForceHide == true ){
			objChargeOn .renderer.enabled = false;
			objChargeOff.renderer.enabled = false;
		}


		// The animation keeps running while the pip is forced hidden, so its values go on easing
		// toward their targets.
		UpdateForAnime ();
	}


	/// <summary>
	/// 表示/非表示(どっちの絵[ON/OFF]を見せるか)
	/// </summary>
	/// <param name="enable"></param>
	private void SetShow ( bool enable ){
		if ( enable == true ){
			flgEnabledForOn  = true;			// [ON]
			flgEnabledForOff = false;			// [OFF]
		}else{
			flgEnabledForOn  = false;			// [ON]
			flgEnabledForOff = true;			// [OFF]
		}
	}


	/// <summary>
	/// 表示・非表示（要素全体の表示有無）
	/// </summary>
	/// <value><c>true</c> if enable; otherwise, <c>false</c>.</value>
	public bool enableShow {
		get{
			// Reads only the on renderer, so it is true while the on child is rendered, including
			// the lit half of a blink, and false while the pip is forced hidden.
			return objChargeOn.renderer.enabled;
		}
		set{
			// Any explicit show choice stops blinking first; setting blink to false calls
			// SetShow(false), which the given value then overrides.
			blink = false;									// [ 楽観的決めうち ]

			SetShow ( value );
		}
	}


	/// <summary>
	/// 点滅するかどうか
	/// </summary>
	/// <value><c>true</c> if blink; otherwise, <c>false</c>.</value>
	public bool blink{
		get{
			return this.flgBlink;
		}
		set{
			flgBlink = value;

			if ( flgBlink == true ){								// 点滅モード
				valWaitTime  = valWaitTimeMax;						// 待ち時間をセット
				flgBlinkDir  = false;								// 方位を決めうち
			}

			// Turning blink on or off both select the off child at once; when blink is turned on,
			// the first swap to the on child comes after valWaitTimeMax.
			SetShow ( false );
		}
	}


	private void UpdateForAnime () {

		float	tmpAnimeFineness;
		float	valTagScaleW = this.scaleWidth;
		float	valTagScaleH = this.scaleHeight;

		// The divisor is the fineness divided by frameRateForAddCnt, clamped to at least 1 so that
		// one step never overshoots; a fineness of 0 jumps straight to the target. Example:
		// fineness 5 with frameRateForAddCnt 1 gives a divisor of 5, so a scale going from 2 to 1
		// becomes 1.8, then 1.64.
		tmpAnimeFineness = (animeFinenessForScale == 0f) ? 1f : animeFinenessForScale / Global.frameRateForAddCnt;
		if ( tmpAnimeFineness < 1f ){
			tmpAnimeFineness = 1f;
		}
		valWorkScaleW   += (valTagScaleW - valWorkScaleW) / tmpAnimeFineness;
		valWorkScaleH   += (valTagScaleH - valWorkScaleH) / tmpAnimeFineness;

		// Snaps to the target once within 0.01, so the easing ends instead of creeping closer
		// forever.
		if ( Mathf.Abs ( valWorkScaleW - valTagScaleW ) < 0.01f ){
			valWorkScaleW = valTagScaleW;
		}
		if ( Mathf.Abs ( valWorkScaleH - valTagScaleH ) < 0.01f ){
			valWorkScaleH = valTagScaleH;
		}


		tmpAnimeFineness = (animeFinenessForAlpha == 0f) ? 1f : animeFinenessForAlpha / Global.frameRateForAddCnt;
		if ( tmpAnimeFineness < 1f ){
			tmpAnimeFineness = 1f;
		}
		valWorkAlpha    += (alphaColor - valWorkAlpha) / tmpAnimeFineness;

		if ( Mathf.Abs ( valWorkAlpha - alphaColor ) < 0.01f ){
			valWorkAlpha = alphaColor;
		}


		vecWorkScale.x = valWorkScaleW;
		vecWorkScale.y = valWorkScaleH;

		// Both children get the same color and scale. The color channels stay at 1, so only alpha
		// changes. Example: a working scale of 1 with the default multipliers gives 1.15 on x and
		// 2 on z.
		objChargeOn.renderer.material.color     = new Color ( valWorkColorR, valWorkColorG, valWorkColorB, valWorkAlpha );
		objChargeOn.transform.localScale = new Vector3 ( vecWorkScale.x * scaleMulOfsW, 1f, vecWorkScale.y * scaleMulOfsH );

		objChargeOff.renderer.material.color     = new Color ( valWorkColorR, valWorkColorG, valWorkColorB, valWorkAlpha );
		objChargeOff.transform.localScale = new Vector3 ( vecWorkScale.x * scaleMulOfsW, 1f, vecWorkScale.y * scaleMulOfsH );
	}

	// それぞれの動的に変化させる参照値を目標値で上書き
	public void ResetAnimeForScale () {
		// Update uses these with temporary targets to set the pop-in starting point before it
		// restores the real targets.
		this.valWorkScaleW = this.scaleWidth;
		this.valWorkScaleH = this.scaleHeight;
	}
	public void ResetAnimeForAlpha () {
		this.valWorkAlpha  = this.alphaColor;
	}





}
