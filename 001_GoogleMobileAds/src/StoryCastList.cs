/*
 * Pages story cast cards horizontally. AddCard places each card in a grid cell of a cluster and
 * shifts each completed cluster right by the page spacing. Disp runs the swipe handling, skipped
 * while frickLocked is set, then copies offsets, animation settings and the select lock to every
 * card. selectIndex sets the scroll target to -index * space, and a release either moves one page
 * or snaps back.
 */
using UnityEngine;
using System.Collections;

public class StoryCastList : CommonBase {
	private ArrayList arrayCards = new ArrayList();
	
  private int valCurrentIndex;
	private int valClusterWidth = 1;
	private int valClusterHeight = 1;
	private float valSpace;
	private float valClusterSpace;
	private int valClusterWidthCnt;
	private int valClusterHeightCnt;
	private int valClusterGroupCnt;
	private CallBackFunc delegateExecuteFunc;
	private bool flgTouchLock;
	private Rect rectFrame = new Rect(0,0,0,0);
	private Vector3 vecTouchPos = new Vector3(0,0,0);
	private Vector3 vecTouchPosBack = new Vector3(0,0,0);
	private float valBoundingBoxW;
	private float valBoundingBoxH;
	private float valOffsetPosX = -1;
	private float ratioHeight;
	
	/// <summary>
	/// Starts true, so swipes are ignored until the caller clears it.
	/// </summary>
	public bool frickLocked = true;
	public CallBackFunc delegatePageChangeFunc;
	
	// カードリストのコンストラクタ
	public StoryCastList(Rect rect,float space = 70)
	{
		rectFrame = rect;
		valSpace = space;
		
		valClusterSpace = 5;
		ratioHeight = Global.GetHeightOfScreenRatio(true);
	}
	
	// カードリストへの登録
	public void AddCard(string resNameMain,Rect rectMain,int groupId,float collection)
	{
		// Example: a 600x400 frame with a 1x1 cluster gives 600x400 cards and a 600x400 bounding
		// box.
		float valCluster = valClusterWidth > valClusterHeight ? valClusterWidth : valClusterHeight;
		float cardWidth  = rectFrame.width  / valCluster;
		float cardHeight = rectFrame.height / valCluster;
		
		valBoundingBoxW = valClusterWidth  * cardWidth + valClusterSpace * (valClusterWidth - 1) ;
		valBoundingBoxH = valClusterHeight * cardHeight + valClusterSpace * (valClusterHeight - 1) ;

		// カードのレクトを求める
		Rect rectCard = new Rect(rectFrame.x + - valBoundingBoxW/2 + valClusterWidthCnt * (cardWidth + valClusterSpace) + valSpace * valClusterGroupCnt,
								rectFrame.y + - valBoundingBoxH/2 + valClusterHeightCnt * (cardHeight + valClusterSpace),
								cardWidth,
								cardHeight);
		

		StoryCastCard info = new StoryCastCard(resNameMain,rectMain,groupId,collection);
		info.rect = rectCard;
    	info.index = arrayCards.Count;
    	info.pushedCallBackFunc = pushedCallBackFunc;
    	info.executeCallBackFunc = executeCallBackFunc;
    	// Init runs after rect is assigned because the card's button layout is derived from it.
    	info.Init();
    	
    	arrayCards.Add(info);
    	
    	valClusterWidthCnt ++;
    	if (valClusterWidthCnt >= valClusterWidth) {
    		valClusterWidthCnt = 0;
    		valClusterHeightCnt ++;
    		
    		if (valClusterHeightCnt >= valClusterHeight) {
    			valClusterHeightCnt = 0;
    			valClusterGroupCnt ++;  // 画像切り分け用の見せかけグループ化
    		}
    	}
    }
    
    // インデックスに基づいたカード情報を得る
    public StoryCastCard GetCurrentCard()
    {
    	return arrayCards[valCurrentIndex] as StoryCastCard;
    }
    public StoryCastCard GetCard(int index)
    {
    	return arrayCards[index] as StoryCastCard;
    }
    
