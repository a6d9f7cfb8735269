using System.Reflection;
using UnityEngine;

// A voice line bought in the voice quest and one heard in play stay heard, and voices stay on, after the
// engine reads the PlayerPrefs file again and a new VoiceMan is built from it, as in the next run.
public class VoiceTests
{
	static VoiceMan NewVoiceMan()
	{
		return (VoiceMan)Activator.CreateInstance(typeof(VoiceMan), BindingFlags.Instance | BindingFlags.NonPublic, null, null, null);
	}

	[Fact]
	public void BoughtAndHeardLinesAreRememberedAcrossRestart()
	{
		using (new Play()) {
			VoiceMan voiceMan = NewVoiceMan();
			voiceMan.SetEnable();
			voiceMan.BuyItem(voiceMan.GetVoiceItemById(87000));
			Assert.NotEqual(-1, voiceMan.PlaySound(VoiceData.Situation.ReachCube2));
			PlayerPrefs.Save();

			EngineHost.Reset();
			VoiceMan restarted = NewVoiceMan();

			Assert.True(restarted.IsEnable());
			Assert.True(restarted.GetVoiceItemById(87000)._isPlayed);
			Assert.True(restarted.GetVoiceItemById(88100)._isPlayed);
			Assert.False(restarted.GetVoiceItemById(88000)._isPlayed);
		}
	}
}
