/*
 * Lays out help cards side by side, one page apart, and pages between them either by a horizontal
 * drag or by setting selectIndex. AddCard places each new card in a grid of clusterWidth by
 * clusterHeight cells and starts a new group valSpace further right once a group fills.
 * selectIndex then shifts the whole list by -index * valSpace, so the chosen card sits where the
 * first one does. Disp runs ProcFrick each frame to follow the finger and decide on a page change,
 * then copies the list's offsets and animation settings to every card and draws it.
 */
using System.Collections;
using UnityEngine;

public class HelpList : CommonBase {
	
	/****************************************/
	/* メンバ変数							*/
	/*--------------------------------------*/
	private ArrayList		arrayCards	= new ArrayList();					// カード

	private int				valCurrentIndex;
	private float			valSpace;

	private int				valClusterWidth		= 1;				// このリストにある横幅の単位	
	private int				valClusterHeight	= 1;				// このリストにある縦幅の単位	

	/// <summary>
	/// The counters give the cell for the next card added; the group count multiplies valSpace to
	/// shift each full group right.
	/// </summary>
	private int				valClusterWidthCnt	= 0;				// このリストにある横幅の単位数に戻ったら、初期化するためのカウンタ	
	private int				valClusterHeightCnt	= 0; 				// このリストにある高さの単位数に戻ったら、初期化するためのカウンタ	
	private int				valClusterGroupCnt	= 0;				// グルーピングを行っているか

	private CallBackFunc	delegateExecuteFunc	= null;				// 実行コールバック初期化

	private float			valClusterSpace;					// クラスター同士の間隔	
	private float			valBoundingBoxW;					// クラスターの全体幅	
	private float			valBoundingBoxH;					// クラスターの全体高さ	
	private Rect			rectFrame				= new Rect(0f, 0f, 0f, 0f);	

	private Vector3			vecTouchPos				= new Vector3( 0, 0, 0 );
	private Vector3			vecTouchPosBack		= new Vector3( 0, 0, 0 );

	/// <summary>
	/// Offset at the moment the drag started; -1 until the first press or lock.
	/// </summary>
	private float			valOffsetPosX			= -1f;
	
	private bool			flgTouchLock;

	private	float			ratioHeight;

	// ページを変更したときのコールバック
	public CallBackFunc		delegatePageChangeFunc;

	//-------------------------------------------------------------------------
	// コンストラクタ
	//-------------------------------------------------------------------------
	public HelpList( Rect rect, float space = 70f ) {
		rectFrame	= rect;
		// Page spacing defaults to 70 when not given.
		valSpace	= space;
		valClusterSpace		= 5f;
		ratioHeight = Global.GetHeightOfScreenRatio();
	}

	//-------------------------------------------------------------------------
	// カードを追加する
	//-------------------------------------------------------------------------
	public void AddCard( string resNameMain, Rect rectMain, string resNameTitle, Rect rectTitle, string message ) {
		
		// Both cell sides divide by the larger grid dimension. With a 1 x 1 grid and a 480-wide
		// frame centred at x 540, w is 480 and the bounding box 480, so card n's left edge is 300
		// + n * valSpace.
		float bw	= valClusterWidth > valClusterHeight ? valClusterWidth : valClusterHeight;
		
		float w	= rectFrame.width / bw;
		float h	= rectFrame.height / bw;
		
		valBoundingBoxW		= valClusterWidth * w + valClusterSpace * ( valClusterWidth - 1 );
		valBoundingBoxH		= valClusterHeight * h + valClusterSpace * ( valClusterHeight - 1 );

		Rect rect		= new Rect( 
							// X座標
							rectFrame.x + -valBoundingBoxW / 2f + valClusterWidthCnt * ( w + valClusterSpace ) + valSpace * valClusterGroupCnt,
							
							// Y座標
							rectFrame.y + -valBoundingBoxH / 2f + valClusterHeightCnt * ( h + valClusterSpace ),
							w,
							h
							);
		// カード
		// サムネイルのサイズを決める
		HelpCard card			= new HelpCard(resNameMain, rectMain, resNameTitle, rectTitle, message) ;
		card.rect			= rect;
		// The index equals the card's position in the list, which is what selectIndex and GetCard
		// use.
		card.index			= arrayCards.Count;
		card.pushedCallBackFunc	= pushedCallBackFunc;
		card.executeCallBackFunc	= executeCallBackFunc;

		arrayCards.Add( card );
		
		// Advances across first, then down, then to a new group once every cell of the current
		// group is used.
		valClusterWidthCnt++;
		// 横
		if ( valClusterWidthCnt >= valClusterWidth ) {
			valClusterWidthCnt = 0;
			valClusterHeightCnt++;

			// 縦
			if ( valClusterHeightCnt >= valClusterHeight ) {
				valClusterHeightCnt = 0;
				valClusterGroupCnt++;
			}		
		}
		
	}

