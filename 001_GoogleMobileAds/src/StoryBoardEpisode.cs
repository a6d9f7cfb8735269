/*
 * Shows one story episode in a popup with its card image, an exchange or download button and a
 * close button, and redraws them all on every Disp call. The episode row comes from
 * StoryEpisodeInfo, picked by Global.episodeGroup and Global.storyItemId, and unlock state is read
 * from and written to SaveManager. Sprites and buttons are built on their first draw and rebuilt
 * when their field is set back to null. Dialogs open and close through boolean flags checked each
 * frame. The button leads either to a coin-exchange flow driven by mExChangeState or to a save
 * flow that downloads the episode image on Android through coroutines hosted by
 * StoryBoardCharacter.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;

/**
 * ストーリーエピソード表示
 */
public class StoryBoardEpisode {
	/// <summary>
	/// Scale factors from Global that multiply every design-size constant below, so positions and
	/// sizes follow the screen size.
	/// </summary>
	private float ratioWidth; // 画面比 横幅
	private float ratioHeight; // 画面比 高さ

	private Sprite sprGroup;
	private Sprite sprBand;
	private Sprite sprBG;
	private Sprite mSprDownloadWindow;

	/// <summary>
	/// Built by DispDownLoad and set back to null after a successful exchange so it is rebuilt with
	/// the new textures; DispCard and DispCards do nothing while it is null.
	/// </summary>
	private CustomButton btnDownLoad;
	private CustomButton btnArrowRight;
	private CustomButton btnArrowLeft;
	private CustomButton mCloseBtn;

	/// <summary>
	/// Paged card list built by DispCards; DispArrow, DispTenTenTen and GetCardCount all read it
	/// and assume it is non-null.
	/// </summary>
	private StoryEpisodeList cardList;
	private TenTenTen pageIndex;

	/// <summary>
	/// Back-confirmation dialog, present only while flgShowConfirmForBack is true;
	/// DispConfirmMenuForBack drops it when the flag clears.
	/// </summary>
	private ConfirmMenu confirmMenuBack;
	private bool flgShowConfirmForBack;

	/// <summary>
	/// cnt is the row's "necessary" value and cntMax is the saved item-get state for this cast; a
	/// cnt of -1 means there is no count requirement and the level or story-state rules decide
	/// instead.
	/// </summary>
	private int cnt;
	private int cntMax;
	// save
	private ConfirmMenu confirmMenuSelect;
	private ConfirmMenu confirmMenuSaving;
	private ConfirmMenu confirmMenuCommon;
	private bool flgShowConfirmForSelect;
	private bool flgShowConfirmForSaving;
	private bool flgShowConfirmForCommon;
	private string strMessageForConfirmCommon = string.Empty;					// 共通ウインドウのメッセージ
	private bool flgSaveData;
	/// <summary>
	/// States of the coin-exchange conversation run through the common dialog;
	/// SelectConfirmMenuForCommon moves between them and DispConfirmMenuForCommon uses them to
	/// choose the dialog height and buttons.
	/// </summary>
	private enum EXCHANGE_STATE {
		STATE_NONE,
		STATE_START,															// 交換開始
		STATE_COMP,																// 交換完了
		STATE_ERROR,															// 交換エラー
		STATE_COIN_ADD,															// コイン追加中
		STATE_SHOP,																// ショップ
	}
	/// <summary>
	/// Set from the cast row's itemGroup when the card is built; CallBackForDownLoad uses it to
	/// choose which "no item" message to show.
	/// </summary>
	private ITEM_OBJ_TYPE enumItemObjType;
	/// <summary>
	/// The row's releaseLevel, compared against Global.level; -1 combined with cnt -1 switches to
	/// the collection or story-state rules.
	/// </summary>
	private int releaseLevel;

	/// <summary>
	/// Save bookkeeping: saveFileNum is how many files one save expects, saveCount how many were
	/// written, and saveResult turns false on any download or write failure.
	/// </summary>
	private bool saveResult;
	private int saveCount;
	private int saveFileNum;

	/// <summary>
	/// Rows of the current episode group as Hashtables holding string values, indexed by
	/// Global.storyItemId throughout; numbers are parsed from the strings at each use.
	/// </summary>
	private System.Collections.ArrayList mEpiList;

	/// <summary>
	/// Component on the Main Camera object that plays sound effects, hosts coroutines for this
	/// plain class, refreshes the wall texture and changes scenes.
	/// </summary>
	private StoryBoardCharacter mStoryBoardCharacter;

	/// <summary>
	/// Card image built by DispCard; setting it to null makes the card rebuild and re-evaluate its
	/// on or off image.
	/// </summary>
	private Sprite mSprCard;
	/// <summary>
	/// Set by the close button or by a tap outside the window; the owner polls it through IsClose.
	/// </summary>
	private bool mClose = false;
	/// <summary>
	/// Starts at STATE_NONE; it becomes STATE_START only when the common dialog is built with the
	/// 10000-coin message.
	/// </summary>
	private EXCHANGE_STATE mExChangeState;										// 交換状況
	/// <summary>
	/// Chooses between download textures (true) and exchange textures (false) for btnDownLoad.
	/// </summary>
	private bool mExChangeFlag;
	private string namePath = string.Empty;										// 画像保存ファイルパス

