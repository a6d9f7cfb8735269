/*
 * Each test starts from a fresh Play, which gives it its own prefs file and resets the game's
 * statics, then drives scenes with player commands and checks what SaveManager and Global end up
 * holding. Taps go to fixed screen points, and each "wait n" runs n frames. Some tests seed saved
 * state between new Play() and Start, and call Global.SetupForInit as Download's first frame
 * would. Others invoke DownLoad's private handlers by reflection with a raw reply string, so no
 * network is involved.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;

// The start flow: Download (server sync or offline), LoginBonus, JackPot and the ad splash, each as a new user.
public class StartFlowTests
{
	// Download の通信エラー「スキップ」「再接続」, LoginBonus の OK とチップスの OK, JackPot の右フッター
	const string Skip = "tap 220 575", More = "tap 433 575", Next = "tap 320 840", TipOk = "tap 320 649";
	const string ErrorText = "通信に失敗しました";

	[Fact]
	public void FirstLaunchSyncsAndMovesOn()
	{
		using (Play play = new Play().Start("Download")) {
			// With the network off for five frames the first sync fails, so the error dialog is up
			// before the reconnect tap.
			play.Do("network off", "wait 5");
			Assert.Contains(ErrorText, play.Screen());
			play.Do("network on", More);
			Assert.True(play.WaitFor("LoginBonus"));
			Assert.StartsWith("usr", SaveManager.userId);
			Assert.NotEmpty(SaveManager.accessToken);
			// These values can only have come from the completed online sync, since a fresh Play
			// starts with empty statics and an empty save.
			Assert.EndsWith("040000", SaveManager.lastConnectTime);
			Assert.EndsWith("190000", SaveManager.jackPotTime);
			Assert.Equal("1100", SaveManager.GetJackPotState()["nextGetCoin"]);
			Assert.Contains("oneVoice", SaveManager.magicPointCost);
			Assert.Equal(1.0f, SaveManager.csvVersion);
		}
	}

	[Fact]
	public void SkipPlaysOfflineWithFixedCosts()
	{
		using (Play play = new Play().Start("Download", online: false)) {
			// Offline, the reconnect tap fails again, so the error text is still there when Skip
			// is tapped.
			play.Do("wait 5", More, "wait 5");
			Assert.Contains(ErrorText, play.Screen());
			play.Do(Skip);
			Assert.True(play.WaitFor("MainGame"));
			Assert.True(Global.mOfflineMode);
			// With no sync, the costs come from the fixed offline values: 15 for the side block
			// and 5 for one voice.
			Assert.Equal(15, Global.ConsumptionMagicPoint(GL_ITEM_BUTTON.SIDE_BLOCK));
			Assert.Equal(5, Global.ConsumptionMagicPoint(GL_ITEM_BUTTON.ONE_VOICE));
		}
	}

	[Fact]
	public void LoginBonusPaysOnceAndNextShowsTheTipFirst()
	{
		using (Play play = new Play().Start("Download")) {
			Assert.True(play.WaitFor("LoginBonus"));
			// Four hundred frames give the bonus screen time to pay out.
			play.Do("wait 400");
			Assert.Equal(50, SaveManager.poolCoin);
			// The pending bonus is cleared once it is paid, so it cannot pay twice.
			Assert.Null(SaveManager.GetLoginBonus());
			play.Do(Next, "wait 5");
			Assert.Contains("ログインボーナスです", play.Screen());
			Assert.Equal("LoginBonus", play.Scene);
			play.Do(TipOk);
			Assert.True(play.WaitFor("JackPot"));
			Assert.Equal(50, SaveManager.poolCoin);
		}
	}

	// 次回が魔力ポイントの日は「魔力」と書く (コインと書いていた)
	[Fact]
	public void NextBonusInMagicPointsIsNamedSo()
	{
		// Play is built outside the using block so saved values can be set before Start; Start
		// returns the same object, which the using then disposes.
		Play play = new Play();
		SaveManager.SetLoginBonus(new Hashtable { { "loginDay", "4" }, { "coin", "0" }, { "magicPoint", "20" }, { "nextCoin", "0" },
			{ "nextMagicPoint", "30" }, { "nextBigBonusDay", "6" }, { "nectBigBonusCoin", "500" }, { "nectBigBonusMagicPoint", "0" } });
		Global.SetupForInit();		// as Download's first frame does
		using (play.Start("LoginBonus")) {
			play.Do("wait 5");
			Assert.Contains("次回は魔力30ポイントもらえます", play.Screen());
			Assert.Equal(20, SaveManager.magicPoint);
		}
	}

	// 今日の分は 2, 3 番目 (coin, magicPoint): 翌日が魔力の日 (4 日目) でも取っておく (3, 4 番目を見ていた)
	[Fact]
	public void TodaysBonusIsKeptWhenTomorrowPaysMagicPoints()
	{
		using (new Play()) {
			DownLoad download = new GameObject("Main Camera").AddComponent<DownLoad>();
			// The reply's fields after the day are today's coin and magic point (50, 0), then
			// tomorrow's (0, 30).
			typeof(DownLoad).GetMethod("LoginBonusCallBack", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(download, new object[] { "4,50,0,0,30,6,500,0" });
			Assert.Equal("50", SaveManager.GetLoginBonus()["coin"]);
		}
	}

	// 過ぎたジャックポット時刻はその日 (19 時過ぎなら翌日) の 19 時になり、残り時間もそこまでを数える (過ぎた時刻までのままだった)
	[Theory]
	[InlineData("20261217100000", "20261217190000", "9,0")]
	[InlineData("20261217203000", "20261218190000", "22,30")]
	public void AJackPotTimeGoneByCountsDownToTheNext(string serverTime, string jackPotTime, string remaining)
	{
		using (new Play()) {
			SaveManager.jackPotTime = "20261216190000";
			DownLoad download = new GameObject("Main Camera").AddComponent<DownLoad>();
			// With the saved time at 19:00 the day before, a server time of 10:00 moves it to
			// 19:00 that day with 9 h 0 min left. A time of 20:30 moves it to the next day, with
			// 22 h 30 min left.
			typeof(DownLoad).GetMethod("CheckDate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(download, new object[] { serverTime });
			Assert.Equal(jackPotTime, SaveManager.jackPotTime);
			Assert.Equal(remaining, Global.mJackPotRemainingTime);
		}
	}

	// 当選はログインボーナスの日にも MainGame まで届く (LoginBonus が初期化フラグを取ってしまい、MainGame は古い合計を落としていた)
	[Fact]
	public void JackPotHitAfterALoginBonusIsDroppedWhole()
	{
		Play play = new Play();
		SaveManager.SetLoginBonus(new Hashtable { { "loginDay", "2" }, { "coin", "50" }, { "magicPoint", "0" }, { "nextCoin", "50" },
			{ "nextMagicPoint", "0" }, { "nextBigBonusDay", "6" }, { "nectBigBonusCoin", "500" }, { "nectBigBonusMagicPoint", "0" } });
		SaveManager.SetJackPotState(new Hashtable { { "getCoin", "1500" }, { "nextGetCoin", "1000" }, { "loginNum", "4" }, { "totalCoin", "1500" } });
		SaveManager.jackPotScreenChange = true;
		SaveManager.jackPotTotal = 200;
		Global.SetupForInit();		// as Download's first frame does
		using (play.Start("LoginBonus")) {
			play.Do("wait 400", Next, "wait 5", TipOk);
			Assert.True(play.WaitFor("JackPot"));
			play.Do("wait 600");
			// The jackpot's getCoin of 1500 is added to the stored total of 200, giving 1700.
			Assert.Equal(1700, SaveManager.jackPotTotal);
			Assert.Contains("jp_qb_txt_win", play.Screen());
			// Three taps dismiss the win screen.
			play.Do("tap 320 400", "tap 320 400", "tap 320 400");
			Assert.True(play.WaitFor("MainGame"));
			play.Do("wait 30", "pause");
			// MainGame must be entered exactly once.
			Assert.Single(play.Printed, "[scene] MainGame");
			Assert.Equal(0, SaveManager.jackPotTotal);
			// MainGame hands the whole total to the jackpot drop state and zeroes jackPotTotal.
			Assert.Equal("1700", SaveManager.GetDropItemState(SLOT_PTN_TYPE.JACK_POT)["dropAdd"]);
			Assert.True(SaveManager.GetTipsState()[(int)GL_FIRST_TIPS.TIPS_LOGIN_BONUS]);
		}
	}

	[Fact]
	public void AdSplashGoesOnAfterTheAdClosesOrFails()
	{
		using (Play play = new Play()) {
			Global.mNextScreenIMobile = "Title";
			play.Start("AdSplash");
			Assert.True(play.WaitFor("Title"));
			// The splash clears the next-scene name once it has used it.
			Assert.Empty(Global.mNextScreenIMobile);
		}
		using (Play play = new Play().Start("AdSplash", online: false)) {
			// With no name set and no network, the splash goes on to Download.
			Assert.True(play.WaitFor("Download"));
		}
	}
}
