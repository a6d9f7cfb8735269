// Stands in for the engine's prefab files of the scene "MainGame", which the project does not have: for each
// prefab whose scripts fetch their own components or children, those components (the others load as empty
// objects). The item prefabs are the rows of Csv/ItemObjectInfo.
using System;
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		//----------------------------------------------------------------------------
		// 台の上のアイテム (ItemObjectInfo の resName)
		static GameObject Item(ITEM_OBJ_TYPE type, int subIndex, int value, int magic)
		{
			// A Unity prefab would load with the meshes, materials and field values saved in its
			// file; this one is built in code with only these components, and the fields the game
			// scripts read are set on the following lines.
			GameObject go = Make("Item", typeof(ItemObjectController), typeof(Rigidbody), typeof(MeshCollider), typeof(Renderer));
			ItemObjectController c = go.GetComponent<ItemObjectController>();
			c.itemObjType = type;
			c.itemObjTypeSubIndex = subIndex;
			c.itemValue = value;
			c.magicPoint = magic;
			if (type == ITEM_OBJ_TYPE.COIN_NORMAL || type == ITEM_OBJ_TYPE.COIN_NORMAL_S)
			{
				go.tag = "CoinObject";
				go.AddComponent<CoinController>();
				go.collider.sharedMaterial = new PhysicMaterial("Coin");
			}
			else c.dropItemResName = "Texture/MainGame/DropItem/drop_" + (int)type + "_" + subIndex;	// 着地したときのテロップ
			return go;
		}

		/// <summary>
		/// Each path builds a fresh object from the values given instead of loading a saved prefab:
		/// Coin10 is a normal coin with sub index 1 and item value 10, while Coin has sub index 0
		/// and item value 1.
		/// </summary>
		[Prefab("Prefabs/ItemObject/Coin")] static GameObject PrefabCoin() { return Item(ITEM_OBJ_TYPE.COIN_NORMAL, 0, 1, 0); }
		[Prefab("Prefabs/ItemObject/Coin10")] static GameObject PrefabCoin10() { return Item(ITEM_OBJ_TYPE.COIN_NORMAL, 1, 10, 0); }
		[Prefab("Prefabs/ItemObject/CoinS")] static GameObject PrefabCoinS() { return Item(ITEM_OBJ_TYPE.COIN_NORMAL_S, 0, 3, 0); }
		[Prefab("Prefabs/ItemObject/Jem02")] static GameObject PrefabJem02() { return Item(ITEM_OBJ_TYPE.MADOKA_JEM, 0, 10, 1); }
		[Prefab("Prefabs/ItemObject/Jem03")] static GameObject PrefabJem03() { return Item(ITEM_OBJ_TYPE.HOMURA_JEM, 0, 10, 1); }
		[Prefab("Prefabs/ItemObject/Jem04")] static GameObject PrefabJem04() { return Item(ITEM_OBJ_TYPE.MAMI_JEM, 0, 10, 1); }
		[Prefab("Prefabs/ItemObject/Jem05")] static GameObject PrefabJem05() { return Item(ITEM_OBJ_TYPE.SAYAKA_JEM, 0, 10, 1); }
		[Prefab("Prefabs/ItemObject/Jem06")] static GameObject PrefabJem06() { return Item(ITEM_OBJ_TYPE.KYOKO_JEM, 0, 10, 1); }
		[Prefab("Prefabs/ItemObject/GriefSeed08")] static GameObject PrefabSeed08() { return Item(ITEM_OBJ_TYPE.GRIEF_SEED_A, 0, 10, 5); }
		[Prefab("Prefabs/ItemObject/GriefSeed09")] static GameObject PrefabSeed09() { return Item(ITEM_OBJ_TYPE.GRIEF_SEED_B, 0, 10, 5); }
		[Prefab("Prefabs/ItemObject/GriefSeed10")] static GameObject PrefabSeed10() { return Item(ITEM_OBJ_TYPE.GRIEF_SEED_C, 0, 10, 5); }
		[Prefab("Prefabs/ItemObject/GriefSeed11")] static GameObject PrefabSeed11() { return Item(ITEM_OBJ_TYPE.GRIEF_SEED_D, 0, 10, 5); }
		[Prefab("Prefabs/ItemObject/GriefSeed12")] static GameObject PrefabSeed12() { return Item(ITEM_OBJ_TYPE.GRIEF_SEED_E, 0, 10, 5); }

		// スペシャルアイテム 50..59 × 0..3: パスから種類と番号
		[Prefab("Prefabs/ItemObject/SpecialItem50_0")] [Prefab("Prefabs/ItemObject/SpecialItem50_1")] [Prefab("Prefabs/ItemObject/SpecialItem50_2")] [Prefab("Prefabs/ItemObject/SpecialItem50_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem51_0")] [Prefab("Prefabs/ItemObject/SpecialItem51_1")] [Prefab("Prefabs/ItemObject/SpecialItem51_2")] [Prefab("Prefabs/ItemObject/SpecialItem51_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem52_0")] [Prefab("Prefabs/ItemObject/SpecialItem52_1")] [Prefab("Prefabs/ItemObject/SpecialItem52_2")] [Prefab("Prefabs/ItemObject/SpecialItem52_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem53_0")] [Prefab("Prefabs/ItemObject/SpecialItem53_1")] [Prefab("Prefabs/ItemObject/SpecialItem53_2")] [Prefab("Prefabs/ItemObject/SpecialItem53_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem54_0")] [Prefab("Prefabs/ItemObject/SpecialItem54_1")] [Prefab("Prefabs/ItemObject/SpecialItem54_2")] [Prefab("Prefabs/ItemObject/SpecialItem54_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem55_0")] [Prefab("Prefabs/ItemObject/SpecialItem55_1")] [Prefab("Prefabs/ItemObject/SpecialItem55_2")] [Prefab("Prefabs/ItemObject/SpecialItem55_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem56_0")] [Prefab("Prefabs/ItemObject/SpecialItem56_1")] [Prefab("Prefabs/ItemObject/SpecialItem56_2")] [Prefab("Prefabs/ItemObject/SpecialItem56_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem57_0")] [Prefab("Prefabs/ItemObject/SpecialItem57_1")] [Prefab("Prefabs/ItemObject/SpecialItem57_2")] [Prefab("Prefabs/ItemObject/SpecialItem57_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem58_0")] [Prefab("Prefabs/ItemObject/SpecialItem58_1")] [Prefab("Prefabs/ItemObject/SpecialItem58_2")] [Prefab("Prefabs/ItemObject/SpecialItem58_3")]
		[Prefab("Prefabs/ItemObject/SpecialItem59_0")] [Prefab("Prefabs/ItemObject/SpecialItem59_1")] [Prefab("Prefabs/ItemObject/SpecialItem59_2")] [Prefab("Prefabs/ItemObject/SpecialItem59_3")]
		static GameObject PrefabSpecialItem(string path)
		{
			// Where a Unity project has 40 separate prefab files, one method serves them all and
			// reads type and sub index from the path, skipping the 11 letters of SpecialItem:
			// SpecialItem53_2 gives type 53 and sub index 2, and every one gets item value 10 and
			// magic point 0.
			string[] n = path.Substring(path.LastIndexOf("SpecialItem") + 11).Split('_');
			return Item((ITEM_OBJ_TYPE)int.Parse(n[0]), int.Parse(n[1]), 10, 0);
		}

		//----------------------------------------------------------------------------
		// 台, スロット, 表示
		[Prefab("Prefabs/Stand")]
		static GameObject PrefabStand()
		{
			GameObject go = Make("Stand", typeof(Renderer), typeof(BoxCollider));
			go.tag = "StandBase";
			Child(go, "StandBaseGuard", typeof(Renderer));
			return go;
		}

		[Prefab("Prefabs/StandPusher")]
		static GameObject PrefabStandPusher()
		{
			GameObject go = Make("StandPusher", typeof(Renderer), typeof(BoxCollider));
			go.tag = "Pusher";
			return go;
		}
		[Prefab("Prefabs/SlotReel")] static GameObject PrefabSlotReel() { return Make("SlotReel", typeof(SlotReelController), typeof(Renderer)); }
		[Prefab("Prefabs/HitSlotFrame")] static GameObject PrefabHitSlotFrame() { return Make("HitSlotFrame", typeof(SlotFlash), typeof(Renderer)); }
		[Prefab("Prefabs/SlotDecoration")] static GameObject PrefabSlotDecoration() { return Make("SlotDecoration", typeof(SlotJem), typeof(Renderer)); }
		[Prefab("Prefabs/SlotDropFlash")] static GameObject PrefabSlotDropFlash() { return Make("SlotDropFlash", typeof(BgFlash), typeof(Renderer)); }
		[Prefab("Prefabs/Plane")] static GameObject PrefabPlane() { return Make("Plane", typeof(Renderer)); }
		[Prefab("Prefabs/HaveCoin")] static GameObject PrefabHaveCoin() { return Make("HaveCoin", typeof(HaveCoin), typeof(Renderer)); }
		[Prefab("Prefabs/IMCoreCollider 1")] static GameObject PrefabImpactCore() { return Make("IMCoreCollider 1", typeof(ImpactCore), typeof(BoxCollider)); }
		[Prefab("Prefabs/InitBonusCollider")] static GameObject PrefabInitBonusCollider() { return Make("InitBonusCollider", typeof(InitBonusCollider), typeof(BoxCollider)); }

		// 子 On/Off の絵を切り替える表示
		static GameObject Lamp(string name, Type script, string on, string off)
		{
			GameObject go = Make(name, script);
			Child(go, on, typeof(Renderer));
			Child(go, off, typeof(Renderer));
			return go;
		}

		[Prefab("Prefabs/SlotCharge")] static GameObject PrefabSlotCharge() { return Lamp("SlotCharge", typeof(SlotChargeController), "ChargeOn", "ChargeOff"); }
		[Prefab("Prefabs/CoinCharger")] static GameObject PrefabCoinCharger() { return Lamp("CoinCharger", typeof(CoinCharger), "ChargerOn", "ChargerOff"); }
		[Prefab("Prefabs/BonusCharge")] static GameObject PrefabBonusCharge() { return Lamp("BonusCharge", typeof(BonusSlotChargeController), "ChargeOn", "ChargeOff"); }
		[Prefab("Prefabs/BonusChargeLast")] static GameObject PrefabBonusChargeLast() { return Lamp("BonusChargeLast", typeof(BonusSlotChargeController), "ChargeOn", "ChargeOff"); }
		[Prefab("Prefabs/NumberEx")] static GameObject PrefabNumberEx() { return Lamp("NumberEx", typeof(NumberEx), "Number", "Hyphen"); }

		[Prefab("Prefabs/LevelGauge")]
		static GameObject PrefabLevelGauge()
		{
			GameObject go = Make("LevelGauge");
			Child(go, "LevelGaugeMeter", typeof(Renderer));
			Child(go, "Exp2", typeof(Renderer));
			return go;
		}

		[Prefab("Prefabs/GetPointType0")] [Prefab("Prefabs/GetPointType1")] [Prefab("Prefabs/GetPointType3")]
		static GameObject PrefabGetPoint(string path) { return Make(path.Substring(path.LastIndexOf('/') + 1), typeof(GetPoint), typeof(Renderer)); }

		//----------------------------------------------------------------------------
		// 初回のガイド
		[Prefab("Prefabs/GameGuide")]
		static GameObject PrefabGameGuide()
		{
			GameObject go = Make("GameGuide", typeof(GameGuide));
			foreach (string child in new[] { "DropAndGet", "SlotAndRotate", "TapAndShoot", "HaveCoinGuide", "PoolCoinGuide" })
				Child(go, child, typeof(Renderer));
			return go;
		}

		[Prefab("Prefabs/Collection")]
		static GameObject PrefabCollection()
		{
			GameObject go = Make("Collection", typeof(CollectionGuide));
			Child(go, "Guide", typeof(Renderer));
			return go;
		}

		//----------------------------------------------------------------------------
		// キャラクター, 魔女, 予告, バトル
		[Prefab("Prefabs/Kyube")]
		static GameObject PrefabKyube()
		{
			GameObject go = Make("Kyube", typeof(KyubeController), typeof(KyubeTalkController), typeof(Animation), typeof(BoxCollider));
			Child(go, "KyubeAnim", typeof(Animation), typeof(Renderer));
			return go;
		}

		[Prefab("Prefabs/KyubeTalk/TalkBoad00")] [Prefab("Prefabs/KyubeTalk/TalkBoad01")] [Prefab("Prefabs/KyubeTalk/TalkBoad02")]
		[Prefab("Prefabs/KyubeTalk/TalkBoad03")] [Prefab("Prefabs/KyubeTalk/TalkBoad04")] [Prefab("Prefabs/KyubeTalk/TalkBoad05")]
		[Prefab("Prefabs/KyubeTalk/TalkBoad06")] [Prefab("Prefabs/KyubeTalk/TalkBoad07")] [Prefab("Prefabs/KyubeTalk/TalkBoad08")]
		static GameObject PrefabTalkBoard(string path) { return Make(path.Substring(path.LastIndexOf('/') + 1), typeof(Renderer)); }

		[Prefab("Prefabs/Witch/WitchA")] [Prefab("Prefabs/Witch/WitchB")] [Prefab("Prefabs/Witch/WitchC")]
		static GameObject PrefabWitch(string path)
		{
			GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), typeof(WitchController), typeof(Animation), typeof(Renderer), typeof(BoxCollider));
			// The witch type, a saved field in a Unity prefab, comes here from the last letter of
			// the path: WitchA gives 0, WitchB 1, WitchC 2.
			go.GetComponent<WitchController>().mWitchType = (WITCH_TYPE)(path[path.Length - 1] - 'A');	// WitchA..C
			Child(go, "HitPos");
			Child(go, "RotPos");
			return go;
		}

		[Prefab("Prefabs/NextHit/NextHit00")] [Prefab("Prefabs/NextHit/NextHit01")] [Prefab("Prefabs/NextHit/NextHit02")] [Prefab("Prefabs/NextHit/NextHit03")]
		static GameObject PrefabNextHitAnim(string path)
		{
			GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), typeof(NextHitAnimController), typeof(Animation));
			Child(go, "NextHit_Hibana", typeof(ParticleSystem));
			return go;
		}

		// 名前で探される ("NextHitBattle(Clone)")
		[Prefab("Prefabs/NextHit/NextHitBattle02")] [Prefab("Prefabs/NextHit/NextHitBattle03")]
		static GameObject PrefabNextHitBattle()
		{
			GameObject go = Make("NextHitBattle", typeof(NextHitAnimController), typeof(Animation));
			Child(go, "NextHit_Hibana", typeof(ParticleSystem));
			Child(go, "NextHit_Battle_Bonus", typeof(Renderer));
			return go;
		}

		[Prefab("Prefabs/BattleDrop/BattleDrop_Black")] static GameObject PrefabBattleBlack() { return Make("BattleDrop_Black", typeof(Renderer)); }

		[Prefab("Prefabs/BattleDrop/BattleDrop_Fade")] [Prefab("Prefabs/BattleDrop/BattleDrop_VS")] [Prefab("Prefabs/BattleDrop/BattleDrop_Lightning")]
		[Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_UMadoka")]
		[Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_madoka1")] [Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_homura1")]
		[Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_sayaka")] [Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_mami")]
		[Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_kyoko")] [Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_homura2")]
		[Prefab("Prefabs/BattleDrop/MagicalGile/BattleDrop_madoka2")]
		[Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch01")] [Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch02")]
		[Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch03")] [Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch04")]
		[Prefab("Prefabs/BattleDrop/Witch/BattleDrop_Witch05")]
		static GameObject PrefabBattleAnim(string path) { return Make(path.Substring(path.LastIndexOf('/') + 1), typeof(Animation), typeof(Renderer)); }

		// 粒子 (再生していない)
		[Prefab("Effect/Explosion1")] [Prefab("Effect/Explosion2")] [Prefab("Effect/Hibana/Hibana")] [Prefab("Effect/Hibana/Hibana_2")]
		static GameObject PrefabParticle(string path) { return Make(path.Substring(path.LastIndexOf('/') + 1), typeof(ParticleSystem)); }
	}
}
