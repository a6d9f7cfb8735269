/*
 * Shows a grid of 10 item types by 4 sub-items, each cell holding the item image, a badge that is
 * visible only when the saved count is above zero, and the count clamped to 99, plus one level
 * digit per type. Pressing a held item opens a dialog that trades one of it for 10 coins. Each
 * list of sprites is built lazily inside OnGUI from save data and then redrawn every frame.
 * AgainDisp nulls the data-driven lists so the next frame rebuilds them. Two flags gate input:
 * mInitRealization keeps items inert until the first-run dialog is accepted, and mConfurm marks an
 * open exchange dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Realization : CommonObject 
{
	//--------------------------------------------------
	//  定数
	//--------------------------------------------------
	public const int MAX_TYPE 		= 10;
	/// <summary>
	/// Sub-items per type, i.e. columns per row; with MAX_TYPE this gives the 40 cells that
	/// mSpItem, mSpBat and mSpItemNum hold in the same row-major order (index = type row * 4 +
	/// column).
	/// </summary>
	public const int MAX_SUB_INDEX	= 4;
	
	//--------------------------------------------------
	//  Global
	//--------------------------------------------------
	public	Texture		texBtnLeftNormal;		//戻るボタンのノーマル時画像
	public	Texture		texBtnLeftHighlight;	//戻るボタンのフォーカス時画像
	public	Texture		texBtnLeftSelect;		//戻るボタンの押下時画像
	public	Texture		texBtnLeftDisable;		//戻るボタンの無効時画像
	
	public 	AudioClip 	audioButtonPushed;
	public 	AudioClip 	mAudioCansel;
	public 	AudioClip 	mAudioBuy;
	
	//--------------------------------------------------
	//  変数
	//--------------------------------------------------
	Sprite 					mSprBG;
	Sprite 					mSprTitle;
	Sprite 					mSprWindow;
	
	/// <summary>
	/// Count shown inside the exchange dialog; built and cleared together with mConfirmMenu.
	/// </summary>
	SpItemNumber 			mDialogSpNum;
	
	ConfirmMenu				mConfirmMenu;
	
	ConfirmMenu				mConfirmInit;
	
	List<Sprite> 			mSpItem;					//項目スプライト(10×4つの40個ですね)
	/// <summary>
	/// Parallel to mSpItem at the same index; each entry maps a cell to "type" (ITEM_OBJ_TYPE value
	/// 50 + row) and "subType" (column), which is how SpItemPush turns a pressed index back into an
	/// item.
	/// </summary>
	List<Hashtable> 		mSpIndex;
	List<SpItemNumber> 		mSpItemNum;				//所持数スプライト(40コ分）
	List<Sprite> 			mSpLevel;					//Lvスプライト(10個分）
	List<Sprite>			mSpBat;						//開放しているか否かバッジ（40個分あります）
	
	/// <summary>
	/// Extra sprites drawn over the exchange dialog (item image, ×, level labels, text images);
	/// null whenever no dialog is open.
	/// </summary>
	List<Sprite>			mDialogDispList;
	
	/// <summary>
	/// ITEM_OBJ_TYPE value (50..59) and column of the item whose dialog is open; -1 until the first
	/// press.
	/// </summary>
	int 					mSpType 		= -1;
	int						mSpSubtype		= -1;
	
	//リソース情報のリスト
	ArrayList 				mResList 		= null;
	
	/// <summary>
	/// Set by SpItemPush and cleared by RealizationPush; while true, further item presses are
	/// ignored and DispConfirmMenu keeps its dialog.
	/// </summary>
	bool					mConfurm		= false;				//確認ウィンドウ表示中フラグ(項目が押されたら)
	
	/// <summary>
	/// Set by DebugLevelUp so that Update rebuilds the level, badge and count sprites on the next
	/// frame.
	/// </summary>
	bool					mDebugFlag		= false;
	
	
	
	/// <summary>
	/// Loaded from SaveManager.initMagicalPrize in Start; while false the first-run dialog is shown
	/// and item presses are ignored.
	/// </summary>
	bool					mInitRealization	= false;			//表示するかのフラグはセーブデータに記録してあり、初回のみtrue
	
	//--------------------------------------------------
	//  フッター
	//--------------------------------------------------
	FooterButtons 	mFooter;
	
	//--------------------------------------------------
	//  StartとUpdateは
	//--------------------------------------------------
	void Start() 
	{
		//リソーステーブルの取得
		mResList 			= RealizationRes.GetInfoFromGroup(0);
		
		//初期化ダイアログ表示の1回きりかどうかを
		mInitRealization	= SaveManager.initMagicalPrize;
	
	}
	
	void Update() 
	{
		//デバッグでレベルを上げたら表示を更新
		if( Debug.isDebugBuild == true && mDebugFlag == true ){
			// Rebuild is deferred to Update rather than done inside the press callback, which runs
			// while mSpLevel is being iterated in SpLevelDisp.
			AgainDisp( );
			
			mDebugFlag = false;
		}
	}
	
	//--------------------------------------------------
	//  GUI
	//--------------------------------------------------
	void OnGUI()
	{
		if (Global.IsInit()) 
		{
			Global.SetupForInit();
			// ここでセットアップが完了
		}
		
		// One-time setup of screen ratio and fonts, done before any sprite below reads ratioWidth
		// or ratioHeight.
		if (IsInit()) 
		{
			GC_Memory();
			
			SetScreenRatioForShare();
			
			SetFontForShare();
		}
		
		// Every Disp call of this frame happens between Clear and Render.
		SpriteRender.Clear();
		
		DispBG();
		DispTitle();
		DispWindow();
		
		SpLevelDisp();
		
		
		
		FooterDisp();
		
		// Keep this order: SpBatDisp positions badges from mSpItem rects, and SpItemNumDisp
		// positions counts from mSpBat rects, so each list must exist before the next one is
		// built.
		SpItemDisp();
		SpBatDisp();
		SpItemNumDisp();
		
		// The two dialogs come last, after the grid and footer.
		DispConfirmMenu();
		DispConfirmInit();
		
		SpriteRender.Render();
	}
	
	/// <summary>
	/// なにか修正したので、再度表示する際に実行するリフレッシュ
	/// </summary>
	void AgainDisp( )
	{
		// Only the data-driven lists are dropped; mSpItem and mSpIndex stay, since item images and
		// positions do not depend on save data.
		mSpLevel.Clear( );
		mSpItemNum.Clear( );
		
		mSpLevel 	= null;
		mSpItemNum 	= null;
		// With mSpBat null, SpBatDisp rebuilds it before SpItemNumDisp reads it in the same frame.
		mSpBat		= null;
	}
	
	
	/// <summary>
	/// MagicalPrize：BG画像の表示
	/// </summary>
	void DispBG()
	{
		if( mSprBG == null ){
			// Base size 640×1280 scaled by the screen ratio, then centered on screen; the rect is
			// fixed at creation and not recomputed afterwards.
			float w = 640 * Global.GetWidthOfScreenRatioRev( true );
			float h = 1280 * Global.GetHeightOfScreenRatioRev( true );
		
			//真ん中に寄せたので、ずれを修正する
			float x = Screen.width/2 - w/2;
			float y = Screen.height/2 - h/2;
		
			mSprBG = new Sprite( "Texture/Realization/mp_bg" );
		
			mSprBG.rect = new Rect( x, y, w, h );
		
			mSprBG.scaleMode = ScaleMode.StretchToFill;
		}
		
		if( mSprBG != null ){
			mSprBG.Disp( );
		}
	}
	
	/// <summary>
	/// MagicalPrize：タイトル画像の表示
	/// </summary>
	void DispTitle()
	{
		if( mSprTitle == null ){
			
			float w = 640 * ratioWidth;
			float h = 112 * ratioHeight;
			
			//中央に合わせる
			float x = Screen.width/2 - w/2;
			// Centered, then moved up by 430 scaled units so the title sits above the window.
			float y = Screen.height/2 - h/2 - 430 * ratioHeight;
			
			mSprTitle = new Sprite( "Texture/Realization/mp_title" );
			
			mSprTitle.rect = new Rect( x, y, w, h );
			
			mSprTitle.scaleMode = ScaleMode.StretchToFill;
		}
		
		if( mSprTitle != null ){
			mSprTitle.Disp( );
		}
	}
	
	/// <summary>
	/// MagicalPrize：ウィンドウ画像の表示
	/// </summary>
	void DispWindow()
	{
		if( mSprWindow == null ){
			float w = 640 * ratioWidth;
			float h = 760 * ratioHeight;
			
			//中央に合わせる
			float x = Screen.width/2 - w/2;
			float y = Screen.height/2 - h/2;
			
			mSprWindow = new Sprite( "Texture/Realization/mp_main" );
			
			mSprWindow.rect = new Rect( x, y, w, h );
			
			mSprWindow.scaleMode = ScaleMode.StretchToFill;
		}
		
		if( mSprWindow != null ){
			mSprWindow.Disp( );
		}
	}
	
	/// <summary>
	/// MagicalPrize：ウィンドウ内、右端のレベル表示処理(セーブデータよりこの画像が取得できた数を記録していく)
	/// </summary>
	void SpLevelDisp()
	{
		// One level digit per type, built once; the texture path embeds the current level, so a
		// level change shows only after AgainDisp nulls this list.
		if( mSpLevel == null ){
			mSpLevel = new List<Sprite>();
			
			float w = 30 * ratioWidth;
			float h = 46 * ratioHeight;

			//マージンを3つの分だけ負数で補正する(10/3の繰り上がり=3)
			float x = Screen.width/2 - w/2 - 3 * 30 * ratioWidth;
			float y = Screen.height/2 - h/2;
		
			//位置調整に１次元を使う、２つ並んでいたら１次元上げることにするから、x座標はそのままになるようにする
			float work_y = -340 * ratioHeight;
		
			for( int ii = 0; ii < MAX_TYPE; ii++ ){
				// Row ii maps to item type 50 + ii, the same mapping used for the item grid.
				int level 		= Global.GetSpecialAbilityLevel( (ITEM_OBJ_TYPE)( 50 + ii ) );
				
				string path 	= "Texture/Common/Number/mp_level_no_" + level;
				Sprite spj 		= new Sprite( path );
				
				spj.rect = new Rect( x, y + work_y, w, h );
			
				spj.scaleMode = ScaleMode.StretchToFill;
				
				if( Debug.isDebugBuild == true ){
					spj.pushedCallBackFunc = DebugLevelUp;
				}
				
				// Rows come in pairs: the step is 57 after an even row and 94 after an odd row, so
				// work_y runs -340, -283, -189, -132, -38…, close to the 60/90 spacing of the item
				// rows.
				if( ii % 2 == 0 ){
					work_y += 57 * ratioHeight;	
				}else{
					work_y += 94 * ratioHeight;
				}
				
				mSpLevel.Add( spj );
			}
		}
		
		if( mSpLevel != null ){
			int index = 0;
			
			foreach( Sprite spj in mSpLevel ){				
				//デバッグの時だけ、押したらレベルをインクリメント
				if( Debug.isDebugBuild == true ){
					// index counts only in debug builds, where it is passed to DebugLevelUp as the
					// row number.
					spj.UpdatePush( spj.rect, index );
				
					index++;
				}
				
				spj.Disp( );
			}
		}
	}
	
	/// <summary>
	/// MagicalPrize：デバッグの時だけ、押したらレベルをインクリメント
	/// </summary>
	void DebugLevelUp( int index )
	{
		if( Debug.isDebugBuild == true ){
			
			// index is the level row, so row 0 maps to type 50.
			ITEM_OBJ_TYPE itemtype = (ITEM_OBJ_TYPE)( index + 50 );
			
			// Adds one to the held count of every sub-item of that type, which can also change its
			// level.
			for( int ii = 0; ii < MAX_SUB_INDEX; ii++ ){
				int magicNum = SaveManager.GetSpecialItemGetState( 0, itemtype, ii );
			
   				magicNum++;
			
				SaveManager.SetSpecialItemGetState( 0, itemtype, ii, magicNum );
			}

			mDebugFlag = true;
		}
	}
	
	/// <summary>
	/// MagicalPrize：タブレットを開放しているか保証の印の表示
	/// </summary>
	void SpBatDisp()
	{
		// Built from mSpItem, so SpItemDisp must have run first; count walks the same row-major
		// order.
		if( mSpBat == null ){
			mSpBat = new List<Sprite>();
			
			float w = 42 * ratioWidth;
			float h = 40 * ratioHeight;
			
			int count = 0;
			
			for( int ii = 0; ii < MAX_TYPE; ii++ ){
				for( int jj = 0; jj < MAX_SUB_INDEX; jj++ ){
					Sprite spj 	= mSpItem[count];
					
			 		// Badge placed 30 scaled units right of its item, at the same top.
			 		float x 	= spj.rect.x + 30 * ratioWidth;
					float y 	= spj.rect.y - 0 * ratioHeight;
					
					// Texture varies by column only (mp_bat_00..mp_bat_03).
					string path = "Texture/Realization/mp_bat_0" + jj;
					
					Sprite spjWork = new Sprite( path );
					spjWork.rect = new Rect( x, y, w, h );
					
					spjWork.scaleMode = ScaleMode.StretchToFill;
					
					int magicNum = SaveManager.GetSpecialItemGetState( 0, (ITEM_OBJ_TYPE)( ii + 50 ), jj );
					
					//1以上ならちゃんと画像を表示してあげる
					if( magicNum <= 0 ){
						// Built but fully transparent when the saved count is zero or negative, so
						// the list always keeps 40 entries aligned with mSpItem.
						spjWork.alphaColor = 0;
					}
					
					mSpBat.Add( spjWork );
					
					count++;
				}
			}
		}
		
		if( mSpBat != null ){			
			foreach( Sprite spj in mSpBat ){				
				spj.Disp( );
			}
		}
	}
	
	/// <summary>
	/// MagicalPrize：開放しているか＆数、データよりセーブ後にチケが増えたら、数値がふえる
	/// </summary>
	void SpItemNumDisp()
	{
		if( mSpItemNum == null ){
			mSpItemNum = new List<SpItemNumber>();
			
			float w 	= 40 * ratioWidth;
			float h 	= 30 * ratioHeight;
			
			int spNumCount = 0;
			
			for( int ii = 0; ii < MAX_TYPE; ii++ ){
				for( int jj = 0; jj < MAX_SUB_INDEX; jj++ ){
					
					int testNum 	= SaveManager.GetSpecialItemGetState( 0, (ITEM_OBJ_TYPE)( ii + 50 ), jj );
					
			 		// Each count is centered on its badge: badge center minus half the 40×30 box,
			 		// plus 3 scaled units on both axes (both using ratioWidth).
			 		Sprite spjBat = mSpBat[spNumCount];
					
					float x = spjBat.rect.x + spjBat.rect.width - spjBat.rect.width/2 - w/2 + 3 * ratioWidth;
			 		float y = spjBat.rect.y + spjBat.rect.height - spjBat.rect.height/2 - h/2+ 3 * ratioWidth;
					
					SpItemNumber sp = new SpItemNumber( new Rect( x, y, w, h ), false, false );
					
					// Display clamps at 99; the saved value is unchanged.
					if( testNum >= 99 ){
						testNum = 99;
					}
					
					sp.number 		= testNum;
					
					//数表示
					if( testNum <= 0 ){
						// Counts of zero or less stay in the list but are made transparent,
						// keeping indices aligned.
						sp.alphaColor 	= 0.0f;
					}
					
					mSpItemNum.Add( sp );
					
					spNumCount++;
				}
			}
		}
		
		if( mSpItemNum != null ){			
			foreach( SpItemNumber spNum in mSpItemNum ){				
				spNum.Disp( );
			}
		}
	}
	
	/// <summary>
	/// MagicalPrize：フッター
	/// </summary>
	void FooterDisp( )
	{
		if( mFooter == null ){
			mFooter = new FooterButtons();//フッター
			
			mFooter = new FooterButtons();
			
			mFooter.SetLeftButton( texBtnLeftNormal,
				texBtnLeftHighlight,
				texBtnLeftSelect,
				texBtnLeftDisable,
				string.Empty );
				
			// 戻るボタンにフックを追加
			mFooter.btnLeft.hardKeyType = GL_HARD_KEY_TYPE.BACK;
			
			mFooter.btnLeft.delegateFirstPushedFunc = FirstPushedForCommon;
		}
		
		if (mFooter != null) 
		{
			// Footer input is locked while a loading screen is shown, which covers the frames
			// after the back button has set showLoading.
			mFooter.selectLocked = (Global.showLoading == true) ? true : false;
			mFooter.Disp( );
			
			if (mFooter.btnLeft.IsAction( ) == true) 
			{
				// Triggered by the footer's left button, which also answers the hardware back key.
				SelectConfirmForBack( 0 );
			}
		}
	}
	
	/// <summary>
	/// MagicalPrize：FirstPushedに渡すチュートリアルダイアログ押下
	/// </summary>
	void FirstPushedForCommon( int index )
	{
		// Index 0 plays the push sound; any other index plays the cancel sound.
		if( index == 0 ){
			Global.SePlayOneShot( "AudioSe", audioButtonPushed, false, 1.0f );
		}else{
			Global.SePlayOneShot( "AudioSe", mAudioCansel, false, 1.0f );	
		}
	}
	
	/// <summary>
	/// MagicalPrize：FirstPushedに渡す項目押下
	/// </summary>
	void FirstPushedForSpItem( int index )
	{
		Global.SePlayOneShot( "AudioSe", audioButtonPushed, false, 1.0f );	
	}

	void SelectConfirmForBack( int index )
	{
		// Set before the transition so the footer locks on the next frame and cannot trigger a
		// second scene change.
		Global.showLoading = true;
		// メインゲームに遷移
		NextScreen("MainGame", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
	
	}

	/// <summary>
	/// MagicalPrize：指定したシーンへ移動する際のコールバック
	/// </summary>
	void SceneChangeNotification()
	{
		
	}
	
	/// <summary>
	/// MagicalPrize：項目情報の記録と表示
	/// </summary>
	void SpItemDisp()
	{
		// Built once from mResList, so Start must have loaded it; mResList needs at least MAX_TYPE
		// Hashtable entries with keys jemResPath0..jemResPath3.
		if( mSpItem == null ){
			mSpItem 	= new List<Sprite>();
			mSpIndex	= new List<Hashtable>();
			
			float w = 64 * ratioWidth;
			float h = 64 * ratioHeight;
			
			float x = Screen.width/2 - w/2;
			float y = Screen.height/2 - h/2;
			
			//位置調整に１次元を使う、２つ並んでいたら１次元上げることにするから、幅減らし、ｙ記録する
			float work_w 	= -40 * ratioWidth;
			// Columns start 40 scaled units left of the centered x and step 90 (offsets -40, 50,
			// 140, 230); rows start at -340 and step 60 after an even row and 90 after an odd row,
			// giving -340, -280, -190, -130…
			float work_h 	= -340 * ratioHeight;
			
			for( int ii = 0; ii < MAX_TYPE; ii++ )
			{
				//プレハブ名取得
				Hashtable resInfo			= mResList[ii] as Hashtable;
				
				// Fixed at 4, matching MAX_SUB_INDEX used by the badge and count loops.
				for( int jj = 0; jj < 4; jj++ ){			
					//そのプレハブのパスを取得
					string resPath = resInfo[ "jemResPath" + jj ] as string;
					
					Sprite sp = new Sprite( resPath );
				
 					sp.rect 		= new Rect( x + work_w, y + work_h, w, h );
 
					sp.scaleMode 	= ScaleMode.StretchToFill;
					
					//タッチしたら、インデックス返す
					sp.pushedCallBackFunc = SpItemPush;
					
					Hashtable hashWorkIndex = new Hashtable();
					
					// Stores the ITEM_OBJ_TYPE value, not the row; DispConfirmMenu subtracts 50 to
					// get back to the mResList row.
					hashWorkIndex[ "type" ] 	= ii + 50;
					hashWorkIndex[ "subType" ] 	= jj;
					
					mSpIndex.Add( hashWorkIndex );
					
					mSpItem.Add( sp );
					
					work_w += 90 * ratioWidth;
				}
				
				// Reset so every row starts from the same left column.
				work_w = -40 * ratioWidth;
				
				if( ii % 2 == 0 ){
					work_h += 60 * ratioHeight;	
				}else{
					work_h += 90 * ratioHeight;
				}
			}
		}
		
		if( mSpItem != null )
		{
			int index = 0;
			
			foreach( Sprite spj in mSpItem )
			{				
				spj.Disp( );
				// index follows list order, so cell (row, column) reports row * 4 + column to
				// SpItemPush.
				spj.UpdatePush( spj.rect, index );
				
				index++;
			}
		}
	}
	
	/// <summary>
	/// MagicalPrize：押されたら項目に応じた確認ダイアログ表示
	/// </summary>
	void SpItemPush( int index )
	{
		// Presses are ignored until the first-run dialog has been accepted.
		if( mInitRealization == false ){
			return;	
		}
		
		// Ignored while a dialog is open, so the selected type and sub-item cannot change under
		// it.
		if( mConfurm == true ){
			return;
		}
		
		FirstPushedForSpItem( 0 );
		
		Hashtable checkInfo = mSpIndex[ index ] as Hashtable;
		
		// Set before mConfurm, because DispConfirmMenu reads both on the next frame to build the
		// dialog.
		mSpType 		= (int)checkInfo[ "type" ];
		mSpSubtype		= (int)checkInfo[ "subType" ];
		
		mConfurm		= true;
	}
	
	/// <summary>
	/// Shows the first-run notice until it is accepted; once mInitRealization is true the menu is
	/// dropped and never rebuilt in this scene.
	/// </summary>
	void DispConfirmInit()
	{
		//falseならなにもしなくて良い、trueなら初回だからダイアログを表示する
		if( mInitRealization == true ){
			mConfirmInit = null;
			return;
		}
		
		if(mConfirmInit == null)
		{
			
			//背景横幅
			float backWidth 		= ( ResList_Realization.Path_Realization_w ) * ratioWidth;
			
			float backHeight 		= ( ResList_Realization.Path_Realization_h ) * ratioHeight;
			
			//かくにんボタンの横幅
			float buttonWidth 		= ( ResList_Realization.Path_SelBtn_Select_w ) * ratioWidth;
			
			//かくにんボタン高さ
			float buttonHeight 		= ( ResList_Realization.Path_SelBtn_Select_h ) * ratioHeight;
			
			
			//ダイアログのベースの背景のリソース読み込むので、確認ダイアログを中央よせしないで、こっちのダイアログ中央によせる
			//確認ダイアログ列挙
			float dialogOffsetX 	= 0 * ratioWidth;
			float dialogOffsetY 	= ( backHeight + 0 * ratioHeight );
			
			float offsetPosX 		= 0;
			float offsetPosY 		= 0;
			
			Rect infoBoundingBox 	= new Rect( offsetPosX, offsetPosY, backWidth, backHeight );
			
			Rect dialogDisp 	= new Rect( dialogOffsetX, dialogOffsetY, buttonWidth, buttonHeight );
			
			string message 			= ResList_Common.Message_Realization_Init;
			
					
			//ダイアログベース
			mConfirmInit = new ConfirmMenu( ResList_Realization.Path_Realization,
				infoBoundingBox,
				dialogDisp,
				true,
				message );
			
			mConfirmInit.pushedCallBackFunc = InitDialogCall;
			
			mConfirmInit.scaleWidthForText 		= ratioWidth;
			mConfirmInit.scaleHeightForText 	= ratioHeight;
			
			//位置を調節
			mConfirmInit.offsetPosForWidth 		= ( backWidth - buttonWidth )/2;
			// Only arithmetic is shown here: with backHeight 400 and buttonHeight 80 this is -200
			// + (200 - 80)/2 = -140.
			mConfirmInit.offsetPosForHeight 	= -( backHeight/2 ) + ( backHeight/2 - buttonHeight )/2;
			
			mConfirmInit.textOffsetPosition = new Vector2( 0, -( backHeight/4 ) + ( 30 * ratioHeight ) );
			
			string btnNormal		= ResList_Download.Path_SelBtn_Normal;
			string btnSelect		= ResList_Download.Path_SelBtn_Select;
			
			//ボタン配置
			mConfirmInit.AddButton( 0, 
				btnNormal,
				btnSelect,
				btnSelect,
				btnNormal,
				//offsetのポジションの取り場所がまずいから、あらかじめ補正した変数を入れておく
				new Vector2( 0, 0 ),
				ResList_Realization.Message_Realization_Ok );
			
			//中央よせ
			mConfirmInit.offsetPosX = ( Screen.width  - mConfirmInit.boundingBoxWidth )  / 2 ;
			// Centers the whole dialog using the bounding box size that ConfirmMenu reports after
			// the button is added.
			mConfirmInit.offsetPosY = ( Screen.height - mConfirmInit.boundingBoxHeight ) / 2 ;
			
		}
		
		if(mConfirmInit != null)
		{
			mConfirmInit.Disp();
		}
	}
	
	/// <summary>
	/// MagicalPrize：確認ウィンドウの表示
	/// </summary>
	void DispConfirmMenu()
	{
		// Closing is done by clearing mConfurm; the next frame drops the menu and its sprites so a
		// later press builds a fresh dialog for the new item.
		if( mConfurm == false ){
				mConfirmMenu 	= null;
			mDialogSpNum 		= null;
			
			mDialogDispList 	= null;
			
			return;
		}
				
		if(mConfirmMenu == null)
		{
			//背景横幅
			float backWidth 		= ResList_Realization.DialogWidth * ratioWidth;
			
			float backHeight 		= ResList_Realization.DialogHeight * ratioHeight;
			
			float buttonWidth 		= ResList_Realization.DialogButtonWidth * ratioWidth;
			
			float buttonHeight 		= ResList_Realization.DialogButtonHeight * ratioHeight;
			
			//ダイアログのベースの背景のリソース読み込むので、確認ダイアログを中央よせしないで、こっちのダイアログ中央によせる
			//確認ダイアログ列挙
			float dialogOffsetX 	= backWidth/2 - buttonWidth;
			// Button row sits 100 scaled units above the bottom of the dialog background, and its
			// x is half a button left of center.
			float dialogOffsetY 	= ( backHeight  + -100 * ratioHeight );
			
			float offsetPosX 		= 0;
			float offsetPosY 		= 0;
			
			Rect infoBoundingBox 	= new Rect( offsetPosX, offsetPosY, backWidth, backHeight );
			
			Rect dialogDisp 	= new Rect( dialogOffsetX, dialogOffsetY, buttonWidth, buttonHeight );
			
			// Count read once when the dialog is built; it decides between one button and two, and
			// sets the number shown.
			int havingNum			= SaveManager.GetSpecialItemGetState( 0, (ITEM_OBJ_TYPE)mSpType, mSpSubtype );
			
			// Reverses the +50 stored in mSpIndex; e.g. type 53 reads row 3, which must have a
			// "dialogPath" entry.
			Hashtable hashDialog 	= mResList[ mSpType - 50 ] as Hashtable;
			
			//そのプレハブのパスを取得
			string resDialogPath 	= hashDialog[ "dialogPath" ] as string;
			
			string message 			= string.Empty;
			
					
			//ダイアログベース
			mConfirmMenu = new ConfirmMenu( resDialogPath,
				infoBoundingBox,
				dialogDisp,
				true,
				message );
			
			mConfirmMenu.pushedCallBackFunc 			= RealizationPush;
			mConfirmMenu.delegateFirstPushedFunc 		= FirstPushedForCommon;
			
			mConfirmMenu.scaleWidthForText 		= ratioWidth;
			mConfirmMenu.scaleHeightForText 	= ratioHeight;
			
			//位置を調節
			mConfirmMenu.offsetPosForWidth 		= 0;
			mConfirmMenu.offsetPosForHeight 	= 0;
			
			mConfirmMenu.textOffsetPosition = new Vector2( 0, -( backHeight/4 ) + ( 5 * ratioHeight ) );
			
			string btnNormal		= ResList_Realization.DialogButton_Normal;
			string btnSelect		= ResList_Realization.DialogButton_Select;
			
			// With nothing held, only one button is added, shifted by half a button width; its
			// index 0 still reaches RealizationPush, which re-checks the count and just closes.
			if( havingNum <= 0 ){
				mConfirmMenu.offsetPosForWidth = buttonWidth/2;
				
				//ボタン配置
				mConfirmMenu.AddButton( 0, 
					btnNormal,
					btnSelect,
					btnSelect,
					btnNormal,
					//offsetのポジションの取り場所がまずいから、あらかじめ補正した変数を入れておく
					new Vector2( 0, 0 ),
					ResList_Realization.DialogButtonNotHave );
			}else{
				//ボタン配置
				mConfirmMenu.AddButton( 0, 
					btnNormal,
					btnSelect,
					btnSelect,
					btnNormal,
					//offsetのポジションの取り場所がまずいから、あらかじめ補正した変数を入れておく
					new Vector2( 0, 0 ),
					ResList_Realization.DialogButtonOk );
				

				
				//ボタン配置
				mConfirmMenu.AddButton( 1, 
					btnNormal,
					btnSelect,
					btnSelect,
					btnNormal,
					//offsetのポジションの取り場所がまずいから、あらかじめ補正した変数を入れておく
					new Vector2( mConfirmMenu.offsetPosForWidth * 2, 0 ),
					ResList_Realization.DialogButtonCancel );
			}
			
			//中央よせ
			mConfirmMenu.offsetPosX = ( Screen.width  - mConfirmMenu.boundingBoxWidth )  / 2 ;
			mConfirmMenu.offsetPosY = ( Screen.height - mConfirmMenu.boundingBoxHeight ) / 2 ;
			
			//必要なダイアログスプライトを前に設定
			if( mDialogDispList == null ){
				
				mDialogDispList 	= new List<Sprite>();
				
				float w = 180 * ratioWidth;
				float h = 180 * ratioHeight;
				
				float tex_x = ( Screen.width/2 - w/2 ) - 150 * ratioWidth;
				float tex_y = ( Screen.height/2 - h/2 ) - 150 * ratioHeight;
				
				//そのプレハブのパスを取得
				string resPath 	= hashDialog[ "jemResPath" + mSpSubtype ] as string;
				
				Sprite spTexture = new Sprite( resPath );
				
				spTexture.rect 			= new Rect( tex_x, tex_y, w, h );

				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				// Every overlay sprite gets this large depth.
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
				
				//×印
				w = 30 * ratioWidth;
				h = 46 * ratioHeight;
				
				tex_x = ( ( Screen.width/2 - w/2 ) - 75 * ratioWidth );
				tex_y = ( ( Screen.height/2 - h/2 ) - 95 * ratioHeight );
				
				spTexture = new Sprite( "Texture/Realization/mp_x" );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );

				
				
				//個数
				w = 30 * ratioWidth;
				h = 46 * ratioHeight;
				
				tex_x = ( Screen.width/2 - w/2 ) - 50 * ratioWidth;
				tex_y = ( Screen.height/2 - h/2 ) - 95 * ratioHeight;
				
				mDialogSpNum 		= new SpItemNumber( new Rect( tex_x, tex_y, w, h ), true, false );
				
				mDialogSpNum.depth 	= 100000L;
				
				int checkNum 		= havingNum;
				
				// Clamped to 99 like the grid counts.
				if( checkNum >= 99 )
				{
					checkNum = 99;
				}
				
				mDialogSpNum.number = checkNum;
				
				w = 124 * ratioWidth;
				h = 46 * ratioHeight;
				
				tex_x = ( Screen.width/2 - w/2 ) + 100 * ratioWidth;
				tex_y = ( Screen.height/2 - h/2 ) - 95 * ratioHeight;
				
				spTexture = new Sprite( "Texture/Realization/mp_level_2" );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
				
				
				
				
				
				
				//レベル
				//数緑
				w = 30 * ratioWidth;
				h = 46 * ratioHeight;
				
				tex_x = ( ( Screen.width/2 - w/2 ) + 170 * ratioWidth );
				tex_y = ( ( Screen.height/2 - h/2 ) - 95 * ratioHeight );
				
				// Level of the selected type, shown as a digit texture followed by a slash and a
				// fixed digit texture.
				int level 	= Global.GetSpecialAbilityLevel( (ITEM_OBJ_TYPE)mSpType );
				
				spTexture = new Sprite( "Texture/Common/Number/mp_level_no_" + level );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
				
				
				w = 30 * ratioWidth;
				h = 46 * ratioHeight;
				
				//スラッシュ
				tex_x = ( ( Screen.width/2 - w/2 ) + 195 * ratioWidth );
				tex_y = ( ( Screen.height/2 - h/2 ) - 95 * ratioHeight );
				
				spTexture = new Sprite( "Texture/Realization/mp_level_slash" );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
				
				
				w = 30 * ratioWidth;
				h = 46 * ratioHeight;
				
				//数赤
				tex_x = ( ( Screen.width/2 - w/2 ) + 220 * ratioWidth );
				tex_y = ( ( Screen.height/2 - h/2 ) - 95 * ratioHeight );
				
				spTexture = new Sprite( "Texture/Common/Number/mp_level_no_5" );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
				
				
				//テキスト2つ載せる背景を用意、空白はフォントで調整
				w = ( 524 ) * ratioWidth;
				h = ( 236 ) * ratioHeight;
				
				// When nothing is held, the first text image moves down 80 scaled units instead of
				// 50, and the second (below) moves down 30 instead of 0.
				int placeText = havingNum <= 0 ? 80 : 50;
				
				tex_x = ( Screen.width/2 - w/2 );
				tex_y = ( Screen.height/2 - h/2 + ( placeText * ratioHeight ) );
				
				//そのプレハブのパスを取得
				resPath = hashDialog[ "dialogTextPath1" ] as string;
				
				spTexture = new Sprite( resPath );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
				
				
				
				
				// Size comes from strings in the resource table; float.Parse throws if the key is
				// missing or not a number.
				w = float.Parse( hashDialog[ "dialogText2SizeW" ] as string ) * ratioWidth;
				h = float.Parse( hashDialog[ "dialogText2SizeH" ] as string ) * ratioHeight;
				
				int placeText2 = havingNum <= 0 ? 30 : 0;
				
				tex_x = ( Screen.width/2 - w/2 );
				tex_y = ( Screen.height/2 - h/2 + ( placeText2 * ratioHeight ) );
				
				//そのプレハブのパスを取得
				resPath = hashDialog[ "dialogTextPath2" ] as string;
				
				spTexture = new Sprite( resPath );
				
				spTexture.rect = new Rect( tex_x, tex_y, w, h );
				
				spTexture.scaleMode 	= ScaleMode.StretchToFill;
				spTexture.depth 			= 100000L;
				
				mDialogDispList.Add( spTexture );
			}
		}
		
		if(mConfirmMenu != null)
		{
			mConfirmMenu.Disp( );
			
			// Drawn outside the null check on mDialogDispList because it is created alongside that
			// list.
			mDialogSpNum.Disp( );
			
			if( mDialogDispList != null ){
				foreach( Sprite spTexture in mDialogDispList ){
					spTexture.Disp( );
				}
			}
		}
	}
	
	void InitDialogCall( int index )
	{
		// Also persisted, so this dialog is skipped on later visits; the next frame's
		// DispConfirmInit drops the menu.
		mInitRealization			= true;
		
		//一発表示用を初期化で実行して保存する
		SaveManager.initMagicalPrize = mInitRealization;
	}
	
	void RealizationPush( int index )
	{
		// Button 0 is OK (or the only button when nothing is held); the count is read again
		// instead of trusting the value taken when the dialog was built.
		if( index == 0 ){
			//保有数があるか確認して、１減らす
			int havingNum = SaveManager.GetSpecialItemGetState( 0, (ITEM_OBJ_TYPE)mSpType, mSpSubtype );
			
			// Nothing held: close the dialog without changing data.
			if( havingNum <= 0 ){
				mConfurm = false;;
				//進まない
				return;
			}
			
			havingNum--;
			
			//GLお金ボイス
			Global.SePlayOneShot( "AudioSe", mAudioBuy, false, 1.0f );
			
			//現在データにおける特殊アイテム保有個数を記録
			SaveManager.SetSpecialItemGetState( 0, (ITEM_OBJ_TYPE)mSpType, mSpSubtype, havingNum );
			
			//セーブデータへコイン保有数を保存
			SaveManager.poolCoin	+= 10;
			
			//グローバルのCoinをインクリメント
			Global.poolCoin		+= 10;
			
			// Runs after the decrement has been saved.
			Global.SetSpcialAbilityRate( (ITEM_OBJ_TYPE)mSpType );
			
			//処理を表示を更新するステートトリガーを入れる
			AgainDisp( );
		}else if( index == 1 ){
			//こうにゅうしない
			//id持ってきて減らさない	
		}
		
		// Every button path ends here, closing the dialog and allowing item presses again.
		mConfurm = false;
		
		
	}
}
