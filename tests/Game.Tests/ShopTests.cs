/*
 * Plays the shop scene with the Play harness and checks the saved item counts, magic points, ad
 * visibility and the printed log. LabelX reads a label's x position from the screen dump, so
 * paging can be checked by where a label sits. A test that wants a paid result sets
 * BillingService.NextPurchaseSucceeds after Start and before the purchase taps. Most tests start
 * on the shop directly. PaidCoinsReachTheMainGame enters it from the game's menu, and
 * LeaveGoesBackToTheGame sets the saved back scene.
 */
using UnityEngine;

// The shop's jobs, played on the scene ShopForAndroid. The billing stand-in answers unpaid; only a test's own
// BillingService.NextPurchaseSucceeds makes one purchase succeed.
public class ShopTests
{
	// 1ページ目の購入ボタン (行ごと), 右矢印, 確認の「はい」「いいえ」, 結果の OK, フッター
	const string BuyRow1 = "tap 540 365", BuyRow2 = "tap 540 435", RightArrow = "tap 590 758";
	const string Yes = "tap 185 518", No = "tap 455 518", ResultOk = "tap 320 518";
	const string FooterLeft = "tap 90 920", FooterRight = "tap 549 920", RestoreYes = "tap 185 558";
	// メインゲームのメニューとショップ
	const string Menu = "tap 560 55", MenuShop = "tap 280 444";

	static float LabelX(string screen, string text)
	{
		// Takes the first screen line that starts with label ( and ends with the quoted text;
		// First throws if no such label is shown.
		string line = screen.Split('\n').First(l => l.StartsWith("label (") && l.EndsWith("\"" + text + "\""));
		// Index 7 skips the seven characters of label (, and the number runs up to the first
		// comma; for example, label (700, 365) "x" gives 700.
		return float.Parse(line.Substring(7, line.IndexOf(',') - 7));
	}

	[Fact]
	public void PageThroughTheItems()
	{
		using (Play play = new Play().Start("ShopForAndroid")) {
			play.Do("wait 30");
			// Before paging, this label sits at or past x 640, to the right of the visible page.
			Assert.True(LabelX(play.Screen(), "コイン1000") >= 640);
			play.Do(RightArrow, "wait 60");
			Assert.InRange(LabelX(play.Screen(), "コイン1000"), 0, 639);
			// After one right arrow, the first page's item has moved to a negative x.
			Assert.True(LabelX(play.Screen(), "マジックポイント30") < 0);
		}
	}

	[Fact]
	public void BuyEndsCancelledWithNothingGranted()
	{
		using (Play play = new Play().Start("ShopForAndroid")) {
			// No closes the confirm; Yes then reaches billing, which answers unpaid, so nothing is
			// granted.
			play.Do("wait 30", BuyRow1, "wait 10", No, "wait 30");
			Assert.DoesNotContain("購入しますか", play.Screen());
			play.Do(BuyRow1, "wait 10", Yes, "wait 30");
			Assert.Contains("キャンセルしました", play.Screen());
			Assert.Equal(0, SaveManager.magicPoint);
			Assert.Equal(0, SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS));
		}
	}

	[Fact]
	public void PaidMagicPointsAreGranted()
	{
		using (Play play = new Play().Start("ShopForAndroid")) {
			BillingService.NextPurchaseSucceeds = true;
			play.Do("wait 30", BuyRow1, "wait 10", Yes, "wait 30");
			Assert.Equal(30, SaveManager.magicPoint);
		}
	}

	[Fact]
	public void PaidRemoveAdsHidesTheAds()
	{
		using (Play play = new Play().Start("ShopForAndroid")) {
			BillingService.NextPurchaseSucceeds = true;
			play.Do("wait 30");
			// At least one ad is visible before the purchase; afterwards none may be.
			Assert.Contains(true, IMobileSdkAdsUnityPlugin.visibility.Values);
			play.Do(BuyRow2, "wait 10", Yes, "wait 30");
			Assert.Equal(1, SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS));
			Assert.True(Global.hideAds);
			Assert.DoesNotContain(true, IMobileSdkAdsUnityPlugin.visibility.Values);
		}
	}

	[Fact]
	public void RestoreFindsNothingAndOfflineMakesNoRequest()
	{
		using (Play play = new Play().Start("ShopForAndroid")) {
			play.Do("wait 30", FooterRight, "wait 10", RestoreYes, "wait 30");
			// The restore request is seen only as this line in the printed log; offline, that line
			// must be absent.
			Assert.Contains("######execRestore", play.Printed);
			Assert.Contains("復元が完了しました", play.Screen());
			Assert.Equal(0, SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS));
		}
		using (Play play = new Play().Start("ShopForAndroid", online: false)) {
			play.Do("wait 30", FooterRight, "wait 10", RestoreYes, "wait 30");
			Assert.DoesNotContain("######execRestore", play.Printed);
			Assert.Contains("通信できないため", play.Screen());
		}
	}

	[Fact]
	public void PaidCoinsReachTheMainGame()
	{
		// Starts from JackPot so the shop is reached through MainGame's menu, as a player does it.
		using (Play play = new Play().Start("JackPot")) {
			play.Do("wait 100", FooterRight);
			Assert.True(play.WaitFor("MainGame"));
			play.Do("wait 100", Menu, "wait 30", MenuShop);
			Assert.True(play.WaitFor("ShopForAndroid"));
			long pool = SaveManager.poolCoin;
			BillingService.NextPurchaseSucceeds = true;
			// Buys row 2 on the second page, closes the result, then leaves by the left footer and
			// confirms.
			play.Do("wait 30", RightArrow, "wait 60", BuyRow2, "wait 10", Yes, "wait 30", ResultOk, "wait 10", FooterLeft, "wait 10", Yes);
			Assert.True(play.WaitFor("MainGame"));
			play.Do("wait 100");
			// The 1000 coins reach the pool, and no ADD_COIN item is left behind.
			Assert.Equal(pool + 1000, SaveManager.poolCoin);
			Assert.Equal(0, SaveManager.GetItemCount(GL_ITEM_TYPE.ADD_COIN));
		}
	}

	[Fact]
	public void LeaveGoesBackToTheGame()
	{
		Play play = new Play();
		// A saved back scene of JACK_POT is what makes leaving lead to MainGame.
		SaveManager.sceneTypeOfBack = GL_SCENE_TYPE.JACK_POT;
		using (play.Start("ShopForAndroid")) {
			// Back followed by No keeps the shop, and the question is gone.
			play.Do("wait 30", "back", "wait 10", No, "wait 30");
			Assert.DoesNotContain("戻りますか", play.Screen());
			play.Do("back", "wait 10");
			Assert.Contains("ゲームに戻りますか", play.Screen());
			play.Do(Yes);
			Assert.True(play.WaitFor("MainGame"));
		}
	}
}
