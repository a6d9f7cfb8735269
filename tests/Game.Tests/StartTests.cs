// The program's start: the logo plays and goes to Title by itself; a tap on start leads on to Download
// (through the ad splash, as ads are on).
public class StartTests
{
	[Fact]
	public void LogoGoesToTitleAndStartLeadsToDownload()
	{
		using (Play play = new Play().Start("LogoTalbeLia")) {
			Assert.Contains("Texture/Logo/", play.Do("wait", "screen"));
			Assert.True(play.WaitFor("Title"));
			play.Do("wait 30", "tap 320 700");
			Assert.True(play.WaitFor("AdSplash"));
			Assert.True(play.WaitFor("Download"));
		}
	}
}
