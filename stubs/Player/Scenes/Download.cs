// Stands in for the engine's scene "Download", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("Download")]
		static void SceneDownload()
		{
			MainCamera(typeof(DownLoad));
			Make<AudioSource>("AudioSe");
		}
	}
}
