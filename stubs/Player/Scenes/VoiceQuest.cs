// Stands in for the engine's scene "VoiceQuest", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("VoiceQuest")]
		static void SceneVoiceQuest()
		{
			MainCamera(typeof(VoiceQuest));
			Make<AudioSource>("AudioSe");
		}
	}
}
