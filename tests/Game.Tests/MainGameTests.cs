/*
 * Plays MainGame through the Play harness, sending tap, press, wait, pause and network commands,
 * then checks Global and SaveManager fields, board objects and the printed screen. ToMainGame
 * brings every test from Download to MainGame. Online it passes LoginBonus and JackPot and pins
 * the day and the jackpot sync time; offline it takes a single tap. Values meant as saved data go
 * on SaveManager between new Play() and ToMainGame, because Play's constructor resets all statics.
 * Values set after arrival go straight into Global. Each Play is disposed, which deletes its own
 * prefs file.
 */
using UnityEngine;

// The main game's player-facing jobs, each from the start: Download (server sync), the login bonus and the
// jackpot lead to MainGame, where the first tap closes the guide and the second the collection guide.
public class MainGameTests
{
	const string Shot = "tap 320 480", Menu = "tap 560 58", Items = "tap 560 160", TipOk = "tap 320 649";
	const string UseOk = "tap 185 538", Yes = "tap 195 537", No = "tap 445 537";

	// atJackPot: after the server sync, before MainGame
	static Play ToMainGame(Play play, bool online = true, Action atJackPot = null)
	{
		// Download is the entry scene on both paths; with online false the runner gets no server
		// URL, so LoginBonus and JackPot are skipped.
		play.Start("Download", online);
		if (online) {
			Assert.True(play.WaitFor("LoginBonus"));
			play.Do("wait 400", "tap 320 840", "wait 5", TipOk);
			Assert.True(play.WaitFor("JackPot"));
			play.Do("wait");		// JackPot's first frame loads the save into Global (SetupForInit)
			// a Monday not the 7th (no event telop) with the jackpot sync a day off, whatever the real clock says
			Global.SetDayOfWeek("Monday");
			Global.mSevenDay = false;
			// The connect time is a yyyyMMddHHmmss string one day ahead, so no sync falls due
			// while a test runs.
			Global.mJackPotCnnectTime = DateTime.Now.AddDays(1).ToString("yyyyMMddHHmmss");
			// Runs after the pinned values so a test can replace them: TheDaysTelop sets Tuesday
			// and PauseSaves sets yesterday's sync time.
			atJackPot?.Invoke();
			play.Do("wait 300", "tap 549 920");
		} else {
			play.Do("wait 5", "tap 220 575");
		}
		Assert.True(play.WaitFor("MainGame"));
		play.Do("wait 60", Shot, "wait 100", Shot, "wait 15");
		return play;
	}

	/// <summary>
	/// Counts the coins the ItemObjectManager holds on the board, so a test can tell whether a Shot
	/// launched one.
	/// </summary>
	static int Coins() { return GameObject.Find("Item Object Manager").GetComponent<ItemObjectManager>().Count; }

	[Fact]
	public void ShootSpendsHeldCoinsThenPoolCoinsButNotFromTheBandsOrUnderADialog()
	{
		Play play = new Play();
		// Traced: the first Shot spends this one held coin (haveCoin 1 to 0, pool untouched at
		// 50), and the second must draw from the pool (50 to 49).
		SaveManager.haveCoin = 1;
		using (ToMainGame(play)) {
			int coins = Coins();
			play.Do(Shot, "wait 35");
			Assert.Equal(new long[] { 0, 50, coins + 1 }, new long[] { Global.haveCoin, Global.poolCoin, Coins() });
			play.Do(Shot, "wait 35");
			Assert.Equal(49, Global.poolCoin);
			// Taps away from the launch point must not spend; the next line opens and closes the
			// menu around a tap, and the pool must still be 49 after both.
			play.Do("tap 150 745", "wait 35", "tap 320 240", "wait 35", "tap 60 480", "wait 35", "tap 590 480", "wait 35");
			play.Do(Menu, "wait 5", "tap 500 300", "wait 35", Menu, "wait 5");
			Assert.Equal(49, Global.poolCoin);
			Global.poolCoin = 0;
			play.Do(Shot, "wait 35");
			// coins + 2 counts only the two earlier launches: with haveCoin and poolCoin both 0,
			// this Shot adds no coin.
			Assert.Equal(coins + 2, Coins());
		}
	}

