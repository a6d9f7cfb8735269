// Stands in for the engine's scene "JackPot", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("JackPot")]
		static void SceneJackPot()
		{
			MainCamera(typeof(JackPot));
			Make<AudioSource>("AudioSe");
		}
	}
}
