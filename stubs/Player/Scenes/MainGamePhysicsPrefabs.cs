// Stands in for the engine's prefab files of the scene "MainGame" that its physics-side jobs load beyond
// MainGamePrefabs.cs: the witches of the battle's later stages (Csv/BattleModeStageInfo "witchPath").
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch04")] [Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch05")]
		static GameObject PrefabBattleWitchLate(string path) { return PrefabBattleAnim(path); }
	}
}