	// 777 と BAR は長い演出のあと次のアイテムが使える
	[Fact]
	public void EachMagicItemSpendsItsPointsAndStartsItsEffect()
	{
		Play play = new Play();
		SaveManager.magicPoint = 1000;
		using (ToMainGame(play)) {
			// Opens the item panel and closes its first-time tip, so the first item tap reaches
			// the item.
			play.Do(Items, "wait 5", TipOk, "wait 5");
			// The order matters: the pool starts at 50, ADD_COIN_100 makes 150, and ADD_COIN_1000
			// then makes 1150; BAR sets exSlotRot to 3 before 777 raises it to at least 5.
			var uses = new (GL_ITEM_BUTTON item, string at, string telop, Func<bool> started)[] {
				(GL_ITEM_BUTTON.SIDE_BLOCK, "597 383", "terop_mg_sidecover", () => Global.nextButtonUseWall),
				(GL_ITEM_BUTTON.IMPACT_CORE, "597 479", "terop_mg_shake", () => GameObject.Find("IMCoreCollider 1(Clone)") != null),
				(GL_ITEM_BUTTON.EXP_UP, "597 575", "terop_mg_exp2", () => Global.levelUpTotalCoin == 2),
				(GL_ITEM_BUTTON.PUSHER_SPEED_UP, "597 671", "terop_mg_pusher", () => Global.pusherSpeedTime == 3f),
				(GL_ITEM_BUTTON.ADD_COIN_100, "43 479", "terop_mg_coin100", () => Global.poolCoin == 150),
				(GL_ITEM_BUTTON.ADD_COIN_1000, "43 575", "terop_mg_coin1000", () => Global.poolCoin == 1150),
				(GL_ITEM_BUTTON.AUTO_SHOOT, "43 671", "terop_mg_auto", () => Global.autoLaunch),
				(GL_ITEM_BUTTON.SLOT_BARBARBAR, "43 383", "01main_barlogo", () => Global.exSlotRot == 3),
				(GL_ITEM_BUTTON.SLOT_777, "43 287", "01main_777logo", () => Global.exSlotRot >= 5),
			};
			foreach (var use in uses) {
				// Polls in steps of 30 frames, up to 3000 frames, until the previous item's effect
				// clears Global.nextButtonUse.
				for (int i = 0; i < 100 && Global.nextButtonUse; i++) play.Do("wait 30");
				int points = Global.magicPoint;
				play.Do("tap " + use.at, "wait 5", UseOk, "wait 20");
				// The cost comes from Global.ConsumptionMagicPoint, so the check follows the
				// game's own price for each item.
				Assert.Equal(points - Global.ConsumptionMagicPoint(use.item), Global.magicPoint);
				Assert.True(use.started(), use.item.ToString());
				// The telop can show up a few frames after the effect starts, so this polls the
				// screen up to 20 times, 15 frames apart.
				for (int i = 0; i < 20 && !play.Screen().Contains(use.telop); i++) play.Do("wait 15");
				Assert.Contains(use.telop, play.Screen());
			}
		}
	}

	[Fact]
	public void TooFewMagicPointsSpendNothingAndOkLeadsToTheShop()
	{
		using (Play play = ToMainGame(new Play())) {
			// With no points set in the save, magicPoint is 0; 43 479 is ADD_COIN_100's button.
			play.Do(Items, "wait 5", TipOk, "wait 5", "tap 43 479", "wait 5");
			Assert.Contains("魔力ポイントが足りません", play.Screen());
			// The other choice on the shortage dialog: nothing is spent and the pool stays at its
			// 50.
			play.Do("tap 455 538", "wait 5");
			Assert.Equal(new long[] { 0, 50 }, new long[] { Global.magicPoint, Global.poolCoin });
			play.Do("tap 43 479", "wait 5", UseOk);
			Assert.True(play.WaitFor("ShopForAndroid"));
			// The shop opens with the saved points still at 0, so reaching it cost nothing.
			Assert.Equal(0, SaveManager.magicPoint);
		}
	}

	// ボイスモードのボタン: 魔力ポイントで解放して VoiceQuest へ; 解放後はそのまま VoiceQuest へ
	[Fact]
	public void VoiceModeIsBoughtWithMagicPointsAndLeadsToVoiceQuest()
	{
		Play play = new Play();
		SaveManager.magicPoint = 100;
		using (ToMainGame(play)) {
			play.Do("tap 158 794", "wait 5", UseOk);
			Assert.True(play.WaitFor("VoiceQuest"));
			// 100 minus the game's own VOICE_MODE price, read from the save after the scene
			// change.
			Assert.Equal(100 - Global.ConsumptionMagicPoint(GL_ITEM_BUTTON.VOICE_MODE), SaveManager.magicPoint);
			Assert.True(VoiceMan.GetInstance().IsEnable());
		}
	}

