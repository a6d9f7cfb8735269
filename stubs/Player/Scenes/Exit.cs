// Stands in for the engine's scene "Exit", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("Exit")]
		static void SceneExit()
		{
			MainCamera(typeof(Exit));
			Make<AudioSource>("AudioSe");
		}
	}
}
