// Stands in for the engine's scene "DownloadBonus", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("DownloadBonus")]
		static void SceneDownloadBonus()
		{
			MainCamera(typeof(DownloadBonus));
			Make<AudioSource>("AudioSe");
		}
	}
}
