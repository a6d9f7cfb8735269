/*
 * Shows a horizontally swipeable list of story episode cards. StoryEpisodeList sizes each card
 * when it is added. On every frame, its Disp first runs the swipe handling in ProcFrick, then
 * copies the list's shared offsets and animation settings to each StoryEpisodeCard. Each card
 * creates its Sprite on first display and centres it in the card's frame. The page index
 * (selectIndex) sets the scroll target offsetPosX = -index * space. While the button is held, a
 * drag moves offsetPosX directly; on release the page changes or the offset snaps back. Set
 * clusterWidth and clusterHeight before AddCard, because card sizes are computed when each card is
 * added.
 */
using UnityEngine;
using System.Collections;

public class StoryEpisodeCard : CommonBase {
	/// <summary>
	/// Position of this card in the owning list's array, assigned by AddCard from the count before
	/// insertion.
	/// </summary>
	private int valIndex;
	private Sprite sprBody;
	private Rect rectFrame = new Rect(0,0,0,0);
	private Rect rectBody = new Rect(0,0,0,0);
	private CallBackFunc delegateExecuteFunc;
	
	private Vector2 vecCenter = new Vector2(0,0);
	
	public string resNameMain;
	public int		groupId;
	public float   boundingBoxX;
	public float   boundingBoxY;
	public float   boundingBoxWidth;
	public float   boundingBoxHeight;
	
	/// <summary>
	/// The sprite size comes from _rectMain, and groupId is taken from the fourth argument.
	/// </summary>
	public StoryEpisodeCard(string _resNameMain,Rect _rectMain,int groupId, int _groupId)
	{
		resNameMain = _resNameMain;
		rectBody = _rectMain;
		this.groupId = _groupId;
		InitDisp();
	}

	
	public void Init()
	{
	}
	
	public void InitDisp()
	{
	}
	
	public void Disp()
	{
		// The centre is recomputed on every call, so assigning a new rect moves the card on the
		// next frame.
		vecCenter = new Vector2(rectFrame.x + rectFrame.width/2,rectFrame.y + rectFrame.height/2);
		DispBody();
			
		
		ResetInit();
	}
	
	private void DispBody()
	{
		// The sprite is built only on the first Disp, so depth 1100 and the three early-finish
		// flags are copied once; later changes to those flags on the card do not reach an existing
		// sprite.
		if (sprBody == null) {
			sprBody = new Sprite(resNameMain);
			sprBody.depth = 1100;
			sprBody.scaleFromDepth = true;
			sprBody.animeEarlyFinishForPos = animeEarlyFinishForPos;
			sprBody.animeEarlyFinishForScale = animeEarlyFinishForScale;
			sprBody.animeEarlyFinishForAlpha = animeEarlyFinishForAlpha;
		}
		
		if (sprBody != null) {
			// Settings that can change per frame (fineness, offsets, lock) are pushed every call.
			// Example: frame (100,200,300,400) gives centre (250,400); a 200x100 body then gets
			// sprite rect (150,350,200,100).
			sprBody.animeFineness = animeFineness;
			sprBody.animeFinenessForAlpha = animeFinenessForAlpha;
			sprBody.animeFinenessForScale = animeFinenessForScale;
			sprBody.rect = new Rect(vecCenter.x - rectBody.width/2,vecCenter.y - rectBody.height/2,
											    rectBody.width ,
											    rectBody.height );
			
			sprBody.offsetPosX = offsetPosX;
			sprBody.offsetPosY = offsetPosY;
			sprBody.scaleWidth = 1;
			sprBody.scaleHeight = 1;
			sprBody.scaleMode = ScaleMode.StretchToFill;
			sprBody.selectLocked = selectLocked;
			sprBody.Disp();
		}
	}
	
	public bool IsMoving()
	{
		// Call only after Disp has run at least once, since sprBody is created there.
		return sprBody.IsAnimeForPos();
	}

