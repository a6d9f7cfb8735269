/*
 * Runs the story collection screen: each OnGUI pass redraws the background, the window, the title,
 * the footer back button, the page arrows, the card carousel, the page dots, the back dialog, the
 * logo and the completion number, all between SpriteRender.Clear and Render. The widgets are built
 * lazily and depend on each other across passes. Cards appear on the first pass, then the footer,
 * which needs the cards, and then the arrows, which sit on the footer. The page dots come only
 * once both arrows exist. GetCollectionPercent works out completion from saved item counts and
 * unlocked episodes. Update uses it to play a one-time completion voice, which is kept in
 * PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

public class StoryBoard : CommonObject
{
	public Texture texBtnLeftNormal;
	public Texture texBtnLeftHighlight;
	public Texture texBtnLeftSelect;
	public Texture texBtnLeftDisable;

	public AudioClip audioButtonPushed;
	public AudioClip audioButtonCancel;
	public AudioClip audioSlide;


	private FooterButtons 	btnFooter;

	private Sprite sprBG;
	private Sprite sprTitle;

	private CustomButton btnArrowRight;
	private CustomButton btnArrowLeft;

	private StoryCastList cardList;
	private TenTenTen pageIndex;

	/// <summary>
	/// Placeholder card count. DispCards replaces it with StoryCastInfo.CountFromPageGroup, and the
	/// page indicator uses it.
	/// </summary>
	private int valItemMax = 11;

	private ConfirmMenu confirmMenuBack;

	/// <summary>
	/// While true, the back dialog is drawn and the arrows and cards are select-locked.
	/// DispConfirmMenuForBack discards the dialog whenever this is false.
	/// </summary>
	private Boolean flgShowConfirmForBack = false;

	private StoryNumber storyNumber;

	private Sprite sprLogo;

	private Sprite		mSprWindow;

	private float mCollectionPercent;

	private Boolean mPlayedCompleteVoice = false;
	/// <summary>
	/// Counts the Update frames before the single completion check. Because of the post-increment
	/// comparison, the check runs exactly once per screen instance.
	/// </summary>
	private int mPlayedCompleteVoiceFrame = 0;

	// Use this for initialization
	private void Start()
	{
		
	}

	void Update()
	{
		// The persisted flag is read every frame until the voice plays. A value of 1 means it
		// already played in an earlier session.
		if ( mPlayedCompleteVoice == false )
		{
			if ( (LoadCompleteVoice ()) != 1 )
			{
				// ボイス未再生
				if ( mPlayedCompleteVoiceFrame++ == 10 )		// 通常は10フレーム待ってあげる
				{
					float x = GetCollectionPercent ();
					if (x == 100) {
						// 全クリです
						SaveCompleteVoice (1);
						mPlayedCompleteVoice = true;
						VoiceMan.GetInstance ().PlayCompleteVoice ();
					}
				}
			}
		}
	}

	// 保存
	void SaveCompleteVoice( int value )
	{
		PlayerPrefs.SetInt ("__VoiceMan__Played_CompleteVoice", value);
	}
	// 読み込み
	int LoadCompleteVoice()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads as not yet
		// played.
		int nInt = PlayerPrefs.GetInt ("__VoiceMan__Played_CompleteVoice");
		return nInt;
	}

	private void OnGUI()
	{
		if(Global.IsInit())
		{
			Global.SetupForInit();
		}
		
		if(IsInit())
		{
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}

		// Clear comes before all Disp calls and Render after them. The Disp calls run in order,
		// back layers first and overlays later.
		SpriteRender.Clear();

		DispBG();

		DispWindow ();

		DispTitle();

		DispFooterButtons();

		DispArrow();
		DispCards();
		
		DispTenTenTen();

		DispConfirmMenuForBack();

		DispLogo ();

		DispAchievement();

		// 描画
		SpriteRender.Render();
	}

	/// <summary>
	/// 背景を表示
	/// </summary>
	private void DispBG()
	{
		if(sprBG == null)
		{
			// These use the "Rev" screen ratios, unlike the ratioWidth and ratioHeight used by
			// most other Disp methods.
			float ratioWidth  = Global.GetWidthOfScreenRatioRev (true);
			float ratioHeight = Global.GetHeightOfScreenRatioRev(true);
			
			float width  = ResList_StoryBoard.Path_Bg_w * ratioWidth;
			float height = ResList_StoryBoard.Path_Bg_h * ratioHeight;
			
			sprBG = new Sprite(ResList_StoryBoard.Path_Bg);
			sprBG.rect = new Rect((Screen.width-width)/2, (Screen.height-height)/2, width, height);
			sprBG.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(sprBG != null)
		{
			sprBG.Disp();
		}
	}



	/// <summary>
	/// ウインドウを表示
	/// </summary>
	private void DispWindow()
	{
		if(mSprWindow == null)
		{
			float width  = 640 * ratioWidth;
			float height = 750 * ratioHeight;
			
			float posX = ((float)Screen.width  - width )/2;
			float posY = ((float)Screen.height - height)/2;
			
			mSprWindow = new Sprite("Texture/StoryBoard/cor_window_01");
			mSprWindow.rect = new Rect(posX, posY, width, height);
			mSprWindow.scaleMode = ScaleMode.StretchToFill;
		}

		if( mSprWindow != null )
		{
			mSprWindow.Disp ();
		}
	}


	/// <summary>
	/// フッター表示
	/// </summary>
	private void DispFooterButtons()
	{
		// The footer waits for the card list because its lock state reads cardList.IsFrick. On the
		// first OnGUI pass it is skipped.
		if ( cardList == null ) {
			return;
		}

		if(btnFooter == null)
		{
			btnFooter = new FooterButtons();
			btnFooter.SetLeftButton(texBtnLeftNormal, texBtnLeftHighlight, texBtnLeftSelect, texBtnLeftDisable);
			btnFooter.btnLeft.hardKeyType = GL_HARD_KEY_TYPE.BACK;
			btnFooter.btnLeft.delegateFirstPushedFunc = new CallBackFunc( this.FirstPushedForCommon );
		}

		if(btnFooter != null)
		{
			// Locked during scene loading or a card flick, so a swipe cannot also trigger Back.
			btnFooter.selectLocked = (Global.showLoading || cardList.IsFrick) ? true : false;
			btnFooter.Disp ();

			// The footer Back action calls SelectConfirmForBack(0) directly. That is the agree
			// path, so it moves to MainGame without setting flgShowConfirmForBack.
			if ( btnFooter.btnLeft.IsAction() ) {
				SelectConfirmForBack(0);
			}
		}
	}
	
	/// <summary>
	/// 1回だけ実行(共通)
	/// </summary>
	private void FirstPushedForCommon(int index)
	{
		Global.SePlayOneShot( "AudioSe" , audioButtonPushed );
	}

	/// <summary>
	/// 1回だけ実行
	/// </summary>
	private void FirstPushedForSelect(int index)
	{
		// Index 0 is the agree button of the back dialog and gets the push sound. Any other index
		// gets the cancel sound.
		if(index == 0){
			Global.SePlayOneShot( "AudioSe" , audioButtonPushed );
		} else {
			Global.SePlayOneShot( "AudioSe" , audioButtonCancel );
		}
	}

	/// <summary>
	/// シーン切り替え通知
	/// </summary>
	private void SceneChangeNotification()
	{
		
	}

	private void DispLogo()
	{
		if(sprLogo == null)
		{
			float width = 452 * ratioWidth;
			float height = 70 * ratioHeight;

			float posX = (Screen.width / 2) - width / 2;
			// Gives a top offset of 40 scaled by the height ratio.
			float posY = (140 - 100) * ratioHeight;

			sprLogo = new Sprite("Texture/StoryBoard/01collection_title_cb");
			sprLogo.rect = new Rect(posX, posY, width, height);
			sprLogo.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(sprLogo != null)
		{
			sprLogo.Disp();
		}
	}

	private void DispArrow ()
	{
		// The arrows need both the card list, for the selection index, and the footer, whose left
		// button's y sets their vertical position. Both exist by the second OnGUI pass.
		if ( cardList == null ) {
			return;
		}
		float width  = ResList_StoryBoard.Path_Arrow_BtnSel_w  * ratioWidth;
		float height = ResList_StoryBoard.Path_Arrow_BtnSel_h  * ratioHeight;

		if(btnArrowRight == null)
		{
			Texture texBtnNormal  = Resources.Load(ResList_StoryBoard.Path_Arrow_BtnSel_Next_Normal)  as Texture;
			Texture texBtnSelect  = Resources.Load(ResList_StoryBoard.Path_Arrow_BtnSel_Next_Select)  as Texture;
			
			float posX   = Screen.width - 10 * ratioWidth - width;
			float posY   = btnFooter.btnLeft.rect.y - height;
			
			btnArrowRight = new CustomButton(new Rect(posX, posY, width, height));
			
			btnArrowRight.SetRes(texBtnNormal, texBtnSelect, texBtnSelect, texBtnNormal);
			btnArrowRight.pushedCallBackFunc = this.RightArrowPushed;
			btnArrowRight.animeFinenessForAlpha = 20;
			btnArrowRight.depth = 1100;
			// The arrow is fully shown only while there is a card to its right. For example, with
			// 5 cards it hides at selectIndex 4.
			btnArrowRight.alphaColor = (cardList.selectIndex < cardList.Count - 1) ? 1.0f : 0.0f;
			btnArrowRight.Disp();
			btnArrowRight.ResetAnimeForAlpha();
		}
		
		if(btnArrowRight != null)
		{
			btnArrowRight.alphaColor = (cardList.selectIndex < cardList.Count - 1) ? 1.0f : 0.0f;
			// Locked while the back dialog is open or a flick is in progress. The alpha above is
			// recomputed every pass as the selection changes.
			btnArrowRight.selectLocked = (flgShowConfirmForBack || cardList.IsFrick) ? true : false;
			btnArrowRight.Disp();
		}
		
		if(btnArrowLeft == null)
		{
			
			Texture texBtnNormal  = Resources.Load(ResList_StoryBoard.Path_Arrow_BtnSel_Back_Normal)  as Texture;
			Texture texBtnSelect  = Resources.Load(ResList_StoryBoard.Path_Arrow_BtnSel_Back_Select)  as Texture;
			
			float posX   = 10 * ratioWidth;
			float posY   = btnFooter.btnLeft.rect.y - height;

			btnArrowLeft = new CustomButton(new Rect(posX, posY, width, height));
			
			btnArrowLeft.SetRes(texBtnNormal, texBtnSelect, texBtnSelect, texBtnNormal);
			btnArrowLeft.pushedCallBackFunc = this.LeftArrowPushed;
			btnArrowLeft.animeFinenessForAlpha = 20;
			btnArrowLeft.depth = 1100;
			btnArrowLeft.alphaColor = (cardList.selectIndex > 0) ? 1.0f : 0.0f;
			// The back arrow uses the next and previous textures and is rotated 180 degrees.
			btnArrowLeft.rotAngle = 180.0f;
			btnArrowLeft.Disp();
			btnArrowLeft.ResetAnimeForAlpha();
		}
		
		
		if(btnArrowLeft != null)
		{
			btnArrowLeft.alphaColor = (cardList.selectIndex > 0) ? 1.0f : 0.0f;
			btnArrowLeft.selectLocked = (flgShowConfirmForBack || cardList.IsFrick) ? true : false;
			btnArrowLeft.Disp();
		}
	}

	public void RightArrowPushed(int index)
	{
		// This changes the selection on the card list directly. The page dots pick it up on the
		// next DispTenTenTen pass.
		cardList.selectIndex++;
		AudioPlaySeForSlide( 1 );
	}

	public void LeftArrowPushed(int index)
	{
		cardList.selectIndex--;
		AudioPlaySeForSlide( -1 );
	}
	public void AudioPlaySeForSlide( int index )
	{
		Global.SePlayOneShot( "AudioSe" , audioSlide );
	}
	
	/// <summary>
	/// カードリスト表示
	/// </summary>
	private Boolean DispCards()
	{
		if(cardList == null)
		{
			// These locals hide the ratioWidth and ratioHeight used elsewhere. The cards are sized
			// with GetWidthOfScreenRatio instead.
			float ratioWidth  = Global.GetWidthOfScreenRatio(true);
			float ratioHeight = Global.GetHeightOfScreenRatio(true);
			
			float width  = 620*ratioWidth;
			float height = 706*ratioHeight;
			
			// Each card is one card width plus a 150-unit gap from the next, both scaled.
			float space = 150*ratioWidth + width;

			float posY = 0 * ratioHeight;

			// 昇華チェック
			float x = GetCollectionPercent();
			// At exactly 100 percent, the COMPLETE item is saved once. The state check keeps later
			// visits from registering it again.
			if ( x == 100 ) {
				if ( SaveManager.GetItemGetState ( 1, ITEM_OBJ_TYPE.COMPLETE, 0 ) == 0 ) {
					// 登録
					SaveManager.SetForItemState ( ITEM_OBJ_TYPE.COMPLETE );
				}
			}

			// The rect's x and y are the screen centre, not a top-left corner.
			cardList = new StoryCastList(new Rect(Screen.width/2f, Screen.height/2f + posY, width, height), space);
			cardList.depth = 100;
			cardList.animeFineness = 10;
			cardList.animeFinenessForAlpha 		= 20;
			cardList.animeFinenessForScale 		= 40;
			cardList.animeEarlyFinishForAlpha 	= 10;

			cardList.delegatePageChangeFunc = this.AudioPlaySeForSlide;

			cardList.pushedCallBackFunc = this.PushCastName;
						

			valItemMax = StoryCastInfo.CountFromPageGroup;

			// Cards are numbered from 1, and every card gets the same collection percent. A count
			// of 0 adds no cards.
			for (int i = 1; i <= valItemMax; i++) {
				string backgroundPath = string.Empty;

				float width_ = 620 * ratioWidth;
				float height_ = 706 * ratioHeight;

				Rect rect_ = new Rect(0, 0, width_, height_);
				cardList.AddCard(backgroundPath, rect_, i, x);
			}

			cardList.Disp();

			// Returns true only on the pass that builds the list. Later passes return false.
			return true;
		}
		
		if(cardList != null)
		{
			cardList.selectLocked = (flgShowConfirmForBack || Global.showLoading) ? true : false;
			cardList.Disp();
		}

		return false;
	}

	public void PushCastName( int index )
	{
		// Index 0 is ignored, so it neither plays a sound nor changes scene.
		if ( index == 0 ) {
			return;
		}

		Global.SePlayOneShot( "AudioSe" , this.audioButtonPushed );

		Debug.Log("index " + index);
		// The selected card index becomes the episode group that the StoryBoardCharacter scene
		// opens with.
		Global.episodeGroup = index;

		// Setting showLoading locks the footer, the cards and the page dots until the scene
		// changes.
		Global.showLoading = true;
		NextScreen("StoryBoardCharacter", GL_FADE_TYPE.NORMAL, Global.fadeDuration);

	}

	/// <summary>
	/// タイトル表示
	/// </summary>
	private void DispTitle()
	{
		if(sprTitle == null)
		{			float width  = ResList_StoryBoard.Path_Title_w * ratioWidth;
			float height = ResList_StoryBoard.Path_Title_h * ratioHeight;
			
			sprTitle = new Sprite(ResList_StoryBoard.Path_Title);
			sprTitle.rect = new Rect(Screen.width/2 - width/2, 0, width, height);
			sprTitle.scaleMode = ScaleMode.StretchToFill;
		}
		
		if(sprTitle != null)
		{
			sprTitle.Disp();
		}
	}

	private void DispTenTenTen()
	{
		// The page indicator is sized and placed from the arrow rects, so it waits until both
		// arrows exist.
		if(btnArrowRight == null || btnArrowLeft == null)
		{
			return;
		}
		
		if(pageIndex == null)
		{
			// The width grows with the card count: 20 scaled units per card, so 11 cards give 220.
			float width  = 20 * ratioWidth * cardList.Count;
			// Both arrows share a y and a height, so this reduces to 10 times ratioHeight. The
			// strip starts 10 scaled units above the arrows' bottom edge.
			float height = (btnArrowRight.rect.y + btnArrowRight.rect.height) - (btnArrowLeft.rect.y + btnArrowLeft.rect.height - 10 * ratioHeight);
			float posY = btnArrowLeft.rect.y + btnArrowLeft.rect.height - 10 * ratioHeight;
			
			pageIndex = new TenTenTen(new Rect(Screen.width/2f - width/2, posY, width, height), valItemMax, this.SetPageSkip, 40);
		}
		
		if(pageIndex != null)
		{
			pageIndex.selectIndex = cardList.selectIndex;
			pageIndex.selectLocked = (Global.showLoading || flgShowConfirmForBack) ? true : false;

			// A single page shows no dots.
			if ( valItemMax > 1 ) {
				pageIndex.Disp();
			}

		}
	}

	private void DispAchievement()
	{
		if ( storyNumber == null ) {
			float width  = 150 * ratioWidth;
			float height = 46 * ratioHeight;
			float posX   = 220 * ratioWidth;
			
			float x = ( Screen.width / 2 - width / 2 ) + posX;
			float y = ( Screen.height / 2 - height / 2 ) + 290 * ratioHeight;
			
			storyNumber = new StoryNumber( new Rect (x, y, width, height));

			// The percent is truncated to an int once, when the widget is built. Later changes in
			// this instance are not shown.
			int valItem = (int)GetCollectionPercent();
			storyNumber.number = valItem;
			storyNumber.depth = 100000;
		}
		
		if(storyNumber != null)
		{
			storyNumber.Disp();
		}
	}

	private void SetPageSkip(int index)
	{
		// Jumping from a dot sets the carousel selection directly. The dots then read it back next
		// pass through DispTenTenTen.
		cardList.selectIndex = index;
	}

	/// <summary>
	/// 戻る確認
	/// </summary>
	private void ShowConfirmForBack()
	{
		flgShowConfirmForBack = (flgShowConfirmForBack) ? false : true;

		if(confirmMenuBack != null){
			confirmMenuBack.selectLocked = false;
		}
	}
	
	private void DispConfirmMenuForBack()
	{
		
		if(!flgShowConfirmForBack)
		{
			// Dropping the menu means it is rebuilt fresh, unlocked and reset, each time the flag
			// turns on.
			confirmMenuBack = null;
			return;
		}
		if(confirmMenuBack == null)
		{
			float widthWin  = ResList_StoryBoard.Path_Back_w * ratioWidth;
			float heightWin = ResList_StoryBoard.Path_Back_h * ratioHeight;
			
			float widthBtn  = ResList_StoryBoard.Message_SelBtn_Select_w * ratioWidth;
			float heightBtn = ResList_StoryBoard.Message_SelBtn_Select_h * ratioHeight;
			
			float textOffsetX = 0;		// テキスト位置
			float textOffsetY = heightWin + ( 0 * ratioHeight);
			
			float posX = (Screen.width - widthWin)/2;
			float posY = (Screen.height - heightWin)/2 - (heightBtn*1)/2;
			
			Rect rectWin = new Rect(posX, posY, widthWin, heightWin);
			Rect rectBtn = new Rect(textOffsetX, textOffsetY, widthBtn, heightBtn); // テキスト

			string message = ResList_StoryBoard.Message_Back_Game;
			confirmMenuBack = new ConfirmMenu(ResList_StoryBoard.Path_Back, rectWin, rectBtn, true, message);
			confirmMenuBack.delegateFirstPushedFunc = this.FirstPushedForSelect;
			confirmMenuBack.pushedCallBackFunc = this.SelectConfirmForBack;
			confirmMenuBack.scaleWidthForText  = ratioWidth;
			confirmMenuBack.scaleHeightForText = ratioHeight;
			
			// This is half of the remaining space in half the window. For example, a window width
			// of 600 and a button width of 200 give 50. The cancel button sits at twice this
			// offset, 100.
			confirmMenuBack.offsetPosForWidth  = ((widthWin/2) - widthBtn)/2;
			confirmMenuBack.offsetPosForHeight = -(heightWin/2) + ((heightWin/2) - heightBtn)/2;
			confirmMenuBack.textOffsetPosition = new Vector2(0, -(heightWin/4) + 30 * ratioHeight);
			
			string texBtnNormal = ResList_StoryBoard.Message_SelBtn_Normal;
			string texBtnSelect = ResList_StoryBoard.Message_SelBtn_Select;

			string textForAgree = ResList_StoryBoard.Message_Back_Ok;
			string textForCancel = ResList_StoryBoard.Message_Back_Cancel;
			
			confirmMenuBack.AddButton(0, texBtnNormal, texBtnSelect, texBtnSelect, texBtnNormal, new Vector2(0, 0), textForAgree);
			// Button ids 0 and 1 are passed back to SelectConfirmForBack and FirstPushedForSelect
			// as agree and cancel.
			confirmMenuBack.AddButton(1, texBtnNormal, texBtnSelect, texBtnSelect, texBtnNormal, new Vector2(confirmMenuBack.offsetPosForWidth*2, 0), textForCancel);
		}
		
		if(confirmMenuBack != null)
		{
			confirmMenuBack.Disp();
		}
	}

	private void SelectConfirmForBack(int index)
	{
		// 0 leaves for MainGame. Any other index only closes the dialog, and
		// DispConfirmMenuForBack then discards the menu on the next pass.
		if(index == 0){
			Global.showLoading = true;
			NextScreen("MainGame", GL_FADE_TYPE.NORMAL, Global.fadeDuration);
		}else{
			flgShowConfirmForBack = false;
		}
	}

	public float GetCollectionPercent()
	{
		// Item groups 2 to 6 are counted from saved progress, capped below at 0, against the
		// number of episodes in each entry's group.
		ArrayList itemStates = new ArrayList ();
		
		// チェックのリスト番号(前後の関係や値の決め方はStoryInfoを参照のこと)
		// クリアランクキャラ
		itemStates.Add ( 2 );
		itemStates.Add ( 3 );
		itemStates.Add ( 4 );
		itemStates.Add ( 5 );
		itemStates.Add ( 6 );
		
		int all = 0;
		int allMax = 0;
		
		foreach (int idx in itemStates) {
			ITEM_OBJ_TYPE itemObjType = (ITEM_OBJ_TYPE)idx;
			
			int cnt = StoryCastInfo.GetCountFromItemGroup(idx);
			for ( int i = 0; i < cnt; i ++ ) {
				GetItemState st = new GetItemState();
				st.itemObjType	= itemObjType;
				
				st.cnt = SaveManager.GetItemGetState( 0, itemObjType, i );
				if ( st.cnt < 0 ) {
					st.cnt = 0;
				}
				
				// エピソードグループ
				Hashtable hashTable = StoryCastInfo.GetInfoFromItemGroupAndSubIndex( idx, i );
				// Each entry's "episodeGroup" must be a numeric string. A missing key gives null
				// to int.Parse, which throws.
				int episodeGroup = int.Parse ( hashTable [ "episodeGroup" ] as String );
				
				// 公開されているエピソード数(音声よりカウント)B
				ArrayList arrList = StoryEpisodeInfo.GetInfoFromGroup ( episodeGroup );
				st.cntMax = arrList.Count;
				
				// 100%かどうか
				st.complete = ( st.cnt >= st.cntMax ) ? true : false;
				
				all += st.cnt;
				allMax += st.cntMax;
			}
		}

		// レベルボーナス
		itemStates = null;
		// Level-bonus groups 100 to 102 have no saved count. Progress is derived from Global.level
		// instead.
		itemStates = new ArrayList ();
		itemStates.Add (100);
		itemStates.Add (101);
		itemStates.Add (102);

		foreach (int idx in itemStates) {
			ITEM_OBJ_TYPE itemObjType = (ITEM_OBJ_TYPE)idx;

			int cnt = StoryCastInfo.GetCountFromItemGroup( idx );
			for ( int i = 0; i < cnt; i ++ ) {
				int releaseCount = 0;
				GetItemState st = new GetItemState();
				st.itemObjType	= itemObjType;
				
				// エピソードグループ
				Hashtable hashTable = StoryCastInfo.GetInfoFromItemGroupAndSubIndex( idx, i );
				int episodeGroup = int.Parse ( hashTable [ "episodeGroup" ] as String );
				
				// 公開されているエピソード数(音声よりカウント)B
				ArrayList arrList = StoryEpisodeInfo.GetInfoFromGroup ( episodeGroup );
				st.cntMax = arrList.Count;

				// レベルアンロックにより開放するエピソードが増えた為、html件数に基づき3回に1回では全クリできなくなった。
				// 以下2つから、Global.levelをチェックする
				int x = 0;
				// Each episode whose releaseLevel is at or below Global.level adds 3. For example,
				// with 4 episodes and 2 unlocked, cnt is 6 and cntMax is 4, so one entry can add
				// more than its maximum.
				foreach ( Hashtable table in arrList )
				{
					int y = int.Parse ( table[ "releaseLevel" ] as String );
					
					// 解放レベルに達していたら加算
					if ( Global.level >= y ) {
						x += 3;
					}
				}
				st.cnt = x;

				// 100%かどうか
				st.complete = ( st.cnt >= st.cntMax ) ? true : false;
				
				all += st.cnt;
				allMax += st.cntMax;
				
			}
		}

		// This is the overall ratio as a percent, divided by Global.fallItemMax. For example, all
		// 30 and allMax 60 give 50 divided by fallItemMax. Update and DispCards compare the result
		// to exactly 100.
		return (float)all / (float)allMax * 100.0f / Global.fallItemMax;
	}


}
