// Stands in for the engine's scene "StoryBoard", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("StoryBoard")]
		static void SceneStoryBoard()
		{
			MainCamera(typeof(StoryBoard));
			Make<AudioSource>("AudioSe");
		}
	}
}
