// Stands in for the engine's scene "Help", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("Help")]
		static void SceneHelp()
		{
			MainCamera(typeof(Help));
			Make<AudioSource>("AudioSe");
		}
	}
}