	//-------------------------------------------------------------------------
	// 現在のカードの取得
	//-------------------------------------------------------------------------
	public HelpCard GetCurrentCard() {
		// ArrayList indexing throws if no card exists at the current index, as on an empty list.
		return arrayCards[valCurrentIndex] as HelpCard;
	}

	//-------------------------------------------------------------------------
	// カードを指定取得
	//-------------------------------------------------------------------------
	public HelpCard GetCard( int index ) {
		return arrayCards[index] as HelpCard;
	}

	//-------------------------------------------------------------------------
	// 表示
	//-------------------------------------------------------------------------
	public void Disp() {
		// While a drag is being followed, cards get one fifth of the position fineness (10 becomes
		// 2); other settings pass through unchanged.
		bool flg	= ProcFrick();
		foreach( HelpCard card in arrayCards ) {

			card.offsetPosX						= offsetPosX;
			card.offsetPosY						= offsetPosY;
			card.animeFineness					= flg ? animeFineness / 5f : animeFineness;
			card.animeFinenessForScale			= animeFinenessForScale;
			card.animeFinenessForAlpha			= animeFinenessForAlpha;
			card.animeEarlyFinishForPos			= animeEarlyFinishForPos;
			card.animeEarlyFinishForScale		= animeEarlyFinishForScale;
			card.animeEarlyFinishForAlpha		= animeEarlyFinishForAlpha;
			card.depth							= depth;
			card.Disp();
		}
	}

	//-------------------------------------------------------------------------
	// フリック
	//-------------------------------------------------------------------------
	bool ProcFrick() {

		//  画面がタッチできないとき
		if ( selectLocked ) {

			// タッチ位置
			vecTouchPos		= Input.mousePosition;

			// ロック解除
			flgTouchLock	= false;
			
			// X座標の補正
			valOffsetPosX	= offsetPosX;

			// While locked, the touch origin and drag base are reset every frame, so a drag after
			// unlocking measures from fresh values.
			return false;
		}

		// True only when this frame moved the list with the finger; Disp uses it to change the
		// fineness.
		bool flgPush	= false;

		//  タッチ座標
		float currentY	= Screen.height - vecTouchPos.y;

		//  画面をプッシュしたとき
		if ( Input.GetMouseButtonDown(0) ) {

			// タッチ位置
			vecTouchPos		= Input.mousePosition;

			// ロック解除
			flgTouchLock	= false;
			
			// X座標の補正
			valOffsetPosX	= offsetPosX;
		}

		// ロックがかかっていない場合
		if ( !flgTouchLock ) {

			//  画面がマウスがおされている間
			if ( Input.GetMouseButton(0) ) {

				// フリックエリアの範囲内であれば
				if ( rect.y - 300f * ratioHeight <= currentY && currentY <= rect.y + 400f * ratioHeight ) {

					// 移動量
					Vector3	lag		= vecTouchPos - Input.mousePosition;
					// Within 300 scaled units above and 400 below the list's y, the list follows
					// the finger; moving left 100 pixels from an offset of -620 gives -720.
					offsetPosX		= valOffsetPosX - lag.x;
					flgPush			= true;
				}
			}

			//  画面から指を離したとき
			if ( Input.GetMouseButtonUp(0) ) {

				// フリックエリアの範囲内であれば
				if ( rect.y - 300f * ratioHeight <= currentY && currentY <= rect.y + 400f * ratioHeight ) {

					// 移動量
					Vector3	lag		= vecTouchPos - Input.mousePosition;
				
					// 戻りフリック
					Vector3	lagBack	= vecTouchPosBack - Input.mousePosition;

					// 移動量がスクリーンの1/3以上あるか、もしくは戻しフリックがスクリーンの1/30以上の場合
					if ( Mathf.Abs( lag.x ) > Screen.width / 3f || Mathf.Abs( lagBack.x ) > Screen.width / 30f ) { 

						// オフセット
						// 戻り移動の場合
						if ( lag.x > 0f ) {

							// Compares against the index of the last page; the selectIndex setter
							// then clamps to the last card.
							if ( selectIndex < ( Count - 1 ) / ( clusterWidth * clusterHeight ) ) {
								// The finger moved left, so the list advances. lag measures from
								// the drag start and lagBack from the previous frame. A drag of
								// over a third of the screen or a last-frame move of over a
								// thirtieth counts, e.g. 360 or 36 pixels on a 1080-wide screen.
								selectIndex++;
								// The lock ignores further movement until the next press, so one
								// flick changes only one page.
								flgTouchLock	= true;

								// ページ変更したときの動作
								if( delegatePageChangeFunc != null ) {
									delegatePageChangeFunc( 1 );
								}
							}

						// 送り移動の場合
						} else if ( lag.x < 0f ) {

							if ( selectIndex > 0 ) {
								// The finger moved right, so the list goes back one page, but
								// never below the first card.
								selectIndex--;
								flgTouchLock	= true;

								// ページ変更したときの動作
								if( delegatePageChangeFunc != null ) {
									delegatePageChangeFunc( -1 );
								}
							}

						}

					}

					// 移動しなかった場合は元の位置に戻す
					if ( !flgTouchLock ) {
						// With no page change, the list snaps back to the resting offset of the
						// current page.
						offsetPosX	= currentOffsetPosX;
					}

				}

			}

		}

		// Stored every frame, so lagBack measures only the last frame's movement.
		vecTouchPosBack		= Input.mousePosition;

		return flgPush;

	}

