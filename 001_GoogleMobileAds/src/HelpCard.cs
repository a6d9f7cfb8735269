/*
 * Draws one page of the help carousel: a main image centred in the card's frame, a title image
 * directly above it, and a word-wrapped message below. HelpList sets rect, index and the animation
 * and offset values each frame, then calls Disp. Disp draws the body first because the title and
 * message positions are read from the body sprite's rect. Sprites are created on the first Disp
 * and reused after that, and most of their animation settings and offsets are copied in again on
 * every call.
 */
using UnityEngine;

public class HelpCard : CommonBase {

	/****************************************/
	/* メンバ変数							*/
	/*--------------------------------------*/
	private int		valIndex;
	
	private Sprite		sprTitle;
	private Sprite		sprBody;
	private Sprite		sprMessage;
	
	private Rect		rectFrame			= new Rect(0f, 0f, 0f, 0f);
	private Rect		rectTitle;
	private Rect		rectBody;
	private Vector2		vecCenter			= new Vector2( 0f, 0f );
	
	private CallBackFunc	delegateExecuteFunc = null;	// 実行コールバック初期化
	
	private GUIStyle	styleText;
		
	public string resNameMain;
	public string resNameTitle;
	
	public string message;
	
	private float ratioWidth;
	private float ratioHeight;
	
	/// <summary>
	/// Only the sizes of the two rects are kept in use; Disp positions the images around the frame
	/// centre itself.
	/// </summary>
	public HelpCard( string _resNameMain, Rect _rectMain, string _resNameTitle, Rect _rectTitle, string _message) {	
		
		resNameMain = _resNameMain;
		resNameTitle = _resNameTitle;
		
		rectBody	= _rectMain;
		rectTitle	= _rectTitle;
		message		= _message;
	
		// The style is an instance field, so every card builds its own: white text, top-left
		// aligned, word-wrapped, in the guide font.
		if ( styleText == null ) {	

			styleText = new GUIStyle();
			GUIStyleState state	= new GUIStyleState();
			state.textColor	= new Color( 1,1,1,1 );
			styleText.normal	= state;
			styleText.alignment	= TextAnchor.UpperLeft;
			styleText.wordWrap = true;
			styleText.font		= Global.fontForGuide;
			
		}
		
		
		// Screen ratios are read once here, so the message layout uses the values current when the
		// card was made.
		ratioWidth = Global.GetWidthOfScreenRatio();
		ratioHeight = Global.GetHeightOfScreenRatio();
	}

	//-------------------------------------------------------------------------
	// 表示
	//-------------------------------------------------------------------------
	public void Disp() {

		// カードの中心座標
		vecCenter	= new Vector2( rectFrame.x + rectFrame.width / 2f, rectFrame.y + rectFrame.height / 2f );
		
		// The body must come first, because DispTitle and DispMessage read sprBody.rect.
		DispBody();
		DispTitle();
		DispMessage();
		

		// タップ処理
		UpdatePush( rectFrame, valIndex );
		
		// それぞれの表示処理が終わったら、各状態のリセットを行う	
		ResetInit();

	}
	
	//-------------------------------------------------------------------------
	// タイトル画像の表示
	//-------------------------------------------------------------------------
	void DispTitle() {

		// 初回生成
		if ( sprTitle == null ) {
			// The early-finish settings are copied only at creation; later changes on the card do
			// not reach this sprite.
			sprTitle = new Sprite( resNameTitle );
			sprTitle.depth					= 100L;
			sprTitle.scaleFromDepth			= true;
			sprTitle.animeEarlyFinishForPos		= animeEarlyFinishForPos;
			sprTitle.animeEarlyFinishForScale	= animeEarlyFinishForScale;
			sprTitle.animeEarlyFinishForAlpha	= animeEarlyFinishForAlpha;
		}

		if ( sprTitle != null ) {
			float offY = 0f * ratioHeight;

			sprTitle.animeFineness				= animeFineness;
			sprTitle.animeFinenessForAlpha		= animeFinenessForAlpha;
			sprTitle.animeFinenessForScale		= animeFinenessForScale;
			// Centred horizontally on the card, with its bottom edge on the body's top (offY is
			// zero).
			sprTitle.rect						= new Rect( vecCenter.x - rectTitle.width / 2f, sprBody.rect.y - rectTitle.height - offY, rectTitle.width, rectTitle.height );
			sprTitle.offsetPosX					= offsetPosX;
			sprTitle.offsetPosY					= offsetPosY;
			sprTitle.scaleWidth					= 1;
			sprTitle.scaleHeight				= 1;
			sprTitle.scaleMode					= ScaleMode.StretchToFill;
			sprTitle.selectLocked				= selectLocked;
			sprTitle.Disp();
		}

	}
	
