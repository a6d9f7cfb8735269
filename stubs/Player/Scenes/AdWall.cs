// Stands in for the engine's scene "AdWall", which the project does not have: the objects its scripts look up.
// Nothing in the game loads it (it is not in Global.GetSceneName); the player can start it by name.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("AdWall")]
		static void SceneAdWall()
		{
			MainCamera(typeof(AdWall));
		}
	}
}
