// Stands in for the engine's scene "LogoTalbeLia", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("LogoTalbeLia")]
		static void SceneLogoTalbeLia()
		{
			MainCamera(typeof(LogoTalbeLia));
		}
	}
}
