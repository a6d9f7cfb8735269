/*
 * Keeps a charge count and shows it on a row of SlotChargeController pips. InitCharge spreads max
 * pips evenly over a 6-unit width. The chargeValue property clamps every assignment between 0 and
 * the smaller of Global.slotChargeMax and the pip count. Update notices when the stored value has
 * changed and calls SetCharge, which lights the pips below the count, blinks the last one and
 * turns the rest off.
 */
using UnityEngine;
using System.Collections;

public class SlotChargeManager : MonoBehaviour {

	//--フィールド--
	int							valChargeValue    = -1;
	/// <summary>
	/// Update compares this with valChargeValue, which starts at -1, so the first frame always
	/// calls SetCharge.
	/// </summary>
	int							valChargeValueSet;					// UNITYからの代入を動的に更新するため、出力用の数値と区別を行う
	SoundManager				soundManager;
	//--

	public System.Collections.ArrayList		arrayCharge = new System.Collections.ArrayList ( );
	// Use this for initialization
	void Start () {
		// Needs a GameObject named Sound Manager in the scene; AddCharge plays its slot-in sound
		// through it.
		GameObject	objSoundManager = GameObject.Find ( "Sound Manager" );
		soundManager = (SoundManager)objSoundManager.GetComponent ( "SoundManager" );
	}
	
	// Update is called once per frame
	void Update () {


		if ( valChargeValueSet != valChargeValue ){			// 値に変化

			valChargeValue = valChargeValueSet;

			SetCharge ( valChargeValue );
		}


	}

	// チャージ要素のそれぞれの座標から初期値を
	// 準備する
	public void InitCharge( float max ) {

		// Example with max 3: each slot is 2 units wide, ofs is 97, and the pips go at x 98, 100
		// and 102, all at y -4.9.
		float	width = 6f;
		float	dw = width / 2;
		float	w = width / max;
		float	ofs = 100f - dw;
		float	arrowHeight = 0.5f;


		for(float tmpCnt = 0; tmpCnt < max; tmpCnt++) {


			float x = w * tmpCnt + w / 2;
			this.AddCharge(new Vector3( x + ofs, -5.4f + arrowHeight, 1.05f));


		}

	}

	/* チャージ表示要素を追加する */
	public SlotChargeController AddCharge( Vector3 pos ) {

		GameObject							obj           = null;
		GameObject							objPrefab     = ( GameObject ) Resources.Load( "Prefabs/SlotCharge" );
		SlotChargeController				chargeManager = null;

		obj = ( GameObject )Instantiate( objPrefab, pos, Quaternion.identity );

		obj.transform.parent = this.transform;

		//------
		chargeManager = ( SlotChargeController )obj.GetComponent ( "SlotChargeController" );
		// The index equals the pip's position in arrayCharge; SetCharge and the force-hide check
		// in SlotChargeController compare against it.
		chargeManager.index = this.arrayCharge.Count;
		this.arrayCharge.Add( chargeManager );

		return chargeManager;

	}
	
	/* チャージの表示を更新をする */
	public void SetCharge (int val) {
		foreach(SlotChargeController scc in this.arrayCharge) {

			// Example with val 3: indexes 0 and 1 show the on child, index 2 blinks, and the
			// others show the off child.
			if ( val == 0){
				scc.enableShow = false;													// 全部非表示
			}else{
				if ( scc.index < val - 1 ){												// 表示数以下
					scc.enableShow = true;												// 表示
				}else if ( scc.index == val - 1 ){										// 表示数と一致
					scc.blink = true;													// 点滅させる
				}else{
					scc.enableShow = false;												// 非表示
				}
			}
		}
	}

	/* チャージを上げる */
	public void AddCharge(int addValue = 1) {
		// Goes through the clamping setter, so adding past the upper bound leaves the count at
		// that bound, while the sound still plays.
		this.chargeValue += addValue;
		
		soundManager.PlayOneShotForSE (SE_PTN_TYPE.SLOT_IN);
	}


	public void InitAddCharge() {
		// Restores the saved count, clamped like any other assignment.
		this.chargeValue = SaveManager.slotChargeNum;
	}


	/* チャージを減らす */
	public void DelCharge(int delValue = 1) {
		this.chargeValue -= delValue;
	}
	
	/* プロパティ */
	public int chargeValue
	{
		get {
			return this.valChargeValueSet;					// 出力する
		}
		set {
			valChargeValueSet = value;						// 値を受ける( UNITY )

			// The upper bound is the smaller of slotChargeMax and the pip count, so before
			// InitCharge has added pips any value is clamped to 0.
			int tmpChargeUpper = Global.slotChargeMax < this.arrayCharge.Count ? Global.slotChargeMax : this.arrayCharge.Count;	// 上限値を取得

			if ( valChargeValueSet > tmpChargeUpper ){					// 上限超過
				valChargeValueSet = tmpChargeUpper;						// 上限値に丸め
			}
			// A negative result, for example from DelCharge, is clamped to 0.
			if ( valChargeValueSet < 0 ){						// 下限未満
				valChargeValueSet = 0;								// 下限値(0)に丸め
			}
		}
	}
	//----
}
