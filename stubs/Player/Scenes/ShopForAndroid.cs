// Stands in for the engine's scene "ShopForAndroid", which the project does not have: the objects its scripts look up.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("ShopForAndroid")]
		static void SceneShopForAndroid()
		{
			MainCamera(typeof(ShopForAndroid));
			Make<AudioSource>("AudioSe");
		}
	}
}
