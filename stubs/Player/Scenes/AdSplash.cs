// Stands in for the engine's scene "AdSplash", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("AdSplash")]
		static void SceneAdSplash()
		{
			MainCamera(typeof(AdSplash));
			Make<AudioSource>("AudioSe");
		}
	}
}