    // 表示処理
    public void Disp()
    {
    	// This local hides the field; it holds whether a drag is in progress.
    	bool frickLocked = ProcFrick();
    	
    	foreach (StoryCastCard card in arrayCards) {
    		card.offsetPosX = offsetPosX;
    		card.offsetPosY = offsetPosY;
    		card.animeFineness = frickLocked ? animeFineness / 5 : animeFineness;
    		card.animeFinenessForScale = animeFinenessForScale;
    		card.animeFinenessForAlpha = animeFinenessForAlpha;
    		card.animeEarlyFinishForPos = animeEarlyFinishForPos;
    		card.animeEarlyFinishForScale = animeEarlyFinishForScale;
    		card.animeEarlyFinishForAlpha = animeEarlyFinishForAlpha;
    		card.depth = depth;
    		card.selectLocked = selectLocked;
    		card.Disp();
    	}
    }
    
    
    //　ジェスチャー 
    private bool ProcFrick()
    {
    	// While locked, the touch anchor and base offset keep following the pointer so an unlocked
    	// drag starts from the current offset.
    	if (frickLocked) {
	    	vecTouchPos = Input.mousePosition;
	    	flgTouchLock = false;
			valOffsetPosX = offsetPosX;
			return false;
		}
		
		bool flag = false;
    	float posY = Screen.height - vecTouchPos.y;
		
		if (Input.GetMouseButtonDown(0)) {
			vecTouchPos = Input.mousePosition;
			flgTouchLock = false;
			valOffsetPosX = offsetPosX;
		}
		
		if (!flgTouchLock) {
			if (Input.GetMouseButton(0)) {
				// A fixed band. Example: rect.y 300 and ratio 1 accept posY from 0 to 700.
				if (posY >= rect.y - 300 * ratioHeight) {
					if (posY <= rect.y + 400 * ratioHeight) {
						Vector3 delta = vecTouchPos - Input.mousePosition;
		    			offsetPosX = valOffsetPosX - delta.x;
		    			flag = true;
	    			}
	    		}
	  		}
	  		
	  		if (Input.GetMouseButtonUp(0)) {
	  			if (posY >= rect.y - 300 * ratioHeight) {
					if (posY <= rect.y + 400 * ratioHeight) {
						Vector3 delta = vecTouchPos - Input.mousePosition;
						Vector3 deltaBack = vecTouchPosBack - Input.mousePosition;
						
						// The swipe threshold is a third of the screen width in total, or a
						// thirtieth in the last frame.
						if (Mathf.Abs(delta.x) > Screen.width / 3 ||
							Mathf.Abs(deltaBack.x) > Screen.width / 30) {
						
		    				if (delta.x > 0) {
		    					// The page count is Count divided by cluster size, rounded up;
		    					// selectIndex clamps to Count-1 anyway.
		    					if (selectIndex + 1 < (Count + clusterWidth * clusterHeight - 1) / (clusterWidth * clusterHeight) ) {
		    						selectIndex ++;
		    						flgTouchLock = true;
		    						
		    						if (delegatePageChangeFunc != null) {
		    							delegatePageChangeFunc(1);
		    						}		    						
		    					}
		    				} else if (delta.x < 0) {
		    					if (selectIndex > 0) {
		    						selectIndex --;
		    						flgTouchLock = true;
		    						
		    						if (delegatePageChangeFunc != null) {
		    							delegatePageChangeFunc(-1);
		    						}
		    					}
		    				}
		    			}
		    			
		    			
		    			// No page change, so the offset snaps back to the current page target.
		    			if (!flgTouchLock) {
		    				offsetPosX = currentOffsetPosX;
		    			}
		    			
		    		
		    		}
		    	}
		    	
		    } 
	  	}
	  	
		// Kept so the next release can measure the final frame's movement.
		vecTouchPosBack = Input.mousePosition;
		return flag;
	}
    
	
	
    public CommonBase.CallBackFunc	executeCallBackFunc {
    	get {
    		return delegateExecuteFunc;
    	}
    	set {
    		delegateExecuteFunc = value;
    	}
    }
	
	//　カード数
	public int Count {
		get {
			return arrayCards.Count;
		}
	}
	
	public float currentOffsetPosX {
		get {
			return -valCurrentIndex * valSpace;
		}
	}
	
	public int selectIndex {
		get {
			return valCurrentIndex;
		}
		set {
			// The value is clamped to 0..Count-1; with no cards it becomes -1. The setter then
			// moves the offset to that page.
			valCurrentIndex = value;
			
			if (valCurrentIndex < 0) {
				valCurrentIndex = 0;
				
			} else if (valCurrentIndex >= arrayCards.Count) {
				valCurrentIndex = arrayCards.Count - 1;
				
			}
			
			offsetPosX = currentOffsetPosX;
		}
	}
	
	public int clusterWidth {
		get {
			return valClusterWidth;
		}
		set {
			valClusterWidth = value;
		}
	}
	
	public int clusterHeight {
		get {
			return valClusterHeight;
		}
		set {
			valClusterHeight = value;
		}
	}
	
	/// <summary>
	/// Set by the most recent AddCard; 0 before any card is added.
	/// </summary>
	public float boundingBoxWidth {
		get {
			return valBoundingBoxW;
		}
	}
	
	public float boundingBoxHeight {
		get {
			return valBoundingBoxH;
		}
	}
	
	
	public Rect rect {
		get {
			return rectFrame;
		}
		
		set {
			rectFrame = value;
		}
	}
	
	
	/// <summary>
	/// True while offsetPosX differs from the page target (exact float comparison).
	/// </summary>
	public bool IsFrick {
		get {
			float offsetNow   = offsetPosX;
			float offsetTarget = currentOffsetPosX;
			
			float delta = offsetNow - offsetTarget;
			
			return (delta == 0) ? false : true;
			
		}
	}
}
