// The collection screens: StoryBoard, StoryBoardCharacter with its episode overlay, Realization and
// VoiceQuest, played from their scenes with the saved state each job needs.
public class CollectionTests
{
	// StoryBoard: 右矢印, 1ページ目のまどか, 2ページ目のコイン交換. StoryBoardCharacter: フッター, 1枚目と2枚目の壁紙
	const string RightArrow = "tap 600 840", Madoka = "tap 180 320", CoinCard = "tap 180 560", FooterLeft = "tap 90 920";
	const string Tile0 = "tap 140 290", Tile1 = "tap 320 290";
	// 壁紙の窓: 保存/交換, 保存確認の「はい」, 結果の OK, 2ボタンの左, とじる
	const string SaveOrExchange = "tap 320 660", SaveYes = "tap 185 745", DialogOk = "tap 320 714", DialogLeft = "tap 220 710", Close = "tap 320 800";

	// the magic point costs the Download scene hands on (a scene started directly has none): 5 each
	static void MagicCosts()
	{
		for (int i = 0; i <= (int)GL_ITEM_BUTTON.ONE_VOICE; i++) Global.SetConsumptionMagicPoint(5, i == 0);
	}

	[Fact]
	public void StoryBoardShowsTheShareAndOpensTheCardTapped()
	{
		Play play = new Play();
		SaveManager.SetItemGetState(0, ITEM_OBJ_TYPE.MADOKA_JEM, 0, 9);	// 9 of 72 → 12 %
		using (play.Start("StoryBoard")) {
			string screen = play.Do("wait 30", "screen");
			Assert.EndsWith("03_story_no_1\ntexture (503,747 38x46) Texture/Common/Number/03_story_no_2", screen);
			// drawn by depth: the right arrow (1100), queued before the cast buttons (200), comes after them
			Assert.True(screen.IndexOf("Texture/Common/Button/00arrow_n") > screen.LastIndexOf("cor_btn_"));
			play.Do(RightArrow, "wait 30", CoinCard);
			Assert.True(play.WaitFor("StoryBoardCharacter"));
			Assert.Contains("Texture/StoryBoard/cor_title_coin", play.Do("wait 30", "screen"));
			play.Do(FooterLeft);
			Assert.True(play.WaitFor("StoryBoard"));
			play.Do("wait 30", "back");
			Assert.True(play.WaitFor("MainGame"));
		}
	}