	public CommonBase.CallBackFunc executeCallBackFunc {
		get {
			return delegateExecuteFunc;
		}
		set {
			delegateExecuteFunc = value;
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
	
	public int index {
		get {
			return valIndex;
		}
		set {
			valIndex = value;
		}	
	}
}

public class StoryEpisodeList : CommonBase {
	/// <summary>
	/// Cards in insertion order; a card's index equals its position here.
	/// </summary>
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
	/// <summary>
	/// Scroll offset captured at touch-down; while dragging, the offset is rebuilt from this base
	/// plus the finger's travel.
	/// </summary>
	private float valOffsetPosX = -1;
	private float ratioHeight;
	public float   boundingBoxX;
	public float   boundingBoxY;
	public float   boundingBoxWidth;
	public float   boundingBoxHeight;
	
	public CallBackFunc delegatePageChangeFunc;
	
	public StoryEpisodeList(Rect rect,float space = 70)
	{
		rectFrame = rect;
		valSpace = space;
		
		valClusterSpace = 5;
		ratioHeight = Global.GetHeightOfScreenRatio(true);
	}
	
	
	public void AddCard(string resNameMain,Rect rectMain,int groupId,int itemGrop)
	{
		// Cards are square-divided by the larger cluster dimension. Example: a 600x400 frame with
		// a 2x1 cluster gives 300x200 cards, a bounding box width of 2*300 + 5*1 = 605 and a
		// height of 200.
		float valCluster = valClusterWidth > valClusterHeight ? valClusterWidth : valClusterHeight;
		float cardWidth  = rectFrame.width  / valCluster;
		float cardHeight = rectFrame.height / valCluster;
		
		boundingBoxX = 0;
		boundingBoxY = 0;
		boundingBoxWidth  = valClusterWidth  * cardWidth + valClusterSpace * (valClusterWidth - 1) ;
		boundingBoxHeight = valClusterHeight * cardHeight + valClusterSpace * (valClusterHeight - 1) ;
		
		// Each card gets the same screen-centred rect. Example: a 1280x720 screen with cardWidth
		// 300 gives posX 490, posY 210, and with valCluster 1 a rect y of 205.
		float posX = Screen.width / 2 - cardWidth / 2;
		float posY = Screen.height / 2 - cardWidth / 2;
		
		// カードのレクトを求める
		Rect rectCard = new Rect(posX,
								posY - 5 * valCluster,
								cardWidth,
								cardHeight);
		

		StoryEpisodeCard info = new StoryEpisodeCard(resNameMain,rectMain,groupId,groupId);
		info.rect = rectCard;
    	info.index = arrayCards.Count;
    	info.pushedCallBackFunc = pushedCallBackFunc;
    	info.executeCallBackFunc = executeCallBackFunc;
    	info.Init();
    	
    	arrayCards.Add(info);
    	
    	// Counters advance column first, then row, then group. With a 2x2 cluster, the group count
    	// becomes 1 after the fourth card.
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
    public StoryEpisodeCard GetCurrentCard()
    {
    	// Indexes by page index; on an empty list the ArrayList indexer throws
    	// ArgumentOutOfRangeException.
    	return arrayCards[valCurrentIndex] as StoryEpisodeCard;
    }
    public StoryEpisodeCard GetCard(int index)
    {
    	return arrayCards[index] as StoryEpisodeCard;
    }
    
    // 表示処理
    public void Disp()
    {
    	// The swipe runs first so this frame's offsetPosX is what the cards receive. While a drag
    	// is in progress, the cards use a fifth of animeFineness.
    	bool frickLocked = ProcFrick();
    	
    	foreach (StoryEpisodeCard card in arrayCards) {
    		card.offsetPosX = offsetPosX;
    		card.offsetPosY = offsetPosY;
    		card.animeFineness = frickLocked ? animeFineness / 5 : animeFineness;
    		card.animeFinenessForScale = animeFinenessForScale;
    		card.animeFinenessForAlpha = animeFinenessForAlpha;
    		card.animeEarlyFinishForPos = animeEarlyFinishForPos;
    		card.animeEarlyFinishForScale = animeEarlyFinishForScale;
    		card.animeEarlyFinishForAlpha = animeEarlyFinishForAlpha;
    		card.depth = depth;
    		card.Disp();
    	}
    }
    
    
    //　ジェスチャー 
    private bool ProcFrick()
    {
    	// While locked, the touch anchor and base offset keep following the pointer, so a drag
    	// that starts after unlocking does not jump.
    	if (selectLocked) {
	    	vecTouchPos = Input.mousePosition;
	    	flgTouchLock = false;
			valOffsetPosX = offsetPosX;
			return false;
		}
		
		bool flag = false;
    	// Flips Unity's bottom-up mouse y into the top-down rect space, using vecTouchPos as
    	// stored before this frame's button-down update.
    	float posY = Screen.height - vecTouchPos.y;
		
		if (Input.GetMouseButtonDown(0)) {
			vecTouchPos = Input.mousePosition;
			flgTouchLock = false;
			valOffsetPosX = offsetPosX;
		}
		
		if (!flgTouchLock) {
			if (Input.GetMouseButton(0)) {
				// Vertical band for accepting drags. Example: rect.y 300, bounding height 200 and
				// ratio 1 accept posY from 230 to 700.
				if (posY >= rect.y - boundingBoxHeight/2 + 30 * ratioHeight) {
					if (posY <= rect.y + boundingBoxHeight/2 + 300 * ratioHeight) {
						Vector3 delta = vecTouchPos - Input.mousePosition;
		    			// delta is start minus current, so dragging the finger 50 px right makes
		    			// offsetPosX the base offset plus 50.
		    			offsetPosX = valOffsetPosX - delta.x;
		    			flag = true;
	    			}
	    		}
	  		}
	  		
	  		if (Input.GetMouseButtonUp(0)) {
	  			if (posY >= rect.y - boundingBoxHeight/2 + 30 * ratioHeight) {
					if (posY <= rect.y + boundingBoxHeight/2 + 300 * ratioHeight) {
						Vector3 delta = vecTouchPos - Input.mousePosition;
						Vector3 deltaBack = vecTouchPosBack - Input.mousePosition;
						
						// A release counts as a swipe if the total travel exceeds a third of the
						// screen width or the last frame's movement exceeds a thirtieth. Example:
						// on a 1080-wide screen, that is 360 px total or 36 px in one frame.
						if (Mathf.Abs(delta.x) > Screen.width / 3 ||
							Mathf.Abs(deltaBack.x) > Screen.width / 30) {
		    				if (delta.x > 0) {
		    					// Integer page limit. Example: 5 cards in a 2x2 cluster give
		    					// (5-1)/4 = 1, so the index can advance from 0 to 1 only.
		    					if (selectIndex < (Count - 1) / (clusterWidth * clusterHeight)) {
		    						selectIndex ++;
		    						// The lock stops dragging until the next button-down; the
		    						// selectIndex setter has already set offsetPosX to the new
		    						// page's target.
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
		    			
		    			
		    			// No page change, so the offset snaps back to the current page.
		    			if (!flgTouchLock) {
		    				offsetPosX = currentOffsetPosX;
		    			}
		    			
		    		
		    		}
		    	}
		    	
		    } 
	  	}
	  	
		// Stored every frame so a release can measure the last frame's movement.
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
			// Example: index 2 with space 70 gives -140.
			return -valCurrentIndex * valSpace;
		}
	}
	
	public int selectIndex {
		get {
			return valCurrentIndex;
		}
		set {
			// The value is clamped to 0..Count-1. With no cards the result is -1, so offsetPosX
			// becomes +space.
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
	
	public Rect rect {
		get {
			return rectFrame;
		}
		
		set {
			rectFrame = value;
		}
	}
	
	
	/// <summary>
	/// True whenever offsetPosX differs from the page target, such as mid-drag or before a snap. It
	/// uses exact float comparison.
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
