// Stands in for the engine's scene "Realization", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("Realization")]
		static void SceneRealization()
		{
			MainCamera(typeof(Realization));
			Make<AudioSource>("AudioSe");
		}
	}
}
