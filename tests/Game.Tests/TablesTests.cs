using UnityEngine;

// Rules that rest on the bundled tables (Resources/Csv), read through the game's own code.
public class TablesTests
{
	// GameBalance: the level reached is the last row whose needCoin the total covers, and the gauge sits
	// between that level's threshold and the next. The total is capped at 9999999, short of level 1000.
	[Theory]
	[InlineData(19L, 0)]
	[InlineData(20L, 1)]
	[InlineData(99999999L, 999)]
	public void LevelReachedForTotalCoin(long coin, int level)
	{
		Global.totalCoin = coin;

		Assert.Equal(level, GameBalance.GetLevelForCoin(Global.totalCoin));
		Assert.InRange(Global.totalCoin, GameBalance.GetNeedCoin(level), GameBalance.GetNeedCoin(level + 1) - 1);
	}

	// Global sums the GameBalance rows up to the level: held-coin cap 50 + addHaveCoin, refill wait
	// 180 - addRecoveryTime, slot charges 1 + addChargeCnt (stored capped at 5).
	[Theory]
	[InlineData(10, 55L, 179L, 3)]
	[InlineData(1000, 550L, 80L, 5)]
	public void CoinCapAndRefillFollowTheLevel(int level, long haveCoinMax, long refillWait, int chargeMax)
	{
		Global.level = level;

		Assert.Equal(haveCoinMax, Global.GetHaveCoinMax(level));
		Assert.Equal(refillWait, Global.GetRecoveryCoinTime(level));
		Global.slotChargeMax = Global.GetChargeCntMax(level);
		Assert.Equal(chargeMax, Global.slotChargeMax);
	}

	// Offline, a reel draws its symbol by walking its group's OffLine/SlotInfo weights over the roll
	// (0..100); the three-seven weight (2) counts as 20 until the first 777.
	[Theory]
	[InlineData(80f, false, 9)]
	[InlineData(50f, true, 8)]
	public void ReelDrawWalksTheWeights(float roll, bool hitUp, int symbol)
	{
		Global.mOfflineMode = true;
		Global.mSevenDay = false;
		Global.slot777Count = 0;
		SlotReelController reel = new GameObject("Slot Reel").AddComponent<SlotReelController>();
		reel.SendMessage("InitProbability");
		int drawn = reel.GetProbability(roll, hitUp, 3);
		Global.mOfflineMode = false;

		Assert.Equal(symbol, drawn);
	}
}
