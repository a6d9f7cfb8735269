using UnityEngine;

// The StoryBoard scene through the player: a tap on the right arrow (a CustomButton) reaches
// RightArrowPushed, which turns the cast list to page 2, so the second page dot is selected and the left
// arrow shows. The screen text lists sprites by depth: the arrow (depth 1100), queued before the cast
// buttons (200), comes after them, and the story number (100000) comes last.
public class UiFrameworkTests
{
	[Fact]
	public void TapOnArrowTurnsThePageAndSpritesDrawByDepth()
	{
		string prefsFile = EngineHost.PrefsFile;
		List<string> printed = new List<string>();
		Player.Runner runner = new Player.Runner(printed.Add);
		try {
			runner.Start("StoryBoard", null, Path.Combine(Path.GetTempPath(), "ui-" + Guid.NewGuid() + ".txt"));
			runner.Do("wait 30");
			runner.Do("screen");
			string[] before = printed[printed.Count - 1].Split('\n');
			runner.Do("tap 600 840");
			runner.Do("wait 60");
			runner.Do("screen");
			string[] after = printed[printed.Count - 1].Split('\n');

			Assert.DoesNotContain(before, l => l.StartsWith("texture (10,800 60x80)"));
			Assert.Contains(before, l => l.StartsWith("texture (303,865 20x20) Texture/Common/Button/00pager_f"));
			int arrow = Array.FindIndex(before, l => l.StartsWith("texture (570,800 60x80) Texture/Common/Button/00arrow_n"));
			Assert.True(arrow > Array.FindLastIndex(before, l => l.Contains("cor_btn_")));

			Assert.Contains(after, l => l.StartsWith("texture (10,800 60x80) Texture/Common/Button/00arrow_n"));
			Assert.Contains(after, l => l.StartsWith("texture (317,865 20x20) Texture/Common/Button/00pager_f"));
			Assert.EndsWith("Texture/Common/Number/03_story_no_0", after[after.Length - 1]);
		} finally {
			File.Delete(EngineHost.PrefsFile);
			EngineHost.PrefsFile = prefsFile;
		}
	}
}