	/**
	 * 初期化
	 */
	public StoryBoardEpisode() {
		// Both ratios must be set before any Disp call, since every layout computation multiplies
		// by them.
		this.ratioWidth = Global.GetWidthOfScreenRatio(true);
		this.ratioHeight = Global.GetHeightOfScreenRatio(true);

		// Every sound, coroutine and scene change in this class goes through this component, so
		// the Main Camera object must carry StoryBoardCharacter before construction.
		this.mStoryBoardCharacter = GameObject.Find("Main Camera").gameObject.GetComponent<StoryBoardCharacter>();
		// Global.episodeGroup and Global.storyItemId must already be set; storyItemId is the row
		// index used here and by the save, exchange and card code.
		this.mEpiList = StoryEpisodeInfo.GetInfoFromGroup(Global.episodeGroup);
		Hashtable tbl = this.mEpiList[Global.storyItemId] as Hashtable;
		// Only group 10001 reads save data here: a nonzero story state for the row's group and id
		// marks it as already exchanged. Every other group starts with the flag true and so gets
		// the download textures.
		if (Global.episodeGroup == 10001) {
			mExChangeFlag = SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)int.Parse((string)tbl["group"]), int.Parse((string)tbl["id"])) != 0 ? true : false;
		} else {
			mExChangeFlag = true;
		}
	}

	private void Update() {

	}

	/**
	 * 表示
	 */
	public void Disp() {
		// Call order sets both draw order and timing. DispCard needs btnDownLoad, which
		// DispDownLoad creates after it, so the card first appears on the second call. The dialogs
		// come last so they draw over the window.
		DispDownloadWindow();
		DispCard();
		DispDownLoad();
		DispCloseBtn();

		// confirm
		DispConfirmMenuForSelect();
		DispConfirmMenuForBack();
		DispConfirmMenuForDispSaving();
		DispConfirmMenuForCommon();
	}

	/**
	 * BG表示
	 */
	private void DispBG() {
		// Built once, centered, using the reverse screen ratios rather than the ratios used by the
		// other elements.
		if (this.sprBG == null) {
			float width	= Global.GetWidthOfScreenRatioRev(true);
			float height	= Global.GetHeightOfScreenRatioRev(true);
			
			// グループサイズ
			float w	= (ResList_StoryBoardEpisode.Path_Bg_w) * width;
			float h	= (ResList_StoryBoardEpisode.Path_Bg_h) * height;
			// 表示画像
			this.sprBG = new Sprite(ResList_StoryBoard.Path_Bg);
			this.sprBG.rect = new Rect((Screen.width - w) / 2, (Screen.height - h) / 2, w, h);
			this.sprBG.scaleMode	= ScaleMode.StretchToFill;
		}
		if (this.sprBG != null) {
			this.sprBG.Disp();
		}
	}

	/**
	 * 共通ウインドウ最初にボタンが押された瞬間呼ばれる
	 */
	private void FirstPushedForCommon(int index) {
		// Plays the decide sound for any button in the common dialog.
		this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
	}

	/**
	 * 選択ウインドウ最初にボタンが押された瞬間呼ばれる
	 */
	private void FirstPushedForSelect(int index) {
		// In the two-button dialogs index 0 is the "yes" button, so it gets the decide sound and
		// every other index gets the cancel sound.
		if (index == 0) {
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
		} else {
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_CANCEL);
		}
	}
	
	/**
	 * 他のシーンから戻ったとき
	 */
	private void SceneChangeNotification() {

	}

	/**
	 * ダウンロードボタン
	 */
	private void DispDownLoad() {
		// Built once, centered horizontally and placed 140 scaled pixels below the screen's
		// vertical center.
		if (this.btnDownLoad == null) {
			// サイズ
			float width	= (ResList_StoryBoardEpisode.Path_DownLoad_BtnSel_w) * this.ratioWidth;
			float height	= (ResList_StoryBoardEpisode.Path_DownLoad_BtnSel_h) * this.ratioHeight;
			// 表示画像
			Texture tex									= Resources.Load(mExChangeFlag ? ResList_StoryBoardEpisode.Path_DownLoad_BtnSel_Normal : "Texture/Common/Button/cor_exchange_n") as Texture;
			Texture texSel							= Resources.Load(mExChangeFlag ? ResList_StoryBoardEpisode.Path_DownLoad_BtnSel_Select : "Texture/Common/Button/cor_exchange_f") as Texture;
			Texture texDis							= Resources.Load(mExChangeFlag ? ResList_StoryBoardEpisode.Path_DownLoad_BtnSel_Disable : "Texture/Common/Button/cor_exchange_n") as Texture;
			float x																= (Screen.width - width) / 2;
			float y																= (Screen.height / 2.0f) + (140 * ratioHeight);
			this.btnDownLoad																		= new CustomButton(new Rect(x, y, width, height));
			this.btnDownLoad.SetRes(tex, texSel, texSel, texDis);
			this.btnDownLoad.depth										= 1100;
			this.btnDownLoad.pushedCallBackFunc					= new CommonBase.CallBackFunc(CallBackForDownLoad);
		}
		if (this.btnDownLoad != null) {
			// The enable rules read cnt, cntMax and releaseLevel, which DispCard fills in when it
			// builds mSprCard, so nothing is decided until the card exists.
			if (mSprCard != null) {
				// With a count requirement, only counts matter: necessary 3 with 5 collected
				// enables the button, and necessary 6 with 5 collected disables it. releaseLevel
				// is ignored on this path.
				if (this.cnt != -1) {
					this.btnDownLoad.disabled										= (this.cnt <= this.cntMax) ? false : true;
				} else if ((this.cnt == -1) && (this.releaseLevel != -1)) {
					this.btnDownLoad.disabled										= (Global.level >= this.releaseLevel) ? false : true;
				} else if ((this.cnt == -1) && (this.releaseLevel == -1)) {
					// With neither requirement, group 10000 needs GetCollectionPercent to return
					// exactly 100, and every other group needs a nonzero story state for the row's
					// group and id, the value an exchange writes.
					if (Global.episodeGroup == 10000) {
						this.btnDownLoad.disabled										= (GetCollectionPercent() == 100) ? false : true;
					} else {
						Hashtable tbl = this.mEpiList[Global.storyItemId] as Hashtable;
						this.btnDownLoad.disabled										= (SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)int.Parse((string)tbl["group"]), int.Parse((string)tbl["id"])) != 0) ? false : true;
					}
				}
				// 交換ボタン押せる状態でなかった場合
				if (this.btnDownLoad.disabled) {
					// A disabled button is still fed input, with -1 as the index, which is the
					// value CallBackForDownLoad answers with a message instead of the save dialog.
					this.btnDownLoad.UpdatePush(this.btnDownLoad.rect, -1);
				}
			}

			// Locked while any dialog flag is set, so presses behind an open dialog are ignored.
			this.btnDownLoad.selectLocked									= IsShowDialog() ? true : false;
			this.btnDownLoad.Disp();
		}
	}

	/**
	 * 交換ボタンが押された時
	 */
	private void CallBackForDownLoad(int index) {
		// -1 is the locked case: the message depends on the cast's item type, and any type not
		// listed keeps the "???" text.
		if (index == -1) {
			string message					= "???";
			switch (this.enumItemObjType) {
			case ITEM_OBJ_TYPE.MADOKA_JEM:
			case ITEM_OBJ_TYPE.HOMURA_JEM:
			case ITEM_OBJ_TYPE.MAMI_JEM:
			case ITEM_OBJ_TYPE.SAYAKA_JEM:
			case ITEM_OBJ_TYPE.KYOKO_JEM:
				message													= ResList_StoryBoardEpisode.Message_NoItemForJem;
				break;
			case ITEM_OBJ_TYPE.ALL:
			case ITEM_OBJ_TYPE.WITCH:
			case ITEM_OBJ_TYPE.ETC:
				message													= ResList_StoryBoardEpisode.Message_NoItemForEtc;
				break;
			case ITEM_OBJ_TYPE.COMPLETE:
				message													= ResList_StoryBoardEpisode.Message_NoItemForComplete;
				break;
			case ITEM_OBJ_TYPE.COIN1000_COMP:
				// This exact message is what DispConfirmMenuForCommon compares against to start
				// the coin-exchange flow.
				message													= ResList_StoryBoardEpisode.Message_NoItemFor10000Coin;
				break;
			default:
				break;
			}
			// Only sets the flag and the text; the dialog itself is built on the next Disp.
			ShowConfirmForCommon(message);
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
		} else {
			// Any other index opens the save confirmation, which DispConfirmMenuForSelect builds
			// on the next frame.
			this.flgShowConfirmForSelect					= true;
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
		}
	}

	/**
	 * 広告
	 */
	private void CallBackForAds(int index) {
		// Opens the ad address from ResList_StoryBoardEpisode through Application.OpenURL, but
		// only while no dialog is shown.
		if (!IsShowDialog()) {
			Application.OpenURL(ResList_StoryBoardEpisode.Url_Ads);
		}
	}

	/**
	 * 矢印ボタン表示
	 */
	private void DispArrow() {
		// Both arrows are placed relative to the band, and their visibility depends on the card
		// list, so both must exist.
		if ((this.cardList == null) || (this.sprBand == null)) {
			return;
		}
		// GetCardCount is at least 1, so clusterCount - 1 below is never negative.
		int clusterCount = GetCardCount();

		// サイズ
		float width	= (ResList_StoryBoardEpisode.Path_Arrow_BtnSel_w) * this.ratioWidth;
		float height	= (ResList_StoryBoardEpisode.Path_Arrow_BtnSel_h) * this.ratioHeight;

		if (this.btnArrowRight == null) {
			// 表示画像
			Texture tex									= Resources.Load(ResList_StoryBoardEpisode.Path_Arrow_BtnSel_Next_Normal) as Texture;
			Texture texSel							= Resources.Load(ResList_StoryBoardEpisode.Path_Arrow_BtnSel_Next_Select) as Texture;
			// x holds the band's top edge; each arrow sits 10 scaled pixels below it, inset 10
			// scaled pixels from its side of the screen.
			float x																= sprBand.rect.y;
			float y																= (10.0f * this.ratioHeight);
			this.btnArrowRight															= new CustomButton(new Rect( Screen.width - ((10.0f * this.ratioWidth) + width), x + y, width, height));
			this.btnArrowRight.SetRes(tex, texSel, texSel, tex);
			this.btnArrowRight.pushedCallBackFunc									= new CommonBase.CallBackFunc(RightArrowPushed);
			this.btnArrowRight.animeFinenessForAlpha									= 20.0f;
			this.btnArrowRight.depth													= 1100;
			// Visible only while pages remain to the right: with 3 pages, selectIndex 0 or 1 shows
			// it and selectIndex 2 hides it.
			this.btnArrowRight.alphaColor												= (this.cardList.selectIndex < (clusterCount - 1)) ? 1 : 0;
			this.btnArrowRight.Disp();
			this.btnArrowRight.ResetAnimeForAlpha();
		}
		if (this.btnArrowRight != null) {
			this.btnArrowRight.alphaColor												= (this.cardList.selectIndex < (clusterCount - 1)) ? 1 : 0;
			// Locked during the back confirmation or while the list is being flicked, so a press
			// cannot fight the swipe animation.
			this.btnArrowRight.selectLocked												= this.flgShowConfirmForBack || this.cardList.IsFrick ? true : false;
			this.btnArrowRight.Disp();
		}

		if (this.btnArrowLeft == null) {
			// 表示画像
			Texture tex									= Resources.Load(ResList_StoryBoardEpisode.Path_Arrow_BtnSel_Back_Normal) as Texture;
			Texture texSel							= Resources.Load(ResList_StoryBoardEpisode.Path_Arrow_BtnSel_Back_Select) as Texture;
			float x																= sprBand.rect.y;
			float y																= (10.0f * this.ratioHeight);
			this.btnArrowLeft															= new CustomButton(new Rect(10.0f * this.ratioWidth, x + y, width, height));
			this.btnArrowLeft.SetRes(tex, texSel, texSel, tex);
			this.btnArrowLeft.pushedCallBackFunc									= new CommonBase.CallBackFunc(LeftArrowPushed);
			this.btnArrowLeft.animeFinenessForAlpha									= 20.0f;
			this.btnArrowLeft.depth													= 1100;
			this.btnArrowLeft.alphaColor												= (this.cardList.selectIndex > 0) ? 1 : 0;
			// The back textures are drawn rotated 180 degrees.
			this.btnArrowLeft.rotAngle												= 180.0f;
			this.btnArrowLeft.Disp();
			this.btnArrowLeft.ResetAnimeForAlpha();
		}
		if (this.btnArrowLeft != null) {
			this.btnArrowLeft.alphaColor												= (this.cardList.selectIndex > 0) ? 1 : 0;
			this.btnArrowLeft.selectLocked												= this.flgShowConfirmForBack || this.cardList.IsFrick ? true : false;
			this.btnArrowLeft.Disp();
		}
	}

	/**
	 * 右矢印が押されたとき
	 */
	public void RightArrowPushed(int index) {
		// カードをめくる
		this.cardList.selectIndex++;
		// Advances the list by one page; the arrows' alpha marks the ends of the list.
		AudioPlaySeForSlide(1);
	}

	/**
	 * 左矢印が押されたとき
	 */
	public void LeftArrowPushed(int index) {
		// カードをめくる
		this.cardList.selectIndex--;
		AudioPlaySeForSlide(-1);
	}

	/**
	 * SE音を鳴らす
	 */
	public void AudioPlaySeForSlide(int index) {
	}

	/**
	 * トレード画面が閉じるかどうか
	 */
	public bool IsClose() {
		// Polled by the owner each frame to know when to remove this popup.
		return this.mClose;
	}

	/**
	 * ダミー
	 */
	public void DummyPush(int index) {

	}

	/// <summary>
	/// A tap outside the window closes the popup even when a dialog is open, unlike the close
	/// button.
	/// </summary>
	private void WindowOutPush(int index) {
		mClose = true;
	}

	private void CloseCallBack(int index) {
		// The close button does nothing while any dialog menu object exists. The Disp methods null
		// each menu one frame after its flag clears, so the button works again from that frame.
		if (confirmMenuBack != null || confirmMenuSelect != null || confirmMenuSaving != null || confirmMenuCommon != null) {
			return;
		}

		mClose = true;
	}

	/**
	 * ダウンロード表示
	 */
	private void DispDownloadWindow() {
		// Design size 560 by 900, scaled and centered; with both ratios at 1 on a 640 by 1136
		// screen it sits at x 40, y 118.
		if (mSprDownloadWindow == null) {
			float width = 560 * ratioWidth;
			float height = 900 * ratioHeight;
			float x = (Screen.width - width) / 2.0f;
			float y = (Screen.height - height) / 2.0f;

			mSprDownloadWindow = new Sprite("Texture/Common/ConfirmMenu/00dialog_04");
			mSprDownloadWindow.rect = new Rect(x, y, width, height);
			mSprDownloadWindow.scaleMode = ScaleMode.StretchToFill;
			// Taps inside the window go to the no-op DummyPush, and taps outside go to
			// WindowOutPush, which closes the popup.
			mSprDownloadWindow.pushedCallBackFunc = new CommonBase.CallBackFunc(DummyPush);
			mSprDownloadWindow.outPushedCallBackFunc = new CommonBase.CallBackFunc(WindowOutPush);
			mSprDownloadWindow.depth = 1100;
		}
		if (mSprDownloadWindow != null) {
			mSprDownloadWindow.UpdatePush( mSprDownloadWindow.rect, 1 );
			mSprDownloadWindow.Disp();
		}
	}

	private void DispCloseBtn() {
		// 150 by 70 scaled, centered horizontally, 320 scaled pixels below the vertical center,
		// with white centered text.
		if (mCloseBtn == null) {
			float width = 150 * ratioWidth;
			float height = 70 * ratioHeight;
			float x = (Screen.width - width) / 2;
			float y = (Screen.height - height) / 2.0f + 320 * ratioHeight;
			mCloseBtn = new CustomButton(new Rect(x, y, width, height));
			mCloseBtn.LoadRes("Texture/Common/ConfirmMenu/00dialog_button01_n", "Texture/Common/ConfirmMenu/00dialog_button01_f", "Texture/Common/ConfirmMenu/00dialog_button01_f", "Texture/Common/ConfirmMenu/00dialog_button01_n");
			mCloseBtn.depth = 1100;
			mCloseBtn.pushedCallBackFunc = new CommonBase.CallBackFunc(CloseCallBack);

			GUIStyle style = new GUIStyle();
			GUIStyleState state = new GUIStyleState();
			state.textColor = new Color(1.0f, 1.0f, 1.0f);
			style.normal = state;
			style.alignment = TextAnchor.MiddleCenter;
			// Without a message font the style falls back to the default font at size 12.
			if (Global.fontForMessage != null) {
				style.font = Global.fontForMessage;
			} else {
				style.fontSize = 12;
			}
			mCloseBtn.textStyle = style;
			mCloseBtn.scaleWidthForText = ratioWidth;
			mCloseBtn.scaleHeightForText = ratioHeight;
			mCloseBtn.textOffsetPosition = new Vector2(0, 0);
			mCloseBtn.text = ResList_StoryBoardEpisode.Message_Close;
		}
		if (mCloseBtn != null) {
			mCloseBtn.Disp();
		}
	}
	/**
	 * カード表示
	 */
	private void DispCard() {
		// Waits until DispDownLoad has created the button, which is one frame after the first
		// Disp.
		if (this.btnDownLoad == null) {
			return;
		}

		if (this.mSprCard == null) {
			// The cast row for the episode group gives the item group and sub index, and the saved
			// item-get state for them becomes cntMax.
			Hashtable tbl						= StoryCastInfo.GetInfoFromEpisodeGroup(Global.episodeGroup);
			this.enumItemObjType		= (ITEM_OBJ_TYPE)int.Parse((string)tbl["itemGroup"]);

			// 読み込みjem取得しているか
			int jemGroup							= int.Parse((string)tbl["itemGroup"]);
			int subIndex							= int.Parse((string)tbl["subIndex"]);
			int clusterWidth						= int.Parse((string)tbl["clusterWidth"]);
			int clusterHeight						= int.Parse((string)tbl["clusterHeight"]);
			this.cntMax											= SaveManager.GetItemGetState(0, this.enumItemObjType, subIndex);
			// 情報取得
			Hashtable epiTbl					= this.mEpiList[Global.storyItemId] as Hashtable;
			// necessary and releaseLevel are kept in fields because DispDownLoad reuses them for
			// its enable rules.
			this.cnt												= int.Parse((string)epiTbl["necessary"]);
			this.releaseLevel								= int.Parse((string)epiTbl["releaseLevel"]);
			// Default rule: the "on" image needs enough collected items, a non-negative saved
			// count and a high enough level. When cnt is -1 the count test passes trivially, so
			// the branches below override the result for that case.
			string path											= ((this.cnt <= this.cntMax) && (this.cntMax >= 0) && (Global.level >= this.releaseLevel)) ? epiTbl["visualResNameForOn"] as string : epiTbl["visualResNameForOff"] as string;
			// Level-only unlock: for example, releaseLevel 5 shows the "on" image from level 5
			// upward.
			if ((this.cnt == -1) && (this.releaseLevel != -1)) {
				path									= (Global.level >= this.releaseLevel) ? epiTbl["visualResNameForOn"] as string : epiTbl["visualResNameForOff"] as string;
			} else if ((this.cnt == -1) && (this.releaseLevel == -1) && (GetCollectionPercent() == 100) && (jemGroup != 1000)) {
				path									= epiTbl["visualResNameForOn"] as string;
			} else if ((this.cnt == -1) && (this.releaseLevel == -1) && (jemGroup == 1000)) {
				ITEM_OBJ_TYPE group = (ITEM_OBJ_TYPE)int.Parse((string)epiTbl["group"]);
				int id								= int.Parse((string)epiTbl["id"]);
				path								= (SaveManager.GetStoryState(0, group, id) != 0) ? epiTbl["visualResNameForOn"] as string : epiTbl["visualResNameForOff"] as string;
			} else if ((this.cnt == -1) && (this.releaseLevel == -1)) {
				path										= epiTbl["visualResNameForOff"] as string;
			}
			float width												= float.Parse((string)epiTbl["visualSizeW"]) * this.ratioWidth;
			float height											= float.Parse((string)epiTbl["visualSizeH"]) * this.ratioHeight;
			float width2											= float.Parse((string)epiTbl["visualSizeW"]) * this.ratioWidth;
			float height2											= float.Parse((string)epiTbl["visualSizeH"]) * this.ratioHeight;
			float x														= (Screen.width - width2) / 2.0f;
			// Centered horizontally, and raised 120 scaled pixels above the vertical center to
			// leave room for the button below.
			float y														= (Screen.height - height2) / 2.0f - this.ratioHeight * 120;

			mSprCard = new Sprite(path);
			this.mSprCard.rect										= new Rect(x, y, width2, height2);
			this.mSprCard.scaleMode									= ScaleMode.StretchToFill;
			this.mSprCard.depth										= 1100;

			// Re-evaluates the group's completion every time the card is built, including the
			// rebuild that follows an exchange.
			SaveAlreadyRead();
		}
		if (this.mSprCard != null) {
			this.mSprCard.Disp();
		}
	}

	/// <summary>
	/// Builds the paged card list on its first successful call and returns true only on that call;
	/// later calls just redraw it.
	/// </summary>
	private bool DispCards() {
		if (this.btnDownLoad == null) {
			return false;
		}

		if (this.cardList == null) {
			Hashtable tbl						= StoryCastInfo.GetInfoFromEpisodeGroup(Global.episodeGroup);
			float frameWidth					= float.Parse((string)tbl["frameWidth"]);
			float frameHeight					= float.Parse((string)tbl["frameHeight"]);

			float width								= (frameWidth) * this.ratioWidth;
			float height							= (frameHeight) * this.ratioHeight;
			// Horizontal distance between cards: one frame width plus 200 scaled pixels.
			float offsetX							= (200.0f * this.ratioWidth) + width;
			// Despite its name, x is the vertical position: centered, then raised 100 scaled
			// pixels.
			float x										= (Screen.height - height) / 2 - this.ratioHeight * 100;
			this.cardList									= new StoryEpisodeList(new Rect((Screen.width - width) / 2, x, width, height), offsetX);
			this.cardList.depth							= 1100;
			this.cardList.animeFineness					= 10;
			this.cardList.animeFinenessForAlpha			= 20.0f;
			this.cardList.animeFinenessForScale			= 40.0f;
			this.cardList.animeEarlyFinishForAlpha		= 10.0f;
			this.cardList.delegatePageChangeFunc		= new CommonBase.CallBackFunc(AudioPlaySeForSlide);

			// カード
			this.enumItemObjType					= (ITEM_OBJ_TYPE)int.Parse((string)tbl["itemGroup"]);
			int jemGroup							= int.Parse((string)tbl["itemGroup"]);
			int subIndex							= int.Parse((string)tbl["subIndex"]);
			int clusterWidth						= int.Parse((string)tbl["clusterWidth"]);
			int clusterHeight						= int.Parse((string)tbl["clusterHeight"]);
			this.cntMax											= SaveManager.GetItemGetState(0, this.enumItemObjType, subIndex);
			this.cardList.clusterWidth						= clusterWidth;
			this.cardList.clusterHeight						= clusterHeight;
			// cards
			Hashtable epiTbl					= this.mEpiList[Global.storyItemId] as Hashtable;
			this.cnt												= int.Parse((string)epiTbl["necessary"]);
			this.releaseLevel								= int.Parse((string)epiTbl["releaseLevel"]);

			Debug.Log("cnt " + this.cnt);
			Debug.Log("releaseLevel " + this.releaseLevel);

			// Same on/off image rules as in DispCard, applied to the single card added to the
			// list.
			string path											= ((this.cnt <= this.cntMax) && (this.cntMax >= 0) && (Global.level >= this.releaseLevel)) ? epiTbl["visualResNameForOn"] as string : epiTbl["visualResNameForOff"] as string;
			if ((this.cnt == -1) && (this.releaseLevel != -1)) {
				path									= (Global.level >= this.releaseLevel) ? epiTbl["visualResNameForOn"] as string : epiTbl["visualResNameForOff"] as string;
			} else if ((this.cnt == -1) && (this.releaseLevel == -1) && (GetCollectionPercent() == 100) && (jemGroup != 1000)) {
				path									= epiTbl["visualResNameForOn"] as string;
			} else if ((this.cnt == -1) && (this.releaseLevel == -1) && (jemGroup == 1000)) {
				ITEM_OBJ_TYPE group = (ITEM_OBJ_TYPE)int.Parse((string)epiTbl["group"]);
				int id								= int.Parse((string)epiTbl["id"]);
				path								= (SaveManager.GetStoryState(0, group, id) != 0) ? epiTbl["visualResNameForOn"] as string : epiTbl["visualResNameForOff"] as string;
			} else if ((this.cnt == -1) && (this.releaseLevel == -1)) {
				path										= epiTbl["visualResNameForOff"] as string;
			}
			float width2											= float.Parse((string)epiTbl["visualSizeW"]) * this.ratioWidth;
			float height2											= float.Parse((string)epiTbl["visualSizeH"]) * this.ratioHeight;
			Rect cardRect										= new Rect(0, 0, width2, height2);
			this.cardList.AddCard(path, cardRect, this.cnt, jemGroup);
			this.cardList.Disp();

			SaveAlreadyRead();
			this.mStoryBoardCharacter.UpdateWallTex();
			return true;
		}
		if (this.cardList != null) {
			int clusterCount						= GetCardCount();
			// Swiping is locked when there is only one page.
			this.cardList.selectLocked						= (clusterCount <= 1) ? true : false;
			this.cardList.Disp();
		}
		return false;
	}

	/// <summary>
	/// Marks the cast's item entry as fully read when every episode of the group is opened. It
	/// counts list positions i, from 0 to count - 1, whose story state under the item group is -1.
	/// For example, 4 rows with 3 at -1 writes 0, and 4 at -1 writes -1. An empty list also writes
	/// -1, since 0 equals 0.
	/// </summary>
	private void SaveAlreadyRead() {
		// グループ比較
		Hashtable cardTbl					= StoryCastInfo.GetInfoFromEpisodeGroup(Global.episodeGroup);
		int jemGroup							= int.Parse((string)cardTbl["itemGroup"]);
		int subIndex							= int.Parse((string)cardTbl["subIndex"]);

		// 開かれた数
		int count								= this.mEpiList.Count;
		int openedCnt							= 0;
		for (int i = 0; i < count; i++) {
			if (SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)jemGroup, i) == -1) {
				openedCnt++;
			}
		}

		// 完了
		if (count == openedCnt) {
			SaveManager.SetItemGetState(1, (ITEM_OBJ_TYPE)jemGroup, subIndex, -1);
		} else {
			SaveManager.SetItemGetState(1, (ITEM_OBJ_TYPE)jemGroup, subIndex, 0);
		}
	}

	private int GetCardCount() {
		// カード最大枚数
		int clusterCount = this.cardList.Count / (this.cardList.clusterWidth * this.cardList.clusterHeight);
		if (clusterCount == 0) {
			clusterCount = 1;
		}
		return clusterCount;
	}

	private void DispTenTenTen() {
		// The page dots are placed relative to both arrows and are only shown when there is more
		// than one card.
		if ((btnArrowRight == null) || (btnArrowLeft == null) || (this.cardList.Count <= 1)) {
			return;
		}

		if (pageIndex == null) {
			int count = GetCardCount();

			// 幅
			float width				= (20*this.ratioWidth) * count;
			float x							= btnArrowLeft.rect.y + btnArrowLeft.rect.height + (20 * this.ratioHeight);
			float y							= btnArrowRight.rect.y + btnArrowRight.rect.height;
			float height					= y - x;
			this.pageIndex						= new TenTenTen(new Rect((Screen.width / 2.0f) - (width / 2), x, width, height), count, new CommonBase.CallBackFunc(SetPageSkip), 40.0f);
		}
		if ((pageIndex != null) && (pageIndex.Count > 1)) {
			// Mirrors the list's page and is locked while loading or during the back confirmation.
			pageIndex.selectIndex								= this.cardList.selectIndex;
			pageIndex.selectLocked								= (Global.showLoading || this.flgShowConfirmForBack) ? true : false;
			pageIndex.Disp();
		}
	}

	private void SetPageSkip(int index) {
		// Called by the page dots to jump the list straight to the tapped page.
		this.cardList.selectIndex								= index;
	}

	// 保存確認開始
	private void ShowConfirmForBack()
	{
		// Toggles the dialog. Unlocking an existing menu lets it take input again after
		// SelectConfirmForBack locked it.
		flgShowConfirmForBack									= (flgShowConfirmForBack) ? false : true;
		if (confirmMenuBack != null) {
			confirmMenuBack.selectLocked								= false;
		}
	}
	
	// 確認窓表示
	private void DispConfirmMenuForBack()
	{
		// When the flag is off the menu is dropped, so the next opening builds a fresh one.
		if (!flgShowConfirmForBack) {
			confirmMenuBack											= null;
			return;
		}
		
		
		if (confirmMenuBack == null) {
			float width												= (ResList_StoryBoardEpisode.Path_Back_w) * this.ratioWidth;
			float height											= (ResList_StoryBoardEpisode.Path_Back_h) * this.ratioHeight;
			// ボタン
			float button_w													= (ResList_StoryBoardEpisode.Message_SelBtn_Select_w) * this.ratioWidth;
			float button_h													= (ResList_StoryBoardEpisode.Message_SelBtn_Select_h) * this.ratioHeight;
			float x2								= 0.0f * this.ratioWidth;
			float y2								= height + (0.0f * this.ratioHeight);
			// ウィンドウの矩形
			float boundingBoxX						= (Screen.width - width) / 2;
			// Centered, then raised by half a button height.
			float boundingBoxY						= (Screen.height - height) / 2 - (button_h * 1.0f / 2);
			Rect boundingBox						= new Rect(boundingBoxX, boundingBoxY, width, height);
			// ボタンの矩形
			Rect rect								= new Rect(x2, y2, button_w, button_h);
			// メッセージ
			string message							= ResList_StoryBoardEpisode.Message_Back_Def;
			this.confirmMenuBack								= new ConfirmMenu( ResList_StoryBoardEpisode.Path_Back, boundingBox, rect, true, message, null);
			this.confirmMenuBack.delegateFirstPushedFunc		= new CommonBase.CallBackFunc(FirstPushedForSelect);
			this.confirmMenuBack.pushedCallBackFunc			= new CommonBase.CallBackFunc(SelectConfirmForBack);		// 共通ウインドウ
			this.confirmMenuBack.scaleWidthForText				= ratioWidth;
			this.confirmMenuBack.scaleHeightForText				= ratioHeight;
			// Centers a button within the left half of the window, and the "no" button is placed
			// at twice this offset. For a width of 400 and a button width of 120 the offset is 40,
			// so the second button sits at 80.
			this.confirmMenuBack.offsetPosForWidth				= ((width / 2) - button_w) / 2;
			this.confirmMenuBack.offsetPosForHeight				= -(height / 2) + (((height / 2) - button_h) / 2);
			this.confirmMenuBack.textOffsetPosition				= new Vector2(0f, -(height / 4f) + 30f * this.ratioHeight);
			// はい
			string normal											= ResList_StoryBoardEpisode.Message_SelBtn_Normal;
			string select											= ResList_StoryBoardEpisode.Message_SelBtn_Select;
			this.confirmMenuBack.AddButton(0, normal, select, select, normal, new Vector2(0, 0), ResList_StoryBoardEpisode.Message_Back_Ok, null, null);
			// いいえ
			this.confirmMenuBack.AddButton(1, normal, select, select, normal, new Vector2(confirmMenuBack.offsetPosForWidth * 2, 0), ResList_StoryBoardEpisode.Message_Back_Cancel, null, null);
		}
		
		if (confirmMenuBack != null) {
			confirmMenuBack.Disp();
		}
	}
	
	// 選択ウインドウでボタンが選択されたら呼ばれる(保存確認)
	private void SelectConfirmForBack(int index)
	{
		if (confirmMenuBack != null) {
			// Locks the menu so a second tap cannot fire before the outcome takes effect. "Yes"
			// sets the loading flag and leaves the dialog up; "no" closes it.
			confirmMenuBack.selectLocked								= true;
		}
		
		if (index == 0) {
			// シーン遷移
			Global.showLoading = true;
		} else {
			flgShowConfirmForBack								= false;
		}
	}

	/**
	 * グループ題名
	 */
	private void DispGroup() {
		// The title is centered inside the band, so the band must exist first.
		if (this.sprBand == null) {
			return;
		}

		if (this.sprGroup == null) {
			Hashtable tbl						= StoryCastInfo.GetInfoFromEpisodeGroup(Global.episodeGroup);
			float width								= float.Parse((string)tbl["titleW"]) * this.ratioWidth;
			float height							= float.Parse((string)tbl["titleH"]) * this.ratioHeight;
			float x										= (Screen.width - width) / 2;
			float y										= ((this.sprBand.rect.height - height) / 2) + this.sprBand.rect.y;
			string resName							= (string)tbl["groupResName"];
			this.sprGroup								= new Sprite(resName);
			this.sprGroup.rect								= new Rect(x, y, width, height);
			this.sprGroup.scaleMode				= ScaleMode.StretchToFill;
		}

		if (this.sprGroup != null) {
			this.sprGroup.Disp();
		}
	}

	/**
	 * 背景のバンド
	 */
	private void DispBand() {
		if (this.sprBand == null) {
			Hashtable tbl						= StoryCastInfo.GetInfoFromEpisodeGroup(Global.episodeGroup);
			// サイズ
			float width	= (ResList_StoryBoardEpisode.Path_Band_w) * this.ratioWidth;
			float height	= (ResList_StoryBoardEpisode.Path_Band_h) * this.ratioHeight;
			float x											= (Screen.width / 2) - (width / 2);
			string revolePath								= ResList_StoryBoardEpisode.Path_Band;
			// A "long" band type swaps in wider 586-pixel artwork and recenters it.
			if ((tbl["bundType"] as string).Equals("long")) {
				width	= 586.0f * this.ratioWidth;
				height	= (ResList_StoryBoardEpisode.Path_Band_h) * this.ratioHeight;
				x									= (Screen.width / 2) - (width / 2);
				revolePath							= "Texture/StoryBoard/01collection_title_long";
			}
			this.sprBand						= new Sprite(revolePath);
			this.sprBand.rect				= new Rect(x, 0, width, height);
			this.sprBand.scaleMode		= ScaleMode.StretchToFill;
		}
		if (this.sprBand != null) {
			this.sprBand.Disp();
		}
	}

	/**
	 * 確認窓を表示する（保存）
	 */
	private void DispConfirmMenuForSelect()
	{
		if (!flgShowConfirmForSelect) {
			confirmMenuSelect											= null;
			return;
		}
		
		
		// The bounding box starts at the origin. It is positioned afterwards through offsetPosX
		// and offsetPosY, once boundingBoxWidth and boundingBoxHeight are known.
		if (confirmMenuSelect == null) {
			float width												= (ResList_StoryBoardEpisode.Path_SaveSel_w) * this.ratioWidth;
			float height											= (ResList_StoryBoardEpisode.Path_SaveSel_h) * this.ratioHeight;
			// ボタン
			float button_w												= (ResList_StoryBoardEpisode.Path_SaveSel_SelBtn_w) * this.ratioWidth;
			float button_h												= (ResList_StoryBoardEpisode.Path_SaveSel_SelBtn_h) * this.ratioHeight;
			float x2								= 0.0f * this.ratioWidth;
			float y2								= height + (0.0f * this.ratioHeight);
			// ウィンドウの矩形
			float boundingBoxX						= 0;
			float boundingBoxY						= 0;
			Rect boundingBox							= new Rect(boundingBoxX, boundingBoxY, width, height);
			// ボタンの矩形
			Rect rect								= new Rect(x2, y2, button_w, button_h);
			this.confirmMenuSelect								= new ConfirmMenu( ResList_StoryBoardEpisode.Path_SaveSel, boundingBox, rect, true, ResList_StoryBoardEpisode.Message_SaveSel, null);
			this.confirmMenuSelect.delegateFirstPushedFunc		= new CommonBase.CallBackFunc(FirstPushedForSelect);
			this.confirmMenuSelect.pushedCallBackFunc			= new CommonBase.CallBackFunc(SelectButtonForSelect);		// 共通ウインドウ
			this.confirmMenuSelect.scaleWidthForText				= ratioWidth;
			this.confirmMenuSelect.scaleHeightForText				= ratioHeight;
			this.confirmMenuSelect.offsetPosForWidth				= ((width / 2) - button_w) / 2;
			this.confirmMenuSelect.offsetPosForHeight				= -(height / 2) + (((height / 2) - button_h) / 2);
			this.confirmMenuSelect.textOffsetPosition				= new Vector2(0f, -(height / 4f) + 30f * this.ratioHeight);
			// はい
			string normal											= ResList_StoryBoardEpisode.Path_SaveSel_SelBtn_Normal;
			string select											= ResList_StoryBoardEpisode.Path_SaveSel_SelBtn_Select;
			this.confirmMenuSelect.AddButton(0, normal, select, select, normal, new Vector2(0, 0), ResList_StoryBoardEpisode.Message_SaveSel_Ok, null, null);
			// いいえ
			this.confirmMenuSelect.AddButton(1, normal, select, select, normal, new Vector2(this.confirmMenuSelect.offsetPosForWidth * 2, 0), ResList_StoryBoardEpisode.Message_SaveSel_Cancel, null, null);

			this.confirmMenuSelect.offsetPosX							= (Screen.width - confirmMenuSelect.boundingBoxWidth) / 2;	
			// Centered horizontally and set low: on a 1136-high screen with a 300-high box, (1136
			// - 300) / 1.2 is about 697.
			this.confirmMenuSelect.offsetPosY							= (Screen.height - confirmMenuSelect.boundingBoxHeight) / 1.2f;	
		}
		
		if (confirmMenuSelect != null) {
			confirmMenuSelect.Disp();
		}
	}
	
	// 選択ウインドウでボタンが選択されたら呼ばれる(保存確認)
	private void SelectButtonForSelect(int index)
	{
		// Always closes the selection dialog. "Yes" sets flgSaveData and opens the saving dialog,
		// and DispConfirmMenuForDispSaving turns that into the download.
		flgShowConfirmForSelect											= false;
		
		if (index == 0) {
			// XMLデータ
			flgSaveData												= true;
			flgShowConfirmForSaving									= true;
		}
	}

	/**
	 * 何かダイアログか表示されているか
	 */
	private bool IsShowDialog() {
		// The dialogs that block the download button and the ad link; a true result means at least
		// one is open.
		return (this.flgShowConfirmForBack || this.flgShowConfirmForCommon || this.flgShowConfirmForSaving || this.flgShowConfirmForSelect) ? true : false;
	}

	/**
	 * 確認窓を表示する（保存中）
	 */
	private void DispConfirmMenuForDispSaving()
	{		
		if (!flgShowConfirmForSaving) {
			confirmMenuSaving											= null;
			return;
		}
		
		// A dialog with no buttons, built with a 1 by 1 button rectangle and false for its button
		// option, placed at (Screen.height - height) / 1.3.
		if (confirmMenuSaving == null) {
			float width												= (ResList_StoryBoardEpisode.Path_Dialog_Saving_w) * this.ratioWidth;
			float height											= (ResList_StoryBoardEpisode.Path_Dialog_Saving_h) * this.ratioHeight;
			// ボタン
			float button_w												= (1.0f) * this.ratioWidth;
			float button_h												= (1.0f) * this.ratioHeight;
			float x2								= 0.0f * this.ratioWidth;
			float y2								= height;
			// ウィンドウの矩形
			float boundingBoxX						= (Screen.width - width) / 2;	
			float boundingBoxY						= ((Screen.height - height) / 1.3f) - (button_h * 1.0f / 2);	
			Rect boundingBox															= new Rect(boundingBoxX, boundingBoxY, width, height);
			// ボタンの矩形
			Rect rect								= new Rect(x2, y2, button_w, button_h);
			this.confirmMenuSaving								= new ConfirmMenu( ResList_StoryBoardEpisode.Path_Dialog_Saving, boundingBox, rect, false, ResList_StoryBoardEpisode.Message_Saveing, null);
			this.confirmMenuSaving.scaleWidthForText				= ratioWidth;
			this.confirmMenuSaving.scaleHeightForText				= ratioHeight;
			this.confirmMenuSaving.offsetPosForWidth				= ((width) - button_w) / 2;
			this.confirmMenuSaving.offsetPosForHeight				= -(height / 2) + (((height / 2) - button_h) / 2);
			this.confirmMenuSaving.textOffsetPosition				= new Vector2(0f, -(height / 10f) + 30f * this.ratioHeight + 5.0f);
		}
		
		if (confirmMenuSaving != null) {
			confirmMenuSaving.Disp();
			 
			// Starts the save only after the dialog's animation has finished. Clearing flgSaveData
			// first keeps it to one start per "yes". The coroutine runs on StoryBoardCharacter
			// because this class is not a MonoBehaviour.
			if (flgSaveData && !confirmMenuSaving.IsAnime()) {
				flgSaveData													= false;
				this.mStoryBoardCharacter.StartCoroutine(waitForSave(0.01f));
			}
		}
	}

	/**
	 * コルチン
	 */
	private IEnumerator waitForSave(float time){
		// A short delay before the save work, run from the coroutine.
		yield return new WaitForSeconds(time);
		saveForAndroid();
	}

	/**
	 * 保存結果
	 */
	private void resultSave (bool ret) {
		// Replaces the saving dialog with a common dialog holding the success or error text.
		// Clearing flgShowConfirmForSaving removes the saving dialog on the next frame.
		if (ret) {
			ShowConfirmForCommon(ResList_StoryBoardEpisode.Message_Saved);
		} else {
			ShowConfirmForCommon(ResList_StoryBoardEpisode.Message_SaveErr);
		}
		flgShowConfirmForSaving										= false;
	}
	private bool SaveImage(string imageName)
	{
		bool result													= false;
		return result;
	}

	private void saveForAndroid() {
		Debug.Log("saveForAndroid START");
		
		// 保存フラグ初期化
		saveResult = true;
		saveCount = 0;
		saveFileNum = 0;
		
		// 出力パスの取得
		string outputpath						= null;
		// Without the Android helper handles the save fails immediately and reports through
		// resultSave(false).
		if (getAndroidDecomeutil() == false) {
			resultSave (false);
			Debug.Log("saveForAndroid getAndroidDecomeutil null");
			return;
		}
		// Asks the helper's static getOutputPath for the target directory; null counts as failure.
		outputpath									= Util.CallStatic<string>("getOutputPath");
		Debug.Log("saveForAndroid outputPath=" + outputpath);
		if(outputpath == null) {
			resultSave (false);
			Debug.Log("saveForAndroid outputPath null");
			return;
		}

		// 保存ファイル数
		saveFileNum = 1;
		Hashtable tbl						= this.mEpiList[Global.storyItemId] as Hashtable;
		// The row's saveResName is appended both to a fixed remote base address and to the output
		// directory by plain concatenation, so the directory must end with its separator.
		string file											= tbl["saveResName"] as string;
		string inputpath										= "http://coin-items.example/item/list/" + file;

		// Keeps the output directory in pathName.
		pathName = outputpath;
		Debug.Log("saveForAndroid inputPath=" + inputpath);
		// The download runs as a coroutine hosted on StoryBoardCharacter.
		this.mStoryBoardCharacter.StartCoroutine(saveAndroidExec (inputpath, outputpath + file));
		Debug.Log("saveForAndroid END");
	}
	private IEnumerator saveAndroidExec (string inputFilePath, string outputFilePath) {
		Debug.Log("saveAndroidExec START");
		
		 // Sends a GET through WWW with the form's headers and an added Basic Authorization
		 // header; postData is null, so no body is sent.
		 WWWForm form = new WWWForm();
		 Hashtable headers = form.headers;
		 headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("<USER>:<PASSWORD>"));
		 WWW www = new WWW(inputFilePath, null, headers);
		
		// Suspends the coroutine until the download finishes or fails.
		yield return www;
		
		if (www.error == null) {
			
			try{
				// Writes the downloaded bytes, then has the helper's setGallery register the file.
				// Any exception here marks the save as failed.
				File.WriteAllBytes(outputFilePath, www.bytes);
				
				
				if (getAndroidDecomeutil()) {
					Util.CallStatic("setGallery", curActivity, outputFilePath);
				}
				
				saveCount++;
				Debug.Log("saveAndroidExec saveCount++");
			} catch {
				Debug.Log("saveAndroidExec WriteAllBytes Error");
				saveResult = false;
			}
			
		} else {
			Debug.Log("saveAndroidExec wwwerr: " + www.error);
			saveResult = false;
		}
		Debug.Log("saveAndroidExec saveFileNum=" + saveFileNum + "  saveCount=" + saveCount);
		// With saveFileNum 1, one successful write gives 1 >= 1 and reports success. Otherwise the
		// failure flag reports an error, so each save reports once.
		if (saveCount >= saveFileNum) {
			resultSave(true); // 結果OK
			saveCount = 0;
		} else if (saveResult == false) {
			resultSave(false); // 結果NG
		}
		
		
	}
	
	
	/** Androidユーティルを取得 */
	private AndroidJavaClass curClass;
	private AndroidJavaObject curActivity;
	private AndroidJavaClass Util;
	
	/**Android時だけ走る*/
	private bool getAndroidDecomeutil() {
		// Creates the handles on the first call and on any call after one of them is null; once
		// all three are set it returns true without new lookups.
		if (curClass == null || curActivity == null || Util == null) {
			curClass			= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			if (curClass == null) { return false; }
			
			curActivity			= curClass.GetStatic<AndroidJavaObject>("currentActivity");
			if (curActivity == null) { return false; }
			
			Util				= new AndroidJavaClass("jp.co.talbelia.coindiver.AdTool");
			if (Util == null) { return false; }
		}
		return true;
	}

	/**
	 * 共通ウインドウを表示する
	 */
	private void ShowConfirmForCommon(string message) {
		// Sets the flag and text for the next frame. An already built menu is not rebuilt unless
		// confirmMenuCommon is set to null, as SelectConfirmMenuForCommon does before changing the
		// message.
		this.flgShowConfirmForCommon								= true;
		this.strMessageForConfirmCommon								= message;
	}

	private void DispConfirmMenuForCommon() {
		if (!this.flgShowConfirmForCommon) {
			confirmMenuCommon											= null;
			return;
		}

		if (confirmMenuCommon == null) {
			float width												= (ResList_StoryBoardEpisode.Path_CommonDialog_w) * this.ratioWidth;
			// The error state uses the Sub height from ResList; every other state uses the normal
			// height.
			float height											= (this.mExChangeState == EXCHANGE_STATE.STATE_ERROR) ? (ResList_StoryBoardEpisode.Path_CommonDialog_Sub_h) * this.ratioHeight : (ResList_StoryBoardEpisode.Path_CommonDialog_h) * this.ratioHeight;
			// ボタン
			float button_w												= (ResList_StoryBoardEpisode.Path_CommonDialog_SelBtn_w) * this.ratioWidth;
			float button_h												= (ResList_StoryBoardEpisode.Path_CommonDialog_SelBtn_h) * this.ratioHeight;
			float x2								= 0.0f * this.ratioWidth;
			float y2								= height + (0.0f * this.ratioHeight);
			// ウィンドウの矩形
			float boundingBoxX						= (Screen.width - width) / 2;
			// Placed in the lower part of the screen, at (Screen.height - height) / 1.25, raised
			// by half a button height.
			float boundingBoxY						= ((Screen.height - height) / 1.25f) - (button_h * 1.0f / 2);
			Rect boundingBox						= new Rect(boundingBoxX, boundingBoxY, width, height);
			// ボタンの矩形
			Rect rect								= new Rect(x2, y2, button_w, button_h);
			// メッセージ
			string message							= this.strMessageForConfirmCommon;
			// 10000コイン交換確認
			if (this.strMessageForConfirmCommon.Equals(ResList_StoryBoardEpisode.Message_NoItemFor10000Coin)) {
				Hashtable tbl							= this.mEpiList[Global.storyItemId] as Hashtable;
				message									= "\n\n" + tbl["releaseCoin"] + ResList_StoryBoardEpisode.Message_NoItemFor10000Coin + ResList_StoryBoardEpisode.Message_NoItemForHaveCoin + SaveManager.poolCoin;
				mExChangeState = EXCHANGE_STATE.STATE_START;
			}
			this.confirmMenuCommon										= new ConfirmMenu( ResList_StoryBoardEpisode.Path_CommonDialog, boundingBox, rect, false, message, null);
			this.confirmMenuCommon.pushedCallBackFunc					= new CommonBase.CallBackFunc(SelectConfirmMenuForCommon);		// 共通ウインドウ
			this.confirmMenuCommon.scaleWidthForText					= ratioWidth;
			this.confirmMenuCommon.scaleHeightForText					= ratioHeight;
			this.confirmMenuCommon.offsetPosForWidth					= ((width) - button_w) / 2;
			this.confirmMenuCommon.offsetPosForHeight					= -(height / 2) + (((height / 2) - button_h) / 2);
			this.confirmMenuCommon.textOffsetPosition					= new Vector2(0f, -(height / 4f) + 30f * this.ratioHeight);
			// はい
			string normal												= ResList_StoryBoardEpisode.Path_CommonDialog_SelBtn_Normal;
			string select												= ResList_StoryBoardEpisode.Path_CommonDialog_SelBtn_Select;
			// START, ERROR and SHOP get a confirm and a cancel button. NONE, COMP and COIN_ADD get
			// one OK button. Only START labels the confirm button as exchange.
			if ((this.mExChangeState != EXCHANGE_STATE.STATE_COMP) && (this.mExChangeState != EXCHANGE_STATE.STATE_NONE) && (this.mExChangeState != EXCHANGE_STATE.STATE_COIN_ADD)) {
				this.confirmMenuCommon.offsetPosForWidth					= ((width) - button_w) / 2 - (button_w / 1.5f);
				this.confirmMenuCommon.offsetPosForHeight					= -(height / 2) + (((height / 2) - button_h) / 2);
				this.confirmMenuCommon.textOffsetPosition					= new Vector2(0f, -(height / 4f) + 30f * this.ratioHeight);
				string strOk = (this.mExChangeState == EXCHANGE_STATE.STATE_START) ? ResList_StoryBoardEpisode.Message_Dialog_Exchange : ResList_StoryBoardEpisode.Message_CommonDialog_Ok;
				this.confirmMenuCommon.AddButton(0, normal, select, select, normal, new Vector2(0, 0), strOk, null, null);
				// いいえ
				this.confirmMenuCommon.AddButton(1, normal, select, select, normal, new Vector2(button_w + ((button_w / 3)), -button_h), ResList_StoryBoardEpisode.Message_Back_Cancel, null, null);
			} else {
				this.confirmMenuCommon.AddButton(0, normal, select, select, normal, new Vector2(0, 0), ResList_StoryBoardEpisode.Message_CommonDialog_Ok, null, null);
			}
		}

		if (confirmMenuCommon != null) {
			confirmMenuCommon.Disp();
		}
	}

	// 選択ウインドウでボタンが選択されたら呼ばれる(保存確認)
	private void SelectConfirmMenuForCommon(int index) {
		// Cleared first. A branch that calls ShowConfirmForCommon sets it again within the same
		// call, so Disp never sees it off.
		this.flgShowConfirmForCommon = false;

		// 交換確認中ならば
		if (this.mExChangeState == EXCHANGE_STATE.STATE_START) {
			// 交換した
			string message = "";
			if (index == 0)
			{
				this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);

				// Needed because the flag is turned on again before the next Disp; without it the
				// old menu would keep the old message.
				confirmMenuCommon										= null;
				// コストをはらう
				Hashtable tbl							= this.mEpiList[Global.storyItemId] as Hashtable;
				int costCoin							= int.Parse((string)tbl["releaseCoin"]);
				// Trace: a cost of 10000 with 12000 pool coins sets the story state to -1, sets
				// mExChangeFlag and cuts both coin counters to 2000. Nulling btnDownLoad and
				// mSprCard rebuilds them with download textures and the "on" image.
				if (costCoin <= SaveManager.poolCoin) {
					SaveManager.SetStoryState(0, (ITEM_OBJ_TYPE)int.Parse((string)tbl["group"]), int.Parse((string)tbl["id"]), -1);
					this.mExChangeFlag = true;
					Global.poolCoin											-= costCoin;
					SaveManager.poolCoin									-= costCoin;
					this.btnDownLoad										= null;
					this.mStoryBoardCharacter.UpdateWallTex();
					this.mSprCard = null;
					message			= ResList_StoryBoardEpisode.Message_Succes;
					this.mExChangeState = EXCHANGE_STATE.STATE_COMP;
				} else {
					// Not enough coins: the message shows the magic-point cost of ADD_COIN_1000
					// and the points held, and the ERROR state offers buying coins next.
					message															= ResList_StoryBoardEpisode.Message_Error + Global.ConsumptionMagicPoint(GL_ITEM_BUTTON.ADD_COIN_1000) + ")" + ResList_StoryBoardEpisode.Message_Have_Magic + Global.magicPoint;
					this.mExChangeState = EXCHANGE_STATE.STATE_ERROR;
				}
				
				ShowConfirmForCommon(message);
			}
			else
			{
				this.flgShowConfirmForCommon						= false;
				this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_CANCEL);
				// Cancel ends the exchange flow.
				this.mExChangeState = EXCHANGE_STATE.STATE_NONE;
			}
		} else if (this.mExChangeState == EXCHANGE_STATE.STATE_COMP) {
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
			this.mExChangeState = EXCHANGE_STATE.STATE_NONE;
		} else if (this.mExChangeState == EXCHANGE_STATE.STATE_ERROR) {
			if (index == 0)
			{
				string message = "";
				this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
				
				confirmMenuCommon										= null;
				// コインを増やしたノダ
				int addMagicPoint										= Global.ConsumptionMagicPoint(GL_ITEM_BUTTON.ADD_COIN_1000);

				// Checks the saved magic points against the cost. On success it deducts from both
				// the Global and SaveManager copies and adds 1000 coins to both. Otherwise it
				// moves to SHOP.
				if (SaveManager.magicPoint >= addMagicPoint) {
					Global.magicPoint										-= addMagicPoint;
					SaveManager.magicPoint									-= addMagicPoint;
					Global.poolCoin											+= 1000;
					SaveManager.poolCoin									+= 1000;
					message													= ResList_StoryBoardEpisode.Message_Coin_Add;
					this.mExChangeState = EXCHANGE_STATE.STATE_COIN_ADD;
				} else {
					message													= ResList_StoryBoardEpisode.Message_MagicPoint_None;
					this.mExChangeState = EXCHANGE_STATE.STATE_SHOP;
				}
				
				ShowConfirmForCommon(message);
			}
			else
			{
				this.flgShowConfirmForCommon						= false;
				this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_CANCEL);
				this.mExChangeState = EXCHANGE_STATE.STATE_NONE;
			}
		} else if (this.mExChangeState == EXCHANGE_STATE.STATE_COIN_ADD) {
			// Only plays a sound; the state stays COIN_ADD until the next exchange message sets
			// STATE_START again.
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
		} else if (this.mExChangeState == EXCHANGE_STATE.STATE_SHOP) {
			if (index == 0)
			{
				this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
				
				this.flgShowConfirmForCommon						= false;
				Global.showLoading									= true;// ローディング表示
				this.mExChangeState = EXCHANGE_STATE.STATE_NONE;
				// Leaves for the shop scene with the loading display on; the state is reset first.
				this.mStoryBoardCharacter.NextScreen(Global.GetShopNameOfScene(), GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
			}
			else
			{
				this.flgShowConfirmForCommon						= false;
				this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_CANCEL);
				this.mExChangeState = EXCHANGE_STATE.STATE_NONE;
			}
		} else if (this.mExChangeState == EXCHANGE_STATE.STATE_NONE) {
			this.mStoryBoardCharacter.SePlay(GL_SE_TYPE.SE_DECIDE);
		}
	}
	/**
	 * 全レアに対しての制覇率計算
	 */
	public float GetCollectionPercent() {
		// Returns 100 only when every item of the listed groups is fully collected, in units of
		// Global.fallItemMax per episode. Item groups 2 to 6 add each saved count, with negative
		// counts taken as 0, against the episode count of the linked group. Groups 100 to 102 add
		// fallItemMax for each episode whose releaseLevel the player has reached.
		System.Collections.ArrayList tblCollection = new System.Collections.ArrayList();
		tblCollection.Add(2);
		tblCollection.Add(3);
		tblCollection.Add(4);
		tblCollection.Add(5);
		tblCollection.Add(6);

		int openedEpisodeCount = 0;
		int maxEpisodeCount = 0;

		foreach(int tbl in tblCollection) {
			ITEM_OBJ_TYPE type = (ITEM_OBJ_TYPE)tbl;
			int itemCount = StoryCastInfo.GetCountFromItemGroup(tbl);
			for(int j=0; j<itemCount; j++){
				GetItemState state = new GetItemState();
				state.itemObjType = type;
				state.cnt = SaveManager.GetItemGetState(0, type, j);
				if (state.cnt < 0) {
					state.cnt = 0;
				}
				Hashtable tblTmp = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(tbl, j);
				int episodeGroup = int.Parse(tblTmp["episodeGroup"] as string);
				System.Collections.ArrayList tblEpisodeList = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
				state.cntMax = tblEpisodeList.Count;
				state.complete = (state.cnt >= state.cntMax) ? true : false;
				openedEpisodeCount += state.cnt;
				maxEpisodeCount += state.cntMax;
			}
		}

		tblCollection = null;
		tblCollection = new System.Collections.ArrayList();
		tblCollection.Add(100);
		tblCollection.Add(101);
		tblCollection.Add(102);

		foreach(int tbl2 in tblCollection) {
			ITEM_OBJ_TYPE type2 = (ITEM_OBJ_TYPE)tbl2;
			int itemCount = StoryCastInfo.GetCountFromItemGroup(tbl2);
			for(int j=0; j<itemCount; j++){
				int cnt = 0;
				GetItemState state = new GetItemState();
				state.itemObjType = type2;

				Hashtable tblTmp = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(tbl2, j);
				int episodeGroup = int.Parse(tblTmp["episodeGroup"] as string);
				System.Collections.ArrayList tblEpisodeList = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
				state.cntMax = tblEpisodeList.Count;
				
				foreach(Hashtable tblEpisode in tblEpisodeList) {
					int releaseLevel			= int.Parse((string)tblEpisode["releaseLevel"]);
					if (Global.level >= releaseLevel) {
						cnt						+= Global.fallItemMax;
					}
				}
				state.cnt = cnt;

				state.complete = (state.cnt >= state.cntMax) ? true : false;
				openedEpisodeCount += state.cnt;
				maxEpisodeCount += state.cntMax;
			}
		}

		// Example: an opened total of 30 against a maximum of 10 with fallItemMax 3 gives 30 / 10
		// * 100 / 3 = 100. With no episodes at all, 0 / 0 gives NaN, which never equals 100.
		return (((float)openedEpisodeCount / (float)maxEpisodeCount) * 100) / Global.fallItemMax;
	}

	/// <summary>
	/// Output directory last returned by getOutputPath during a save.
	/// </summary>
	public string pathName
	{
		get{ return namePath; }
		set{ namePath = value; }
	}
}
