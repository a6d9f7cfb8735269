using System.Reflection;
using UnityEngine;

// The main game's jobs that rest on the engine's physics. The engine stand-in simulates no physics,
// so the tests do what the engine would: move an item below the pocket line as gravity would (or the mascot
// along its jump), and send OnTriggerEnter / OnCollisionEnter with the colliding object.
public class MainGameRulesTests
{
	// offline, as after Download's "Skip" (the offline slot table)
	static Play StartMainGame(Action save = null)
	{
		Play play = new Play();
		Global.mOfflineMode = true;
		if (save != null) save();
		play.Start("MainGame", online: false).Do("wait 60");
		return play;
	}

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

	static GameObject NewItem(ITEM_OBJ_TYPE type, int subIndex, Vector3 pos)
	{
		return Find<ItemObjectManager>("Item Object Manager").Create(type, subIndex, pos);
	}

	static void Hit(GameObject target, GameObject item)
	{
		target.SendMessage("OnCollisionEnter", new Collision { collider = item.collider }, SendMessageOptions.RequireReceiver);
	}

	static object Bgm() { return Field(Find<CameraFade>("Main Camera"), "bgmTypeNow"); }

	[Fact]
	public void PocketingCoinsAndItemsScoresThemAndASideFallIsLost()
	{
		using (Play play = StartMainGame()) {
			long pool = Global.poolCoin, total = Global.totalCoin;
			GameObject coin = NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, -5f, -20f));
			GameObject gem = NewItem(ITEM_OBJ_TYPE.MADOKA_JEM, 0, new Vector3(100f, -5f, -20f));
			GameObject side = NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 1, new Vector3(92f, -10f, -20f));
			play.Do("wait");
			coin.transform.position = gem.transform.position = new Vector3(100f, -41f, -30f);
			side.transform.position = new Vector3(92f, -41f, -20f);
			play.Do("wait 30");
			Assert.True(coin == null && gem == null && side == null);
			Assert.Equal(pool + 1 + 10, Global.poolCoin);
			Assert.Equal(total + 1 + 10, Global.totalCoin);
			Assert.Equal(1, Global.magicPoint);
			Assert.Equal(1, SaveManager.GetItemGetState(0, ITEM_OBJ_TYPE.MADOKA_JEM, 0));
			Assert.Contains("ItemCard/sg_madoka", play.Screen());
		}
	}

	[Fact]
	public void ACoinInTheSlotHoleChargesTheSlotAndSpinsTheReels()
	{
		using (Play play = StartMainGame()) {
			SlotManager slot = Find<SlotManager>("Slot Manager");
			SlotChargeManager charge = Find<SlotChargeManager>("Slot Charge Manager");
			ItemObjectManager items = Find<ItemObjectManager>("Item Object Manager");
			play.Do("wait 300");
			Assert.True(slot.IsAllIdle());
			GameObject coin = NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, -5f, -5f));
			int count = items.Count;
			play.Do("wait");
			GameObject.Find("Coin Slot").SendMessage("OnTriggerEnter", coin.collider, SendMessageOptions.RequireReceiver);
			play.Do("wait 10");
			Assert.True(coin == null);
			Assert.Equal(count, items.Count);		// inhaled; the charge's drop roll dropped one item
			Assert.Equal(1, charge.chargeValue);
			Assert.False(slot.IsAllIdle());
			for (int i = 0; i < 200 && (charge.chargeValue > 0 || !slot.IsAllIdle()); i++) play.Do("wait 10");
			Assert.True(slot.IsAllIdle());
			Assert.Equal(0, charge.chargeValue);
		}
	}

	[Theory]
	[InlineData(SLOT_PTN_TYPE.THREE_BAR, 3, 30, 0, false)]
	[InlineData(SLOT_PTN_TYPE.KYUBE, 0, 0, 10, false)]
	[InlineData(SLOT_PTN_TYPE.COIN_10, 0, 0, 1, false)]
	[InlineData(SLOT_PTN_TYPE.MADOKA, 0, 0, 11, false)]
	[InlineData(SLOT_PTN_TYPE.WITCH, 0, 0, 20, true)]
	public void EachSlotPatternPaysItsPrize(SLOT_PTN_TYPE pattern, int bonusSpins, int stock, int dropped, bool witch)
	{
		using (Play play = StartMainGame()) {
			GameController game = Find<GameController>("Game Controller");
			ItemObjectManager items = Find<ItemObjectManager>("Item Object Manager");
			int count = items.Count;
			game.slotPtnTypeForStop = pattern;
			game.slotChargeManager.AddCharge(1);
			play.Do("wait 400");
			Assert.Equal(bonusSpins, Global.exSlotRot);
			Assert.Equal(stock, game.eventManager.GetItemCount(pattern));
			Assert.Equal(dropped, items.Count - count);
			Assert.Equal(witch, WitchCardController.IsWitchMode());
		}
	}

	[Fact]
	public void FeverLastsUntilTheBonusStockAndSpinsRunOut()
	{
		using (Play play = StartMainGame()) {
			GameController game = Find<GameController>("Game Controller");
			StockCountController stock = Find<StockCountController>("Stock Count Controller");
			game.slotPtnTypeForStop = SLOT_PTN_TYPE.THREE_SEVEN;
			game.slotChargeManager.AddCharge(1);
			play.Do("wait 500");
			Assert.True(Global.isBonus && stock.show);
			Assert.Equal(new long[] { 5, 50 }, new long[] { Global.exSlotRot, stock.number });
			Assert.NotNull(GameObject.Find("Light Snow_edit(Clone)"));
			Assert.Equal(BGM_PLAY.SPECIAL2, Bgm());
			for (int i = 0; i < 600 && Global.isBonus; i++) play.Do("wait 10");
			play.Do("wait 150");
			Assert.False(Global.isBonus || stock.show);
			Assert.Equal(0, Global.exSlotRot);
			Assert.Null(GameObject.Find("Light Snow_edit(Clone)"));
			Assert.Equal(BGM_PLAY.NORMAL, Bgm());
		}
	}

	[Fact]
	public void ANextHitReachStopsTheLastReelAfterItsAnimation()
	{
		// a reach saved with its symbols (three of symbol 6) and its animation (2)
		using (Play play = StartMainGame(() => { SaveManager.slotIndex = new[] { 6, 6, 6 }; SaveManager.nextHitIndex = 2; SaveManager.slotChargeNum = 1; })) {
			SlotManager slot = Find<SlotManager>("Slot Manager");
			ItemObjectManager items = Find<ItemObjectManager>("Item Object Manager");
			int count = items.Count;
			for (int i = 0; i < 600 && GameObject.Find("NextHit02(Clone)") == null; i++) play.Do("wait");
			play.Do("wait 20");
			Assert.Equal(BGM_PLAY.SPECIAL, Bgm());
			Assert.True(slot.IsReelRot(2));
			play.Do("wait 200");
			Assert.True(slot.IsAllIdle());
			Assert.Equal(11, items.Count - count);		// symbol 6's prize: 10 coins and a gem
			Assert.Equal(BGM_PLAY.NORMAL, Bgm());
		}
	}

	// a pocketed coin brings totalCoin to the next level's needCoin (Csv/GameBalance) or not
	[Theory]
	[InlineData(1, 58, 1, 0, 0, 0)]
	[InlineData(9, 1099, 10, 1, 1, 1)]
	public void PocketedCoinsLevelUpAtTheThreshold(int level, long totalCoin, int newLevel, int addCoinMax, int lessWait, int addCharge)
	{
		using (Play play = StartMainGame(() => { SaveManager.level = level; SaveManager.totalCoin = totalCoin; })) {
			long coinMax = Global.haveCoinMax, wait = Global.haveCoinAddWait;
			int chargeMax = Global.slotChargeMax;
			NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, -5f, -20f)).transform.position = new Vector3(100f, -41f, -30f);
			play.Do("wait 300");
			Assert.Equal(newLevel, Global.level);
			Assert.Equal(coinMax + addCoinMax, Global.haveCoinMax);
			Assert.Equal(wait - lessWait, Global.haveCoinAddWait);
			Assert.Equal(chargeMax + addCharge, Global.slotChargeMax);
		}
	}

	[Fact]
	public void ATapOnTheLevelUpTelopOnlySkipsItsAnimation()
	{
		using (Play play = StartMainGame(() => SaveManager.totalCoin = 59)) {
			NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, -5f, -20f)).transform.position = new Vector3(100f, -41f, -30f);
			play.Do("wait 40");
			Assert.Contains("01main_levelup", play.Screen());
			Assert.Equal(1, Global.level);
			play.Do("tap 320 480", "wait 100");
			Assert.DoesNotContain("01main_levelup", play.Screen());
			Assert.Equal(2, Global.level);
			Assert.Equal(51, Global.haveCoinMax);
		}
	}

	// three stand swings a day (Global.standSwing); past them a shake only warns, a new day starts again
	[Theory]
	[InlineData(0, 1, 3, 3)]
	[InlineData(3, 1, 0, 3)]
	[InlineData(3, 0, 3, 3)]
	public void ShakingTheDeviceSwingsTheStandUpToTheDailyLimit(int shakeNum, int shakeDay, int swings, int numAfter)
	{
		using (Play play = StartMainGame(() => { SaveManager.shakeNum = shakeNum; SaveManager.shakeDay = shakeDay; })) {
			Assert.Equal(1, Find<GameController>("Game Controller").timeManager.Day);
			int swung = 0;
			for (int i = 0; i < 4; i++) {
				play.Do("shake");
				if (GameObject.Find("IMCoreCollider 1(Clone)") != null) swung++;
				play.Do("wait 40");
			}
			Assert.Equal(swings, swung);
			Assert.Equal(numAfter, Global.shakeNum);
			Assert.False(GameObject.Find("ShakeLightOn1").renderer.enabled);
		}
	}

	[Fact]
	public void CoinsHittingTheWitchAboveItsLineDefeatIt()
	{
		using (Play play = StartMainGame()) {
			GameController game = Find<GameController>("Game Controller");
			game.slotPtnTypeForStop = SLOT_PTN_TYPE.WITCH;
			game.slotChargeManager.AddCharge(1);
			play.Do("wait 800");		// the cards pick themselves after 5 s
			WitchController witch = game.GetWitchController();
			Assert.Matches(@"\(\d+,\d+ [1-9]\d*x[1-9]\d*\) \S+/01majo_terop01", play.Screen());	// drawn in the frame it was made, with its size
			string seed = new[] { "GriefSeed11", "GriefSeed09", "GriefSeed08" }[Global.witchId];	// witches A, B, C (Csv/WitchInfo)
			int endurance = int.Parse(WitchInfo.GetInfo(Global.witchId)["endurance"] as string);
			GameObject low = NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, -6f, -14f));
			for (int i = 0; i < endurance; i++) Hit(witch.gameObject, low);
			for (int i = 1; i < endurance; i++) Hit(witch.gameObject, NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, 0f, -14f)));
			play.Do("wait 10");
			Assert.NotNull(game.GetWitchController());
			Hit(witch.gameObject, NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, 0f, -14f)));
			play.Do("wait 10");
			Assert.True(witch == null);
			Assert.False(WitchCardController.IsWitchMode() || Global.mIsWitchModePlay);
			Assert.NotNull(GameObject.Find(seed));
		}
	}

	[Fact]
	public void FiveCoinsHittingTheMascotMakeItDropASeedAndARestingCoinCountsOnce()
	{
		using (Play play = StartMainGame()) {
			GameObject mascot = GameObject.Find("Kyube(Clone)");
			GameObject resting = NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, 0f, -16f));
			// first hop in the air: the resting coin three times and two more coins (3 hits), then it lands;
			// a swing of the stand while it stands below is the fourth
			for (int i = 0; i < 100 && !mascot.animation.isPlaying; i++) play.Do("wait");
			mascot.transform.position = new Vector3(100f, -2f, -16.67f);
			for (int i = 0; i < 3; i++) Hit(mascot, resting);
			for (int i = 0; i < 2; i++) Hit(mascot, NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, 0f, -16f)));
			mascot.transform.position = new Vector3(96f, -7.03f, -16.67f);
			play.Do("wait 60");
			Find<GameController>("Game Controller").StandSwingStart();
			play.Do("wait 60");
			Assert.Null(GameObject.Find("GriefSeed10"));
			// next hop: the fifth coin, then it lands beaten and fades
			for (int i = 0; i < 100 && !mascot.animation.isPlaying; i++) play.Do("wait");
			mascot.transform.position = new Vector3(100f, -2f, -16.67f);
			Hit(mascot, NewItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(100f, 0f, -16f)));
			mascot.transform.position = new Vector3(104f, -7.03f, -16.67f);
			play.Do("wait 120");
			Assert.NotNull(GameObject.Find("GriefSeed10"));
			Assert.True(mascot.transform.position.y > -0.7f);		// it comes back from above
		}
	}

	// the battle the slot charge's 1 % roll starts (MainGame.BattleDropStart): a gem is picked
	static void StartBattle(Play play)
	{
		Find<MainGame>("Main Camera").BattleDropStart();
		play.Do("wait 30", "tap 320 520");
	}

	static string BattleState()
	{
		object battle = Field(Find<MainGame>("Main Camera"), "mBattleMode");
		return battle == null ? "none" : Field(battle, "mBattleModeState").ToString();
	}

	static void WaitBattle(Play play, string state)
	{
		for (int i = 0; i < 200 && BattleState() != state; i++) play.Do("wait 5");
	}

	// the first stage made one the fighter always loses: the transform (100 MP) bought before the fight wins it
	[Fact]
	public void ABattleWonByTransformingPaysItsStageBonus()
	{
		using (Play play = StartMainGame(() => SaveManager.magicPoint = 120)) {
			((System.Collections.Hashtable)BattleModeStageInfo.GetInfoFromGroup(0)[0])["winPercentage"] = "0";
			long pool = Global.poolCoin;
			StartBattle(play);
			for (int i = 0; i < 300 && !play.Screen().Contains("vs_window_madoka_btn_n"); i++) play.Do("wait");
			play.Do("tap 200 600", "wait 3");
			Assert.Contains("変身しますか", play.Screen());
			play.Do("tap 185 518", "wait 3");
			Assert.Equal(20, Global.magicPoint);
			WaitBattle(play, "STATE_WIN");
			play.Do("wait 60", "tap 170 600");		// Drop, once the winner's clip has ended and the buttons came in
			WaitBattle(play, "none");
			Assert.False(Global.mIsPlayNervousbreakdown);
			Assert.Equal(pool + 50, Global.poolCoin);		// the first stage's bonus (Csv/BattleModeStageInfo)
			Assert.Equal(20, Global.magicPoint);
			Assert.DoesNotContain(play.Printed, line => line.Contains("Exception"));
		}
	}

	// Next tapped again while it slides away goes on one stage only (each tap went on one more)
	[Fact]
	public void NextTappedTwiceGoesOnOneStage()
	{
		using (Play play = StartMainGame()) {
			((System.Collections.Hashtable)BattleModeStageInfo.GetInfoFromGroup(0)[0])["winPercentage"] = "1000";
			StartBattle(play);
			WaitBattle(play, "STATE_WIN");
			play.Do("wait 60", "tap 470 600", "tap 620 600");
			WaitBattle(play, "STATE_BATTLE");
			Assert.Equal(1, Field(Field(Find<MainGame>("Main Camera"), "mBattleMode"), "mNowStage"));
		}
	}

	// a lost battle: Continue fights the stage again for 150 MP; short of them, the shop is offered and nothing spent
	[Theory]
	[InlineData(150, 0, "STATE_BATTLE")]
	[InlineData(149, 149, "STATE_LOSE")]
	public void ContinuingALostBattleCosts150MagicPoints(int magicPoint, int magicPointAfter, string state)
	{
		using (Play play = StartMainGame(() => SaveManager.magicPoint = magicPoint)) {
			StartBattle(play);
			for (int i = 0; i < 1000 && BattleState() != "STATE_LOSE"; i++) {
				play.Do("wait 5");
				if (BattleState() == "STATE_WIN") play.Do("wait 60", "tap 470 600");		// Next
				if (BattleState() == "none") StartBattle(play);						// all five won: again
			}
			play.Do("wait 30", "tap 470 600", "wait 3");			// Continue
			Assert.Contains("コンティニューしますか", play.Screen());
			play.Do("tap 185 518", "wait 3");
			Assert.Equal(magicPointAfter, Global.magicPoint);
			Assert.Equal(state, BattleState());
			Assert.Equal(state == "STATE_LOSE", play.Screen().Contains("ショップへ移動しますか"));
		}
	}
}
