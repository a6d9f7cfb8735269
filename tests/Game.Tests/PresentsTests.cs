/*
 * Plays Title's side scenes with the Play harness and checks what the game leaves in
 * AdBannerObserver, SaveManager and EngineHost. Privilege runs two games one after the other
 * against the shared server. The first game's copied friend code is typed into the second, whose
 * statics are reset by its own new Play(). AdWall starts on its scene directly, and Exit covers
 * both the Exit scene and a direct ExitBody request.
 */
using UnityEngine;

// Help, the presents (DownloadBonus then Privilege), the wall ad and the quit, from Title as the player plays
// them. Two games on the shared server stand-in play two friends.
public class PresentsTests
{
	// Title のヘルプとプレゼント, Privilege の入力欄と送信 (特典・フレンド), コピー, 結果の OK
	const string TitleHelp = "tap 140 880", TitlePresent = "tap 500 880";
	const string SpecialField = "tap 200 255", SpecialSend = "tap 540 255";
	const string FriendField = "tap 200 430", FriendSend = "tap 540 430", Copy = "tap 160 690", Ok = "tap 320 610";

	[Fact]
	public void Help()
	{
		using (Play play = new Play().Start("Title")) {
			play.Do("wait 30", TitleHelp);
			Assert.True(play.WaitFor("Help"));
			play.Do("wait 60");
			Assert.Equal("Help", play.Scene);
			Assert.Equal("http://helpapp.example/help/index.html", AdBannerObserver.strWebViewUrl);
			play.Do("back");
			Assert.True(play.WaitFor("Title"));
		}
	}

	[Fact]
	public void Privilege()
	{
		string friendCode;
		using (Play play = new Play().Start("Title")) {
			play.Do("wait 30", TitlePresent);
			Assert.True(play.WaitFor("Privilege"));
			// On the first arrival, the result of the download bonus is already on screen.
			Assert.Contains("コイン100枚を受け取りました", play.Do("wait 30", "screen"));
			play.Do(Ok, Copy);
			friendCode = AdBannerObserver.strCopyText;
			// The copied friend code is the user id without its first three characters.
			Assert.Equal(SaveManager.userId.Substring(3), friendCode);
			play.Do("back");
			Assert.True(play.WaitFor("Title"));
		}
		Play friend = new Play();
		// Set after new Play() and before Start, like the other saved values, because the
		// constructor resets statics.
		SaveManager.friendCodeMax = 5;
		using (Play play = friend.Start("Privilege")) {
			play.Do("wait 30", Ok, FriendField, "type " + friendCode, FriendSend, "wait 5");
			Assert.Contains("コイン300枚を受け取りました", play.Screen());
			play.Do(Ok, SpecialField, "type MAGIC30", SpecialSend, "wait 5");
			Assert.Contains("魔力30ポイントを受け取りました", play.Screen());
			// 400 is the 100 whose result the first Ok closed plus the 300 from the friend code.
			Assert.Equal(400, SaveManager.poolCoin);
			Assert.Equal(30, SaveManager.magicPoint);
			Assert.Equal(1, SaveManager.friendCodeInput);
		}
	}

	// 何もこのシーンを読まない (Global.GetSceneName にない): シーンから直接
	[Fact]
	public void AdWall()
	{
		using (Play play = new Play().Start("AdWall")) {
			play.Do("wait");
			Assert.True(AdBannerObserver.flgShownWallAd);
			play.Do("back");
			Assert.True(play.WaitFor("Title"));
		}
	}

	[Fact]
	public void Exit()
	{
		using (Play play = new Play().Start("Title")) {
			play.Do("wait 30", "back");
			Assert.True(play.WaitFor("Exit"));
			play.Do("wait");
			Assert.True(EngineHost.QuitRequested);
		}
		using (Play play = new Play().Start("Title")) {
			play.Do("wait");
			// Asking for ExitBody requests the quit at once, without leaving Title.
			Global.NextScene("ExitBody");
			Assert.True(EngineHost.QuitRequested);
			Assert.Equal("Title", play.Scene);
		}
	}
}