	// メニューの行 (y) と行き先; タイトルと終了は確認があり「いいえ」ならとどまる
	[Theory]
	[InlineData(372, "StoryBoard", false)]
	[InlineData(444, "ShopForAndroid", false)]
	[InlineData(516, "Help", false)]
	[InlineData(660, "Title", true)]
	[InlineData(732, "Exit", true)]
	public void MenuLeadsToItsScene(int row, string scene, bool confirm)
	{
		using (Play play = ToMainGame(new Play())) {
			string choose = "tap 280 " + row;
			if (confirm) {
				// No keeps the scene, and after 60 frames the menu background is gone as well.
				play.Do(Menu, "wait 5", choose, "wait 5", No, "wait 60");
				Assert.Equal("MainGame", play.Scene);
				Assert.DoesNotContain("01menu_bg", play.Screen());
				play.Do(Menu, "wait 5", choose, "wait 5", Yes);
			} else {
				play.Do(Menu, "wait 5", choose);
			}
			Assert.True(play.WaitFor(scene));
		}
	}

	[Fact]
	public void SetupAndBgmTogglesAreKeptInTheSave()
	{
		using (Play play = ToMainGame(new Play())) {
			play.Do(Menu, "wait 5", "tap 475 193", "wait 3", "tap 280 300", "wait 5");
			// Taps five setup toggles, then pause, which writes the save that the next checks read
			// back.
			play.Do("tap 550 210", "wait 3", "tap 552 350", "wait 3", "tap 553 420", "wait 3", "tap 300 520", "wait 3", "pause");
			// Expected states line up with the types in the order listed: SE 0, AUTO_SAVE 1, VOICE
			// 0, PUSH_NOTIFICATION 0, CHARACTER_FOR_NOTIFICATION 1.
			Assert.Equal(new[] { 0, 1, 0, 0, 1 }, new[] { GL_SETUP_STATE_TYPE.SE, GL_SETUP_STATE_TYPE.AUTO_SAVE, GL_SETUP_STATE_TYPE.VOICE,
				GL_SETUP_STATE_TYPE.PUSH_NOTIFICATION, GL_SETUP_STATE_TYPE.CHARACTER_FOR_NOTIFICATION }.Select(SaveManager.GetSetupState));
			// The OR fails if any one of the three is still on.
			Assert.False(Global.enabledEeForSetup || AdBannerObserver.flgNotification || SaveManager.bgmState);
		}
	}

	[Fact]
	public void ResetClearsTheGameOnlyAfterBothConfirms()
	{
		Play play = new Play();
		SaveManager.poolCoin = 100;
		// A collection entry set to 2 in advance, so the test can tell whether the reset kept it.
		SaveManager.SetItemGetState(0, ITEM_OBJ_TYPE.MADOKA_JEM, 0, 2);
		using (ToMainGame(play)) {
			const string Reset = "tap 280 588", SecondYes = "tap 185 582", SecondNo = "tap 455 582";
			// No at the first confirm does nothing; the second pass answers Yes and reaches the
			// second confirm.
			play.Do(Menu, "wait 5", Reset, "wait 5", No, "wait 5", Menu, "wait 5", Reset, "wait 5", Yes, "wait 5");
			Assert.Contains("コレクションとプライズは残ります", play.Screen());
			play.Do(SecondNo, "wait 60");
			// The pool is unchanged after the second No, so that answer reset nothing.
			Assert.Equal(150, Global.poolCoin);
			play.Do(Menu, "wait 5", Reset, "wait 5", Yes, "wait 5", SecondYes, "wait 60");
			Assert.True(play.WaitFor("MainGame"));
			play.Do("wait 5");
			// After the reset, the pool is empty and the held coins are back at 50.
			Assert.Equal(new long[] { 0, 50 }, new long[] { Global.poolCoin, Global.haveCoin });
			Assert.Equal(2, SaveManager.GetItemGetState(0, ITEM_OBJ_TYPE.MADOKA_JEM, 0));		// the collection stays, as the confirm says
		}
	}

	// 10 分留守にした分 (3 枚) と遊んだ 180 秒 (1 枚); 時刻サーバーが落ちたらヒントが出るだけ
	[Fact]
	public void HeldCoinsRecoverOverTimeAndForTheTimeAway()
	{
		Play play = new Play();
		SaveManager.haveCoin = 40;
		// A yyyyMMddHHmmss stamp held as a long, ten minutes in the past, so arrival counts that
		// time away: 40 + 3 = 43.
		SaveManager.haveCoinTime = long.Parse(DateTime.Now.AddMinutes(-10).ToString("yyyyMMddHHmmss"));
		using (ToMainGame(play)) {
			Assert.Equal(43, Global.haveCoin);
			// 5400 frames stand for the 180 seconds of the comment above, which is 30 frames a
			// second; one more coin makes 44.
			play.Do("wait 5400");
			Assert.Equal(44, Global.haveCoin);
			// With the network off, the resume's time check cannot reach the server and shows the
			// hint.
			play.Do("network off", "pause", "resume", "wait 30");
			Assert.Contains("時刻サーバーに接続できません", play.Screen());
		}
	}