	//-------------------------------------------------------------------------
	// カード画像の表示
	//-------------------------------------------------------------------------
	void DispBody() {

		// 初回生成
		if ( sprBody == null ) {
			sprBody = new Sprite( resNameMain );
			sprBody.depth					= 100L;
			sprBody.scaleFromDepth			= true;
			sprBody.animeEarlyFinishForPos		= animeEarlyFinishForPos;
			sprBody.animeEarlyFinishForScale	= animeEarlyFinishForScale;
			sprBody.animeEarlyFinishForAlpha	= animeEarlyFinishForAlpha;
		}

		if ( sprBody != null ) {
			sprBody.animeFineness				= animeFineness;
			sprBody.animeFinenessForAlpha		= animeFinenessForAlpha;
			sprBody.animeFinenessForScale		= animeFinenessForScale;
			// Centred on the frame centre. For example, a 352-wide body in a frame at x 100 with
			// width 480 has centre 340, so it starts at x 164.
			sprBody.rect						= new Rect( vecCenter.x - rectBody.width / 2f, vecCenter.y - rectBody.height / 2f, rectBody.width, rectBody.height );
			sprBody.offsetPosX					= offsetPosX;
			sprBody.offsetPosY					= offsetPosY;
			sprBody.scaleWidth					= 1;
			sprBody.scaleHeight					= 1;
			sprBody.scaleMode					= ScaleMode.StretchToFill;
			sprBody.selectLocked				= selectLocked;
			sprBody.Disp();
		}
	}
	
	//-------------------------------------------------------------------------
	// メッセージの表示
	//-------------------------------------------------------------------------
	void DispMessage() {

		// 初回生成
		if ( sprMessage == null ) {
			// A text-only sprite: it has no resource name, the message and style carry the
			// content, and the text scales with the screen ratios.
			sprMessage			= new Sprite( null );
			sprMessage.text		= message;
			sprMessage.textStyle		= styleText;
			sprMessage.depth			= 100L;
			sprMessage.scaleFromDepth	= true;
			
			sprMessage.scaleMode		= ScaleMode.StretchToFill;			
			sprMessage.scaleWidthForText =  ratioWidth;
			sprMessage.scaleHeightForText =  ratioHeight;
			
			float rw;
			// The layout is fixed once from the frame at creation. Width is the frame width
			// divided by 1.05 times the width ratio, so 480 at ratio 1 gives about 457, centred on
			// the frame. rh is the frame height times (1 - height ratio), which is zero at ratio
			// 1, so the text top sits at frame y plus the body height.
			rw	= rectFrame.width / ( ratioWidth * 1.05f );
			float rw2 = rw / 2;
			
			float rh;
			rh	= rectFrame.height - rectFrame.height * ratioHeight;
			float vecCenterX = rectFrame.x + rectFrame.width / 2f;
			
			sprMessage.rect			= new Rect( vecCenterX - rw2 , rectFrame.y + sprBody.rect.height - 0 * ratioHeight - rh / 2f, rw, rectFrame.height );
		}
		
		
		if ( sprMessage != null ) {
			// Only fineness, offsets and lock are refreshed each frame; the scale fineness is not
			// set on this sprite.
			sprMessage.animeFineness		= animeFineness;
			sprMessage.animeFinenessForAlpha	= animeFinenessForAlpha;
			sprMessage.offsetPosX				= offsetPosX;
			sprMessage.offsetPosY				= offsetPosY;
			sprMessage.selectLocked				= selectLocked;
			sprMessage.Disp();
		}
	}

	//-------------------------------------------------------------------------
	// 移動中かどうか
	//-------------------------------------------------------------------------
	public bool IsMoving() {
		// sprBody exists only after the first Disp, so this must not be called before that.
		return sprBody.IsAnimeForPos();
	}

	//-------------------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------------------
	public CallBackFunc executeCallBackFunc {
		get { return delegateExecuteFunc; }
		set { delegateExecuteFunc		= value; }
	}	
	
	/*--------------------------------------*/
	// カードの矩形
	public Rect rect {
		get { return rectFrame; }
		set { rectFrame		= value; }
	}
	
	/*--------------------------------------*/
	// 自身のカードのインデックス
	public int index {
		get { return valIndex; }
		set { valIndex		= value; }
	}	
	
}