	//-------------------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------------------
	public CallBackFunc executeCallBackFunc {
		get { return delegateExecuteFunc; }
		set { delegateExecuteFunc		= value; }
	}	
	
	/*--------------------------------------*/
	// カードの数
	public int Count {
		get { return arrayCards.Count; }
	}

	/*--------------------------------------*/
	// SelectIndexに対するoffsetPosXを計算する
	public float currentOffsetPosX {
		// This offset puts the selected card where card 0 sits; for example, index 2 with space
		// 620 gives -1240.
		get { return -valCurrentIndex * valSpace; }
	}
	
	/*--------------------------------------*/
	// 現在選択しているカードのインデックスを取得する
	public int selectIndex {
		get { return valCurrentIndex; }
		set {
			// Clamped to 0..Count-1, and the offset moves at once. With no cards, a value of 0 or
			// more ends as -1.
			valCurrentIndex = value;
			if ( valCurrentIndex < 0 ) {
				valCurrentIndex = 0;
			} else if ( valCurrentIndex >= arrayCards.Count ) {
				valCurrentIndex = arrayCards.Count - 1;
			}
			
			offsetPosX = currentOffsetPosX;
		}
	}	
	
	/*--------------------------------------*/
	// クラスターの横幅
	public int clusterWidth {
		get { return valClusterWidth; }
		set { valClusterWidth		= value; }
	}	
	
	/*--------------------------------------*/
	// クラスターの高さ
	public int clusterHeight {
		get { return valClusterHeight; }
		set { valClusterHeight		= value; }
	}	
	
	/*--------------------------------------*/
	// クラスターの全体幅
	public float boundingBoxWidth {
		get { return valBoundingBoxW; }
	}
	
	/*--------------------------------------*/
	// クラスターの全体高さ
	public float boundingBoxHeight {
		get { return valBoundingBoxH; }
	}
	
	/*--------------------------------------*/
	// 矩形
	public Rect rect {
		get { return rectFrame; }
		set {
			rectFrame		= value;
		}
	}
		
	/*--------------------------------------*/
	// フリックのプロパティ
	public bool IsFrick {
		get {
			float posx		= offsetPosX;
			float normalx	= currentOffsetPosX;
			float diff		= posx - normalx;
			
			// True while a drag holds the list away from the selected page's offset; selecting a
			// page or snapping back sets the two equal again.
			return diff == 0 ? false : true;
		}
	}
}