	[Fact]
	public void TheLastCoinBringsTheAlertThenTheReviewOfferPaysOnce()
	{
		using (Play play = ToMainGame(new Play())) {
			Global.haveCoin = 0;
			Global.poolCoin = 1;
			// Traced: the first Shot spends the single pool coin, and the second finds none and
			// brings the empty-coin alert.
			play.Do(Shot, "wait 5", Shot, "wait 5");
			Assert.Contains("01main_empcoin_botton_buy", play.Screen());
			play.Do("wait 150", Shot, "wait 30");
			Assert.Contains("レビューを書いてくれたら", play.Screen());
			// The extra pause and resume cycles check that the reward is paid only once: one
			// opened URL, and the pool goes from 0 to 200.
			play.Do(Yes, "wait 5", "pause", "resume", "pause", "resume");
			Assert.Single(EngineHost.OpenedUrls);
			Assert.Equal(200, Global.poolCoin);
		}
	}

	[Fact]
	public void ASeenTipNeverComesBack()
	{
		using (Play play = ToMainGame(new Play())) {
			play.Do(Items, "wait 5");
			Assert.Contains("使いたいアイテムをタップしてください", play.Screen());
			// Closing the tip, then opening the panel twice, must not bring the tip back.
			play.Do(TipOk, "wait 5", Items, "wait 5", Items, "wait 5");
			Assert.DoesNotContain("使いたいアイテムをタップしてください", play.Screen());
			// Pause writes the save; the tip's seen flag is index 3 of the tips state.
			play.Do("pause");
			Assert.True(SaveManager.GetTipsState()[3]);
		}
	}

	[Fact]
	public void ThePrizeButtonLeadsToRealizationAndAHoldOnlyShowsTheLevels()
	{
		using (Play play = ToMainGame(new Play())) {
			// A held press only shows the shortcut; after release the scene must not change.
			play.Do("press 57 785", "wait 20");
			Assert.Contains("mp_shortcut", play.Screen());
			play.Do("release", "wait 60");
			Assert.Equal("MainGame", play.Scene);
			play.Do("tap 57 785");
			Assert.True(play.WaitFor("Realization"));
		}
	}

	// 火曜 (0 が月曜) は平日のテロップとボーナスコインの看板 (魔力半額の看板を出していた); オフラインでは何も出ない
	[Fact]
	public void TheDaysTelopAndBannerShowOnlineOnly()
	{
		// Runs after the Monday default in ToMainGame, so the online game opens on a Tuesday.
		using (Play play = ToMainGame(new Play(), atJackPot: () => Global.SetDayOfWeek("Tuesday"))) {
			Assert.Contains("evt_terop_weekday_tue", play.Screen());
			Assert.NotNull(GameObject.Find("Eve_BonusCoin(Clone)"));
			Assert.Null(GameObject.Find("Eve_HalfMagic(Clone)"));
		}
		// Offline, ToMainGame skips JackPot, so no day is pinned and no atJackPot runs.
		using (Play play = ToMainGame(new Play(), online: false)) {
			Assert.DoesNotContain("evt_terop", play.Do("wait 60", "screen"));
			Assert.Null(GameObject.Find("Eve_HalfMagic(Clone)"));
		}
	}

	// 同期の時刻 (ここでは昨日のジャックポット) を過ぎていたら戻ったとき Download へ
	[Fact]
	public void PauseSavesTheGameAndAResumeWhenTheSyncIsDueGoesToDownload()
	{
		// Yesterday at 19:00 as yyyyMMddHHmmss, so the sync is already overdue when play resumes.
		string yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "190000";
		using (Play play = ToMainGame(new Play(), atJackPot: () => Global.mJackPotCnnectTime = yesterday)) {
			// One Shot spends a held coin, 50 to 49, and pause writes it to the prefs file as a
			// tab-separated line.
			play.Do(Shot, "wait 5", "pause");
			Assert.Contains("haveCoin\t49", File.ReadAllText(EngineHost.PrefsFile));
			play.Do("resume");
			Assert.True(play.WaitFor("Download"));
		}
	}
}
