using System.Collections;
using UnityEngine;

// Saved data lives in the PlayerPrefs file: a story state for a group outside ITEM_OBJ_TYPE (10000) and a
// Hashtable state come back the same after the engine reads the file again, as in the next run.
public class SaveManagerTests
{
	[Fact]
	public void StoryStateAndBattleDropStateSurviveReload()
	{
		using (new Play()) {
			SaveManager.SetStoryState(0, (ITEM_OBJ_TYPE)10000, 2, -1);
			Hashtable state = new Hashtable();
			state["PathGetType"] = "a=b&c";
			state["bonusListSize"] = "0";
			SaveManager.SetBattleDropState(state);
			PlayerPrefs.Save();

			EngineHost.Reset();

			Assert.Equal(-1, SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)10000, 2));
			Assert.Equal(0, SaveManager.GetStoryState(0, (ITEM_OBJ_TYPE)10001, 2));
			Assert.True(SaveManager.BattleDropHasKey());
			Assert.Equal("a=b&c", SaveManager.GetBattleDropState()["PathGetType"]);
			Assert.Equal("0", SaveManager.GetBattleDropState()["bonusListSize"]);
		}
	}
}
