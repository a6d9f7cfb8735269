// Stands in for the engine's scene "MainGame", which the project does not have: the objects its scripts look up,
// with the components they fetch. Objects are made in the order their Start needs each other.
// The prefabs the scene makes are in MainGamePrefabs.cs.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[Scene("MainGame")]
		static void SceneMainGame()
		{
			Make<AudioSource>("SoundPlayerSeMenu");
			Make<SoundManager>("Sound Manager");
			Make<ItemObjectManager>("Item Object Manager");
			Make<CoinManager>("Coin Manager");
			Make("Muzzle").transform.position = new Vector3(100f, 0.225f, -40f);
			Make<DropItem>("Drop Item").transform.position = new Vector3(100f, 12f, -10f);	// 落とす位置の基準

			GameObject camera = MainCamera(typeof(MainGame), typeof(CameraFade), typeof(CameraPinch));
			camera.transform.position = new Vector3(100f, 10f, -50f);
			camera.GetComponent<CameraPinch>().camControl = camera.camera;
			Make("Sub Camera", typeof(Camera)).camera.enabled = false;

			Make<EventManager>("Event Manager");
			Make<SlotManager>("Slot Manager");
			Make<SlotChargeManager>("Slot Charge Manager");
			Make<CoinChargeManager>("Coin Charge Manager");
			Make<TimeManager>("Time Manager");
			Make<StandController>("Stand Controller");
			Make<LevelGauge>("Level Gauge");
			Make<NewSideBlockController>("Side Block Controller");
			Make<GetPointManager>("Get Point Manager");
			Make<GunController>("Gun Controller").transform.position = new Vector3(100f, 0f, -40f);
			Counter("Stock Count Controller", typeof(StockCountController));
			Counter("Have Coin Controller", typeof(HaveCoinController));
			Counter("Pool Coin Controller", typeof(PoolCoinController));
			Counter("Recovery Coin Controller", typeof(RecoveryCoinController));
			Counter("Level Controller", typeof(LevelController));

			Make("BG Floor", typeof(Renderer));
			Make("BattleDrop");
			Make("Coin Slot", typeof(CoinSlot), typeof(BoxCollider));
			Make("Side Hit Left", typeof(SideHit), typeof(BoxCollider));
			Make("Side Hit Right", typeof(SideHit), typeof(BoxCollider));
			GameObject warning = Make("Warning Side", typeof(WarningSide));
			Child(warning, "WarningLeft", typeof(Renderer));
			Child(warning, "WarningRigth", typeof(Renderer));
			// 台揺らしの残り回数ランプ (1 日 3 回)
			for (int i = 1; i <= 3; i++)
			{
				Make("ShakeLightOn" + i, typeof(Renderer));
				Make("ShakeLightOff" + i, typeof(Renderer));
			}

			Make<GameController>("Game Controller");
		}

		// 数字表示 (NumberStringEx が桁のプレハブを並べる)
		static void Counter(string name, System.Type controller)
		{
			Make(name, typeof(NumberStringEx), controller).GetComponent<NumberStringEx>().resName = "Prefabs/NumberEx";
		}
	}
}
