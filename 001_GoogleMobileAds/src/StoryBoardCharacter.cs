/*
 * Draws a collection board for the episode group in Global.episodeGroup with Unity's
 * immediate-mode OnGUI: a background, a window, title art, a grid of episode thumbnails and,
 * depending on the group number, gem-count icons, pool-coin prices or unlock levels under each
 * thumbnail. Start loads the group's episode rows and cast row once, and the Disp methods read
 * them on every frame. Each OnGUI pass clears SpriteRender, lets each Disp method queue its
 * sprites, then renders. The Disp methods build their sprites on first use and keep them, so the
 * layout follows the screen size of that first frame. Tapping a thumbnail opens a
 * StoryBoardEpisode panel, which Update drops once it reports closed, and marks that entry's new
 * badge as seen in the save data.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryBoardCharacter : CommonObject {
	/// <summary>
	/// One Hashtable per episode of the group, read by key ("necessary", "releaseLevel",
	/// "releaseCoin", visual names). Its order fixes grid position and the tap index.
	/// </summary>
	private ArrayList epiList;
	private ArrayList texList;
	private List<Sprite> mJemCntList;
	private List<Sprite> mReleaseLevelList;
	private List<Sprite> mReleaseCoin;
	private Sprite sprBG;
	private Sprite mSprDescription;
	private FooterButtons btnFooter;
	public Texture texBtnLeftNormal;
	public Texture texBtnLeftHighlight;
	public Texture texBtnLeftSelect;
	public Texture texBtnLeftDisable;
	public AudioClip audioButtonPushed;
	public AudioClip audioButtonCancel;
	public AudioClip audioSlide;
	private ArrayList newList;
	/// <summary>
	/// Cast row for the group; its "itemGroup" string is parsed wherever save data is read or
	/// written.
	/// </summary>
	private Hashtable hashInfo;
	/// <summary>
	/// Per-thumbnail new-badge state, indexed like texList: -1 means no badge, 1 means a badge is
	/// showing and not yet tapped, 0 means the entry is not unlocked.
	/// </summary>
	private ArrayList stateList;
	/// <summary>
	/// Phase in radians of the new-badge blink, kept in [0, 2π).
	/// </summary>
	private float alpha;
	/// <summary>
	/// Phase speed in radians per second; at 2.0 one full blink takes π seconds, about 3.1 s.
	/// </summary>
	private float addAlpha = 2.0f;
	private Sprite sprLogo;
	private Sprite sprName;
	private Sprite mSprWindow;
	private StoryBoardEpisode mStoryBoardEpisode;
	/// <summary>
	/// Number of gem icons drawn per episode.
	/// </summary>
	private const int MAX_RELEASE_NUM = 3;
	/// <summary>
	/// Group numbers from this value up use the unlock-level layout instead of the gem-count
	/// layout.
	/// </summary>
	private const int LEVEL_ONLY_PUNCTUATION = 6;

	#region system
	void Start() {
		epiList = StoryEpisodeInfo.GetInfoFromGroup(Global.episodeGroup);
		hashInfo = StoryCastInfo.GetInfoFromEpisodeGroup(Global.episodeGroup);
	}
	
	void Update() {
		if (mStoryBoardEpisode != null && mStoryBoardEpisode.IsClose()) {
			mStoryBoardEpisode = null;
		}
	}

	/// <summary>
	/// Runs several times per frame; because every sprite is cached after its first build, each
	/// pass only queues and draws.
	/// </summary>
	void OnGUI() {
		if (Global.IsInit()) {
			Global.SetupForInit();
		}
		// ★GUI.depthはSetupForInitが終わらないと変更できない
		if (IsInit()) {
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}

		// Everything queued between Clear and Render makes up this frame, so every Disp call must
		// sit between these two lines.
		SpriteRender.Clear();

		DispBG();
		DispWindow();
		DispDescription();
		DispFooterButtons();
		DispTexWall();
		DispJemCnt();
		DispReleaseCoin();
		DispReleaseLevel();
		DispLogo();
		DispCollectionName();
		// The episode panel is queued last, after the board it covers.
		if (mStoryBoardEpisode != null) {
			mStoryBoardEpisode.Disp();
		}

		SpriteRender.Render();
	}
	#endregion

	#region 背景
	private void DispBG() {
		if (sprBG == null) {
			// The background scales with Global's ratio helpers, while the other pieces use the
			// inherited ratioWidth and ratioHeight.
			float ratioW = Global.GetWidthOfScreenRatioRev();
			float ratioH = Global.GetHeightOfScreenRatioRev();
			float width = ResList_StoryBoard.Path_Bg_w * ratioW;
			float height = ResList_StoryBoard.Path_Bg_h * ratioH;
			sprBG = new Sprite(ResList_StoryBoard.Path_Bg);
			// Centred on the screen.
			sprBG.rect = new Rect((Screen.width - width) / 2.0f, (Screen.height - height) / 2.0f, width, height);
			sprBG.scaleMode = ScaleMode.StretchToFill;
		}

		if (sprBG != null) {
			sprBG.Disp();
		}
	}
	#endregion

	#region ウィンドウ
	private void DispWindow() {
		if (mSprWindow == null) {
			float width = 640.0f * ratioWidth;
			float height = 708.0f * ratioHeight;
			float startX = (Screen.width - width) / 2.0f;
			float startY = (Screen.height - height) / 2.0f + 20.0f * ratioHeight;		//フッターの20pixelがある場合に配置できる開始位置
			mSprWindow = new Sprite("Texture/StoryBoard/cor_window_02");
			mSprWindow.rect = new Rect(startX, startY, width, height);
			mSprWindow.scaleMode = ScaleMode.StretchToFill;
		}

		if (mSprWindow != null) {
			mSprWindow.Disp();
		}		
	}
	#endregion

	#region ロゴ
	private void DispLogo() {
		if (sprLogo == null) {
			float width = 360.0f * ratioWidth;
			float height = 146.0f * ratioHeight;
			float startX = Screen.width / 2 - width / 2.0f;
			float startY = 0.0f;
			string resName = "Texture/StoryBoard/01collection_title_short";
			// A "long" bundType swaps in the wide title art, 586 instead of 360 scaled units, and
			// still centres it horizontally.
			if ((hashInfo["bundType"] as string).Equals("long")) {
				resName = "Texture/StoryBoard/01collection_title_long";
				width = 586.0f * ratioWidth;
				height = 146.0f * ratioHeight;
				startX = Screen.width / 2 - width / 2.0f;
				startY = 0.0f;
			}
			sprLogo = new Sprite(resName);
			sprLogo.rect = new Rect(startX, startY, width, height);
			sprLogo.scaleMode = ScaleMode.StretchToFill;
		}
		
		if (sprLogo != null) {
			sprLogo.Disp();
		}		
	}
	#endregion

	#region 仲間の名称
	private void DispCollectionName() {
		if (sprName == null) {
			// Width and height come from the cast row as strings and are scaled by the screen
			// ratio.
			float width = float.Parse(hashInfo["titleW"] as string) * ratioWidth;
			float height = float.Parse(hashInfo["titleH"] as string) * ratioHeight;
			float startX = Screen.width / 2 - width / 2.0f;
			float startY = 40.0f * ratioHeight;
			string resName = hashInfo["groupResName"] as string;
			sprName = new Sprite(resName);
			sprName.rect = new Rect(startX, startY, width, height);
			sprName.scaleMode = ScaleMode.StretchToFill;
		}
		
		if (sprName != null) {
			sprName.Disp();
		}		
	}
	#endregion
	
	#region フッター
	private void DispFooterButtons() {
		if (btnFooter == null) {
			btnFooter = new FooterButtons();
			btnFooter.SetLeftButton(texBtnLeftNormal, texBtnLeftHighlight, texBtnLeftSelect, texBtnLeftDisable, string.Empty);
			btnFooter.btnLeft.hardKeyType = GL_HARD_KEY_TYPE.NONE;
			btnFooter.btnLeft.delegateFirstPushedFunc = FirstPushedForCommon;
		} 
		if (btnFooter != null) {
			// Locks the footer while a screen change is loading, so the back button can't fire
			// twice.
			btnFooter.selectLocked = (Global.showLoading) ? true : false;
			btnFooter.Disp();
			
			// The back action leads to SelectConfirmForBack with index 0, which starts loading and
			// fades to the "StoryBoard" screen.
			if (btnFooter.btnLeft.IsAction()) {
				SelectConfirmForBack(0);
			}
		}
	}
	
	///<summary>
	///共通処理はここに記載します.
	///FirstPushedが呼ばれたときに、各処理が始まる前に処理されます.
	///</summary>
	private void FirstPushedForCommon(int index) {
		Global.SePlayOneShot("AudioSe", audioButtonPushed);
	}
	
	/// <summary>
	/// Index 0 plays the push sound; any other index plays the cancel sound.
	/// </summary>
	public void SePlay(int index) {
		if (index == 0) {
			Global.SePlayOneShot("AudioSe", audioButtonPushed);
		} else {
			Global.SePlayOneShot("AudioSe", audioButtonCancel);
		}
	}
	
	private void SelectConfirmForBack(int index) {
		if (index == 0) {
		    Global.showLoading = true;
		    NextScreen("StoryBoard", GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
		}
	}
	#endregion

	#region 説明文
	private void DispDescription() {
		// Group 10000 shows no description line; the cached sprite is dropped so it is rebuilt if
		// the group changes.
		if (Global.episodeGroup == 10000) {
			mSprDescription = null;
			return;
		}

		if (mSprDescription == null) {
			float width = 540.0f * ratioWidth;
			float height = 30.0f * ratioHeight;
			float startX = (Screen.width - width) / 2;
			float startY = (Screen.height - height) / 2 - 300.0f * ratioHeight;
			// Groups 6 and up get the level-up text, lower groups the gem text; group 10001 is
			// then overridden to the pool-coin text.
			string resPath = (Global.episodeGroup >= 6) ? "Texture/StoryBoard/cor_lvup_txt" : "Texture/StoryBoard/cor_sgget_txt";
			if (Global.episodeGroup == 10001) {
				resPath = "Texture/StoryBoard/cor_poolcoin_txt";
			}
			mSprDescription = new Sprite(resPath);
			mSprDescription.rect = new Rect(startX, startY, width, height);
			mSprDescription.scaleMode = ScaleMode.StretchToFill;
		}
		if (mSprDescription != null) {
			mSprDescription.Disp();
		}
	}
	#endregion
	
	#region ジェム取得数
	private void DispJemCnt() {
		// Gem icons appear only for groups below 6; other groups drop the cache and draw nothing
		// here.
		if (Global.episodeGroup >= LEVEL_ONLY_PUNCTUATION) {
			mJemCntList = null;
			return;
		}
		if (mJemCntList == null) {
			mJemCntList = new List<Sprite>();
			float width = 24.0f * ratioWidth;
			float height = 36.0f * ratioHeight;
			float temp = (Screen.width - width) / 2;
			float temp2 = (Screen.height - height) / 2;
			float startX = -205.0f * ratioWidth;
			float startY = -90.0f * ratioHeight;
			int cnt = 0;	
			foreach (Hashtable hash in epiList) {
				int necessary = int.Parse(hash["necessary"] as string);
				// The owned count comes from save data for the cast's item group at index 0, so it
				// is the same for every episode in the loop.
				int cnt2 = SaveManager.GetItemGetState(0, (ITEM_OBJ_TYPE)(int.Parse(hashInfo["itemGroup"] as string)), 0);
				// Remaining gems, clamped at zero. Example: necessary 3 and owned 1 gives 2
				// remaining, so 3 - 2 = 1 filled icon and two empty ones.
				int temp3 = necessary - cnt2;
				if (temp3 <= 0) {
					temp3 = 0;
				}
				for (int i = 0; i < MAX_RELEASE_NUM; i++) {
					string resPath = string.Empty;
					// The first MAX_RELEASE_NUM - remaining icons use the group's filled texture,
					// and the rest use the empty one.
					if ((MAX_RELEASE_NUM - temp3) > i) {
						resPath = "Texture/StoryBoard/cor_sgget_icon0" + Global.episodeGroup;
					} else {
						resPath = "Texture/StoryBoard/cor_sgget_icon_enp";
					}
					Sprite sprCnt = new Sprite(resPath);
					sprCnt.rect = new Rect(temp + startX, temp2 + startY, width, height);
					sprCnt.scaleMode = ScaleMode.StretchToFill;
					sprCnt.depth = 1100;
					mJemCntList.Add(sprCnt);
				
					// Each icon is placed one icon width right of the previous one.
					startX += width;	
				}
				
				// After entries 2, 5, 8 and so on (zero-based), the row wraps: x resets and y
				// drops 210 scaled units, giving three episodes per row.
				if (cnt != 0 && (cnt + 1) % 3 == 0) {
					startX = -205.0f * ratioWidth;
					startY += 210.0f * ratioHeight;
				} else {
					// Moves 105 units past the three icons, so episode columns sit 3 × 24 + 105 =
					// 177 units apart.
					startX += 105.0f * ratioWidth;
				}
				cnt++;	
			}
		}
		if (mJemCntList != null) {
			foreach (Sprite spr in mJemCntList) {
				spr.Disp();
			}		
		}
	}
	#endregion

	#region プールコイン
	private void DispReleaseCoin() {
		// Pool-coin prices are shown only for group 10001.
		if (Global.episodeGroup != 10001) {
			mReleaseCoin = null;
			return;
		}
		if (mReleaseCoin == null) {
			mReleaseCoin = new List<Sprite>();
			float width = 68.0f * ratioWidth;
			float height = 36.0f * ratioHeight;
			float temp = (Screen.width - width) / 2;
			float temp2 = (Screen.height - height) / 2;
			float startX = -205.0f * ratioWidth;
			float startY = -90.0f * ratioHeight;
			float jemWidth = 50.0f * ratioWidth;
			int epiCnt = 0;	
			foreach (Hashtable hash in epiList) {
				// A releaseCoin of 2000 picks the 2000 label; any other value shows the 3000
				// label.
				string resPath = (int.Parse(hash["releaseCoin"] as string) == 2000) ? "Texture/StoryBoard/cor_poolcoin_2000" : "Texture/StoryBoard/cor_poolcoin_3000";
				Sprite sprCnt = new Sprite(resPath);
				sprCnt.rect = new Rect(temp + startX, temp2 + startY, width, height);
				sprCnt.scaleMode = ScaleMode.StretchToFill;
				mReleaseCoin.Add(sprCnt);

				// Coin icon drawn 65 units right of the price label, on the same row.
				sprCnt = new Sprite("Texture/StoryBoard/cor_poolcoin_coin");
				sprCnt.rect = new Rect(temp + startX + 65.0f * ratioWidth, temp2 + startY, jemWidth, height);
				sprCnt.scaleMode = ScaleMode.StretchToFill;
				mReleaseCoin.Add(sprCnt);

				// Same three-per-row wrap as the gem icons, with a column step of 180 units.
				if (epiCnt != 0 && (epiCnt + 1) % 3 == 0) {
					startX = -205.0f * ratioWidth;
					startY += 210.0f * ratioHeight;
				} else {
					startX += 180.0f * ratioWidth;
				}
				epiCnt++;
			}
		}
		if (mReleaseCoin != null) {
			foreach (Sprite spr in mReleaseCoin) {
				spr.Disp();
			}
		}
	}
	#endregion

	#region 解放レベル
	private void DispReleaseLevel() {
		// Unlock levels show only for groups from 6 up to 9999.
		if (Global.episodeGroup >= 10000 || Global.episodeGroup < LEVEL_ONLY_PUNCTUATION) {
			mReleaseLevelList = null;
			return;
		}
		if (mReleaseLevelList == null) {
			mReleaseLevelList = new List<Sprite>();
			float width = 68.0f * ratioWidth;
			float height = 38.0f * ratioHeight;
			float temp = (Screen.width - width) / 2;
			float temp2 = (Screen.height - height) / 2;
			float startX = -135.0f * ratioWidth;
			float startY = -90.0f * ratioHeight;
			bool flgPunctuation = false;
			if (Global.episodeGroup >= LEVEL_ONLY_PUNCTUATION) {		//6以上かいとう専用の計算式にする
				flgPunctuation = true;
				startX = -170.0f * ratioWidth;
			}
			int epiCnt = 0;
			string resRoot = (flgPunctuation) ? "Texture/StoryBoard/cor_lvup_lv_" : "Texture/StoryBoard/cor_sgget_lv_";
			foreach (Hashtable hash in epiList) {
				// The releaseLevel string is appended to the texture root, so each level needs a
				// matching texture file.
				string resPath = hash["releaseLevel"] as string;
				Sprite sprCnt = new Sprite(resRoot + resPath);
				sprCnt.rect = new Rect(temp + startX, temp2 + startY, width, height);
				sprCnt.scaleMode = ScaleMode.StretchToFill;
				mReleaseLevelList.Add(sprCnt);

				// Three per row, using the same wrap as the other grids and a column step of 178
				// units.
				if (epiCnt != 0 && (epiCnt + 1) % 3 == 0) {
					startX = (flgPunctuation) ? -170.0f * ratioWidth : -135.0f * ratioWidth;
					startY += 210.0f * ratioHeight;
				} else {
					startX += (flgPunctuation) ? 178.0f * ratioWidth : 178.0f  * ratioWidth;
				}
				epiCnt++;
			}
		}
		if (mReleaseLevelList != null) {
			foreach (Sprite spr in mReleaseLevelList) {
				spr.Disp();
			}
		}
	}
	#endregion

	#region 壁紙
	/// <summary>
	/// Builds the thumbnail grid, its new badges and stateList together on the first pass after
	/// texList is null.
	/// </summary>
	private void DispTexWall() {
		if (texList == null) {
			texList = new ArrayList();
			newList = new ArrayList();
			stateList = new ArrayList();
			float width = 120.0f * ratioWidth;
			float height = 160.0f * ratioHeight;
			int disTempCnt = 0;
			int jum = 0;
			int cnt4 = 0;
			foreach (Hashtable hash in epiList) {
				// The counter resets before placing, so columns run 0 to 2 and jum counts rows.
				if (disTempCnt > 2) {
					disTempCnt = 0;
					jum++;
				}
				// Column 0 starts 1.5 thumbnail widths left of centre, and columns step 1.5
				// widths. Example: with width 120, column 2 sits 360 units right of column 0.
				float startX = (Screen.width / 2 - width / 2) - (width + width / 2);
				float startY = (Screen.height / 2 - height) - 110.0f * ratioHeight;
				float tempX = (width + width / 2) * disTempCnt;
				float tempY = 210.0f * ratioHeight * jum;					//２回目以降ジャンプする時に使う
				int tempCnt = int.Parse(hash["necessary"] as string);
				int cnt1 = SaveManager.GetItemGetState(0, (ITEM_OBJ_TYPE)(int.Parse(hashInfo["itemGroup"] as string)), 0);
				int cnt20 = 0;
				int cnt2 = int.Parse(hash["releaseLevel"] as string);
				string visual = "visualResNameForOff";
				// A thumbnail is lit when enough items are owned and the player level meets the
				// unlock level; an unlock level of -1 is excluded here.
				if (tempCnt <= cnt1 && Global.level >= cnt2 && cnt2 != -1) {
					visual = "visualResNameForOn";
				}
				// Entries with both values at -1 light up only at a collection rate of exactly
				// 100, except in item group 1000.
				if (tempCnt == -1 && cnt2 == -1 && GetCollectionPercent() == 100 && int.Parse(hashInfo["itemGroup"] as string) != 1000) {
					visual = "visualResNameForOn";
				}
				// In item group 1000, entries with both values at -1 follow their own saved story
				// state: any nonzero value lights them.
				if (tempCnt == -1 && cnt2 == -1  && int.Parse(hashInfo["itemGroup"] as string) == 1000) {
					Debug.Log("COIN1000 " + SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)(int.Parse(hash["group"] as string)), int.Parse(hash["id"] as string)));
					visual = (SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)(int.Parse(hash["group"] as string)), int.Parse(hash["id"] as string)) != 0) ? "visualResNameForOn" : "visualResNameForOff";
				}
				Sprite sprWall = new Sprite(hash[visual] as string);
				sprWall.rect = new Rect(startX + tempX, startY + tempY, width, height);
				// A tap calls SelectText with the index given to UpdatePush below, which counts
				// sprites in the same order as cnt4.
				sprWall.pushedCallBackFunc = SelectText;
				sprWall.scaleMode = ScaleMode.StretchToFill;
				sprWall.depth = 1100;
				texList.Add(sprWall);
				if (tempCnt <= cnt1 && Global.level >= cnt2) {
					if ((tempCnt != -1 && cnt2 != -1) 
					||  (tempCnt == -1 && cnt2 == -1 && GetCollectionPercent() == 100 && int.Parse(hashInfo["itemGroup"] as string) != 1000)
					|| (Global.level >= cnt2 && tempCnt == -1 && cnt2 != -1)) {
						// Saved story state for this entry: -1 means already seen, so no badge.
						cnt20 = SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)(int.Parse(hashInfo["itemGroup"] as string)), cnt4);
						if (cnt20 != -1) {
							float newWidth = 56.0f * ratioWidth;
							float newHeight = 56.0f * ratioHeight;
							sprWall = new Sprite("Texture/StoryBoard/03_story_new");
							sprWall.rect = new Rect((startX + tempX) + (width / 2) + (newWidth / 2), (startY + tempY) - (newHeight / 2), newWidth, newHeight);
							sprWall.depth = 1100;
							newList.Add(sprWall);
							// A first unlock (0) is saved as 1, so the badge persists until the
							// entry is tapped.
							if (cnt20 == 0) {
								cnt20 = 1;
								SaveManager.SetStoryState(0, (ITEM_OBJ_TYPE)(int.Parse(hashInfo["itemGroup"] as string)), cnt4, 1);
							}
						}
					}
				}
				// Recorded for every entry, even ones left at 0, so stateList indices stay aligned
				// with texList.
				stateList.Add(cnt20);
				cnt4++;
				disTempCnt++;
			}
		}
		if (texList != null) {
			int cnt3 = 0;
			foreach (Sprite sprTexWall in texList) {
				sprTexWall.Disp();
				// Checks for a tap inside the sprite's rect and reports its position in the list.
				sprTexWall.UpdatePush(sprTexWall.rect, cnt3);
				cnt3++;
			}		
		}
		if (newList != null) {
			// The phase advances with frame time and wraps at 2π so the float never grows without
			// bound.
			if (addAlpha > 0.0f) {
				alpha += addAlpha * Time.deltaTime;
				if (alpha > (Mathf.PI * 2.0f)) {
					alpha -= (Mathf.PI * 2.0f);
				}
			}
			foreach (Sprite sprWallNew in newList) {
				if (addAlpha > 0.0f) {
					// Maps the cosine into 0..1 so badges fade fully out and back in.
					sprWallNew.alphaColor = Mathf.Cos(alpha) * 0.5f + 0.5f;
				}
				sprWallNew.Disp();
			}
		}
	}

	private void SelectText(int index) {
		// Taps are ignored while an episode panel is open; Update clears the panel once it closes.
		if (mStoryBoardEpisode != null) {
			return;
		}
		// The tapped index is stored globally for the episode panel to use.
		Global.storyItemId = index;
		Global.SePlayOneShot("AudioSe", audioButtonPushed);

		// A showing badge is saved as -1 (seen), so it is gone the next time the grid is built.
		if ((int)stateList[index] == 1) {
			SaveManager.SetStoryState(0, (ITEM_OBJ_TYPE)(int.Parse(hashInfo["itemGroup"] as string)), index, -1);
		}

		mStoryBoardEpisode = new StoryBoardEpisode();
	}
	
	/// <summary>
	/// Clearing the three lists makes the next DispTexWall pass rebuild thumbnails, badges and
	/// states from the current save data.
	/// </summary>
	public void UpdateWallTex() {
		texList = null;
		newList = null;
		stateList = null;
	}
	#endregion
	
	#region その他
	private void SceneChangeNotification(){
	    TimerManager.Reset();
	}


	//収集率を更新して、パーセント取得する
	public float GetCollectionPercent() {
		// First pass over five item groups: each cast entry counts its saved item state, clamped
		// at 0, against the number of episodes in its group.
		ArrayList itemGroupList = new ArrayList();
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_31_COR_COMMON);
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_31_COR_MONSTERA);
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_31_COR_MONSTERB);
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_31_COR_MONSTERC);
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_31_COR_MONSTERD);
		
		int cnt = 0; //異形館の総開放数
		int maxCnt = 0; //異形館の総開放最大数
		
		//開発服と灰かぶり姫の仲間達の割合取得		
		foreach (int val in itemGroupList) {
			ITEM_OBJ_TYPE itemObjType = (ITEM_OBJ_TYPE)val;
			int CntMax = StoryCastInfo.GetCountFromItemGroup(val);
			for (int i = 0; i < CntMax; i++) {
				GetItemState getItemState = new GetItemState();
				getItemState.itemObjType = itemObjType;
				getItemState.cnt = SaveManager.GetItemGetState(0, itemObjType, i);//開放数
				if (getItemState.cnt < 0) {
					getItemState.cnt = 0;
				}
			
				//割合を取る場合は、idから上使えない
				Hashtable hash = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(val, i);
				int epiGroup = int.Parse(hash["episodeGroup"] as string);
				ArrayList epiList = StoryEpisodeInfo.GetInfoFromGroup(epiGroup);
				
				// Maximum for this cast entry is its group's episode count.
				getItemState.cntMax = epiList.Count;//開放最大数
				getItemState.complete = (getItemState.cnt >= getItemState.cntMax) ? true : false;
				
				cnt += getItemState.cnt;
				maxCnt += getItemState.cntMax;
			}
		}
		
		//２番目の収集率
		itemGroupList = null;
		// Second pass over three item groups, where progress comes from the player level instead
		// of item counts.
		itemGroupList = new ArrayList();
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_UNION_SR01);
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_UNION_SR02);
		itemGroupList.Add((int)ITEM_OBJ_TYPE._ID_UNION_SR03);
		
		//開発予備服と灰かぶり姫予備の仲間達の割合取得		
		foreach (int val in itemGroupList) {
			ITEM_OBJ_TYPE itemObjType = (ITEM_OBJ_TYPE)val;
			int CntMax = StoryCastInfo.GetCountFromItemGroup(val);
			for (int i = 0; i < CntMax; i++) {
				int cnt2 = 0;//開放最大数
				GetItemState getItemState = new GetItemState();
				getItemState.itemObjType = itemObjType;
				
				//割合を取る場合は、idから上使えない
				Hashtable hash = StoryCastInfo.GetInfoFromItemGroupAndSubIndex(val, i);
				int epiGroup = int.Parse(hash["episodeGroup"] as string);
				ArrayList epiList = StoryEpisodeInfo.GetInfoFromGroup(epiGroup);
				
				getItemState.cntMax = epiList.Count;
				foreach (Hashtable epiHash in epiList){
					int nesesarryLv = int.Parse(epiHash["releaseLevel"] as string);
					// Each episode whose unlock level is met adds MAX_RELEASE_NUM. Example: two
					// episodes with one level met gives cnt 3 against cntMax 2.
					if (Global.level >= nesesarryLv) {
						cnt2 += MAX_RELEASE_NUM;				//開放数
					}
				}
				getItemState.cnt = cnt2;
				getItemState.complete = (getItemState.cnt >= getItemState.cntMax) ? true : false;
				
				cnt += getItemState.cnt;
				maxCnt += getItemState.cntMax;
			}
		}	

		// Overall ratio as a percentage, divided by Global.fallItemMax. Example: cnt 30, maxCnt 60
		// and fallItemMax 1 gives 50.
		return (((float)cnt / (float)maxCnt) * 100.0f / Global.fallItemMax);
	}
	#endregion
}
