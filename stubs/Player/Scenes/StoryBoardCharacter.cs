// Stands in for the engine's scene "StoryBoardCharacter", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("StoryBoardCharacter")]
		static void SceneStoryBoardCharacter()
		{
			MainCamera(typeof(StoryBoardCharacter));
			Make<AudioSource>("AudioSe");
		}
	}
}
