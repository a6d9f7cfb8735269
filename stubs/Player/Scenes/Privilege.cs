// Stands in for the engine's scene "Privilege", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("Privilege")]
		static void ScenePrivilege()
		{
			MainCamera(typeof(Privilege));
			Make<AudioSource>("AudioSe");
		}
	}
}
