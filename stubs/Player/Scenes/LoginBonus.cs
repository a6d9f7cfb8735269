// Stands in for the engine's scene "LoginBonus", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("LoginBonus")]
		static void SceneLoginBonus()
		{
			MainCamera(typeof(LoginBonus));
			Make<AudioSource>("AudioSe");
		}
	}
}
