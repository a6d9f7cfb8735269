/*
 * Pulses this object's alpha between 0.5 and 1.0 with a sine of a phase counter, and launches an
 * expanding billboard once per cycle. The phase only advances after show is set true. Once show is
 * false, it runs on until it reaches 4π/3 and then stops, which is also where it starts.
 */
using UnityEngine;
using System.Collections;

public class Warning : MonoBehaviour {
	private	bool	flgShow;
	private	float	valRotCnt = Mathf.PI *2.0f /3.0f *2.0f;
	private	float	valRotCntAdd;
	private	float	valWorkAlpha;
	private	bool	flgScaleOut = true;
	
	ArrayList arrayBoard = new ArrayList();

	void Start () {
		InitForBoard(2);
	}
	
	void Update () {
		UpdateForMainAnime();
		UpdateForBoard();
	}
	
	// メイン動作のアニメーション
	private	void	UpdateForMainAnime(){
		valRotCnt += valRotCntAdd;
		if( valRotCnt >= Mathf.PI*2.0f ){
			valRotCnt -= Mathf.PI*2.0f;
			flgScaleOut = true;
		}
		if( !show ){
			if( valRotCnt >= Mathf.PI *2.0f /3.0f *2.0f ){
				valRotCntAdd = 0.0f;
			}
		}
		
		// サイズ拡大的なもの
		if( flgScaleOut ){
			if( valRotCnt > Mathf.PI /2.0f ){
				flgScaleOut = false;
				StartScaleOut();
			}
		}
		
		// アルファ値の計算
		valWorkAlpha = Mathf.Sin(valRotCnt) *0.25f +0.75f;
		renderer.material.color = new Color(1.0f, 1.0f, 1.0f, valWorkAlpha);
	}
	
	// ボード板の初期化
	private	void	InitForBoard(int max){
		for(int i=0; i<max; i++ ){
			BillBoard bbWork = new BillBoard("Texture/MainGame/01main_coinmon_warning");
			bbWork.pos = transform.position;
			bbWork.animeFineness = 10.0f;
			bbWork.animeFinenessForScale = bbWork.animeFineness;
			bbWork.animeFinenessForAlpha = bbWork.animeFineness;
			arrayBoard.Add(bbWork);
		}
	}

	// サイズ拡大的な動作のスタート
	private	void	StartScaleOut(){
		foreach(BillBoard bbWork in arrayBoard){
			if( bbWork.procIndex == 0 ){
				bbWork.procIndex = 1;
				break;
			}
		}
	}

	// ボード板のアニメーション
	private	void	UpdateForBoard(){
		foreach(BillBoard bbWork in arrayBoard){
			bbWork.Disp();
			// State 0 holds a board invisible at its small size. State 1 applies the large scale
			// and alpha settings once and moves to 2. State 2 waits until IsAnimeForScale reports
			// false and then returns the board to 0.
			switch(bbWork.procIndex){
			case 0:
				bbWork.alphaColor = 0.0f;
				bbWork.scaleWidth = 3.8f;
				bbWork.scaleHeight = 3.6f;
				bbWork.offsetPosZ = 0.0f;
				bbWork.ResetAnimeForPos();
				bbWork.ResetAnimeForAlpha();
				bbWork.ResetAnimeForScale();
				break;
			case 1:
				bbWork.alphaColor = 1.0f;
				bbWork.scaleWidth = 6.0f;
				bbWork.scaleHeight = 6.0f;
				bbWork.offsetPosZ = -0.5f;
				bbWork.ResetAnimeForAlpha();
				bbWork.alphaColor = 0.0f;
				bbWork.procIndex++;
				break;
			case 2:
				if( !bbWork.IsAnimeForScale() ){
					bbWork.procIndex = 0;
				}
				break;
			}
		}
	}
	
	// 表示非表示をアクセスできるように
	public	bool	show {
		get {
			return flgShow;
		}
		set {
			flgShow = value;
			if( flgShow ){
				// A step of 2π/30 per frame makes one pulse cycle last 30 frames.
				valRotCntAdd = Mathf.PI *2.0f/30.0f;
			}
		}
	}

}