	[Fact]
	public void WallpaperIsSavedAndWithoutNetworkTheErrorShows()
	{
		string dir = Path.Combine(Path.GetTempPath(), "walls-" + Guid.NewGuid());
		string file = Path.Combine(dir, "ep_1_0.png");
		Environment.SetEnvironmentVariable("GAME_OUTPUT_DIR", dir);
		Play play = new Play();
		SaveManager.SetItemGetState(0, ITEM_OBJ_TYPE.MADOKA_JEM, 0, 3);
		try {
			using (play.Start("StoryBoard")) {
				play.Do("wait 30", Madoka);
				Assert.True(play.WaitFor("StoryBoardCharacter"));
				play.Do("wait 30", Tile0, "wait 30", SaveOrExchange, "wait 30", SaveYes, "wait 60");
				Assert.Contains("画像を保存しました", play.Screen());
				Assert.True(File.Exists(file));
				Assert.Equal(new[] { file }, AdTool.gallery);

				File.Delete(file);
				play.Do(DialogOk, "network off", "wait 10", SaveOrExchange, "wait 30", SaveYes, "wait 60");
				Assert.Contains("画像を保存できませんでした", play.Screen());
				Assert.False(File.Exists(file));
			}
		} finally {
			Environment.SetEnvironmentVariable("GAME_OUTPUT_DIR", null);
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void EpisodeIsUnlockedWithCoinsAndTooFewTakesNothing()
	{
		Play play = new Play();
		SaveManager.poolCoin = 2500;
		MagicCosts();
		using (play.Start("StoryBoard")) {
			play.Do("wait 30", RightArrow, "wait 30", CoinCard);
			Assert.True(play.WaitFor("StoryBoardCharacter"));
			play.Do("wait 30", Tile0, "wait 30", SaveOrExchange, "wait 30", DialogLeft, "wait 30");
			Assert.Equal(500, SaveManager.poolCoin);
			Assert.Equal(-1, SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)10001, 0));

			// 3000 枚の2枚目: コインも魔力ポイント (0) も足りない
			play.Do(DialogOk, "wait 10", Close, "wait 30", Tile1, "wait 30", SaveOrExchange, "wait 30", DialogLeft, "wait 30");
			Assert.Contains("コインが足りません", play.Screen());
			play.Do(DialogLeft, "wait 30");
			Assert.Contains("魔力ポイントが足りません", play.Screen());
			Assert.Equal(500, SaveManager.poolCoin);
			Assert.Equal(0, SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)10001, 1));
		}
	}

	[Fact]
	public void RealizationSellsAHeldItemAfterTheIntro()
	{
		Play play = new Play();
		SaveManager.poolCoin = 100;
		for (int i = 0; i < 4; i++) SaveManager.SetSpecialItemGetState(0, ITEM_OBJ_TYPE.SPECIAL_ITEM_1, i, 1);
		using (play.Start("Realization")) {
			play.Do("wait 30", "tap 280 140", "wait 10");
			Assert.DoesNotContain("11mp_dialog_0", play.Screen());		// the intro first: the item tap is ignored
			play.Do("tap 320 649", "wait 10", "tap 280 200", "wait 10", "tap 320 660", "wait 10");
			Assert.True(SaveManager.initMagicalPrize);
			Assert.Equal(100, SaveManager.poolCoin);					// none held: the dialog only closes
			Assert.Equal(5f, Global.mSpSideFallCntRate);

			play.Do("tap 280 140", "wait 10", "tap 230 623", "wait 10");
			Assert.Equal(0, SaveManager.GetSpecialItemGetState(0, ITEM_OBJ_TYPE.SPECIAL_ITEM_1, 0));
			Assert.Equal(110, SaveManager.poolCoin);
			Assert.Equal(110, Global.poolCoin);
			Assert.Equal(0f, Global.mSpSideFallCntRate);				// level 1 → 0
		}
	}

	[Fact]
	public void VoiceQuestUnlocksWithMagicPointsAndPlaysACompleteSet()
	{
		Play play = new Play();
		SaveManager.magicPoint = 7;
		MagicCosts();
		Global.SetupForInit();
		Global.IsInit(true);			// as the main game, which leads here, has done
		VoiceMan voices = VoiceMan.GetInstance();
		foreach (VoiceItem item in voices.GetVoiceItemList(VoiceItem.Character.Sayaka)) voices.BuyItem(item);
		using (play.Start("VoiceQuest")) {
			VoiceItem first = (VoiceItem)voices.GetVoiceItemList(VoiceItem.Character.Madoka)[0];
			string screen = play.Do("wait 30", "screen");
			Assert.True(screen.IndexOf("vq_main_bg") < screen.IndexOf("vq_vbtn_base"));		// the tiles over the panel, not under it
			play.Do("tap 98 169", "wait 10", "tap 180 578", "wait 10");
			Assert.True(first._isPlayed);
			Assert.Equal(2, Global.magicPoint);

			play.Do("tap 246 169", "wait 10");							// 2 points, 5 needed
			Assert.Contains("魔力ポイントが足りません", play.Screen());
			play.Do("tap 460 578", "wait 10");
			Assert.Equal(2, Global.magicPoint);

			play.Do("tap 265 700", "wait 10", "tap 98 169", "wait 10");	// さやか: all heard, so a line plays
			Assert.True(voices.IsPlaying());
			play.Do("tap 100 912");
			Assert.True(play.WaitFor("MainGame"));
		}
	}
}
