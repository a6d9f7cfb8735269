// Stands in for the engine's scene "Title", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("Title")]
		static void SceneTitle()
		{
			MainCamera(typeof(Title));
		}
	}
}
