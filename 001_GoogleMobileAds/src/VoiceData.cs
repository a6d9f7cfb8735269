/*
 * Holds the voice items of one situation and answers lookups over them by id, by character and by
 * played state. The list given to the constructor is stored as is, not copied. GetAllVoiceItemList
 * hands back that same list. The played flags live on the VoiceItem objects, so CheckAll and
 * isPlayedAll act on state that anyone holding those objects shares.
 */
using System.Collections;

// 声データ（シチュエーション１つ分の声項目リスト）
public class VoiceData
{
	// シチュエーション（VoiceMan の登録順）
	public enum Situation
	{
		// タイトルコール
		TitleCall,
		// スタートコール
		Start,
		// ログインボーナス
		LoginBonus1stDay,
		LoginEveryDay,
		Login10Day,
		LoginLongTime,
		// ジャックポット
		JackPotSukaMemberMadoka,
		JackPotSukaMemberHomura,
		JackPotSukaMemberMami,
		JackPotSukaMemberKyoko,
		JackPotSukaMemberSayaka,
		JackPotHitMadoka,
		JackPotExplain,
		JackPotSuka,
		JackPotHitCube,
		// ゲーム中
		DropSpecialItem,
		ShakeAlert,
		CoinAlertCube,
		BonusMadoka,
		// 777当選
		Hit777,
		Hit777CubeDown,
		// BAR当選
		HitBarMadoke,
		HitBarCube,
		// レベルアップ
		LevelUpMadoka,
		// 魔女出現
		WitchIsAppeared,
		// 特殊アイテム落下
		DropSpecialItemCube,
		DropSpecialItemHit,
		CubeIsDown,
		CubeIsRevive,
		DropSpecialItemGrifSeed,
		DropSpecialItem10Coin,
		DropSpecialItemMagicalPrize,
		DropSpeicalItemSoulGem,
		DropSpecialItemEggSoulGem,
		// 特殊アイテムGET
		GetSpecialItemGrifSeed,
		GetSpecialItem10Coin,
		GetSpecialItemMagicalPrizeMadoka,
		GetSpecialItemMagicalPrizeHomura,
		GetSpeicalItemMagicalPrizeMami,
		GetSpecialItemMagicalPrizeKyoko,
		GetSpecialItemMagicalPrizeSayaka,
		GetSpecialItemMagicalPrizeWeaponMadoka,
		GetSpecialItemMagicalPrizeWeaponHomura,
		GetSpecialItemMagicalPrizeWeaponMami,
		GetSpecialItemMagicalPrizeWeaponKyoko,
		GetSpeicalItemMagicalPrizeWeaponSayaka,
		// マジカルプライズ完全制覇
		MagicalPrizeCompleteMadoka,
		MagicalPrizeCompleteHomura,
		MagicalPrizeCompleteMami,
		MagicalPrizeCompleteKyoko,
		MagicalPrizeCompleteSayaka,
		// ソウルジェム(卵型)
		GetSpecialItemMagicalPrizeEggMadoka,
		GetSpecialItemMagicalPrizeEggHomura,
		GetSpeicalItemMagicalPrizeEggMami,
		GetSpecialItemMagicalPrizeEggKyoko,
		GetSpecialItemMagicalPrizeEggSayaka,
		// バトルモード
		BattleModeWinMadoka,
		BattleModeWinMadoka2,
		BattleModeWinHomura,
		BattleModeWinHomura2,
		BattleModeWinMami,
		BattleModeWinKyoko,
		BattleModeWinSayaka,
		BattleModePerfect,
		BattleModeLost,
		// マジック
		UseItemSideBlock,
		UseItemShake,
		UseItemExperience,
		UseItemPusherSpeedUp,
		UseItemAuto,
		UseItemCoin100,
		UseItemCoin1000,
		UseItemBar,
		UseItem777,
		// リーチ演出 まどか
		ReachMadoka1,
		ReachMadoka2,
		ReachMadoka3,
		// リーチ演出 ほむら
		ReachHomura1,
		ReachHomura2,
		ReachHomura3,
		ReachHomura4,
		ReachHomura5,
		// リーチ演出 マミ
		ReachMami1,
		ReachMami2,
		// リーチ演出 杏子
		ReachKyoko1,
		ReachKyoko2,
		ReachKyoko3,
		ReachKyoko4,
		// リーチ演出 さやか
		ReachSayaka1,
		ReachSayaka2,
		ReachSayaka3,
		ReachSayaka4,
		// スロット全回転演出
		ReachCube1,
		/// <summary>
		/// Values are implicit ints counting from 0 in declaration order, so a member inserted
		/// anywhere but the end renumbers every later one.
		/// </summary>
		ReachCube2,
	};

	//--------------------------------------------------------
	// フィールド
	//--------------------------------------------------------
	public Situation	_situation;				// シチュエーション
	/// <summary>
	/// This class only stores the value; none of its methods reads or changes it.
	/// </summary>
	public int			_currentIndex = -1;		// 順番に選ぶときのインデックス　-1:ランダム
	/// <summary>
	/// A null list makes each foreach below throw. An empty list gives null from GetVoiceItem,
	/// empty lists from the filters, and true from isPlayedAll.
	/// </summary>
	ArrayList			_voiceItems;			// 声項目リスト

	//--------------------------------------------------------
	// コンストラクタ
	//--------------------------------------------------------
	public VoiceData( Situation situation, ArrayList voiceItems )
	{
		_situation = situation;
		_voiceItems = voiceItems;
	}

	//--------------------------------------------------------
	// 声IDから声項目を取得　見つからなければ null
	//--------------------------------------------------------
	public VoiceItem GetVoiceItem( int id )
	{
		// Linear search; when ids repeat, the first one in list order wins.
		foreach( VoiceItem item in _voiceItems )
		{
			if( item._id == id )
			{
				return item;
			}
		}
		return null;
	}

	//--------------------------------------------------------
	// 指定キャラクターの声項目リスト
	//--------------------------------------------------------
	public ArrayList GetVoiceItemList( VoiceItem.Character character )
	{
		// The list is new on each call, but its elements are the shared VoiceItem objects, so
		// changing one changes it here too.
		ArrayList itemList = new ArrayList();
		foreach( VoiceItem item in _voiceItems )
		{
			// _character holds the enum as an int, so the argument is cast to compare; for
			// example, Character.Mami is 3.
			if( item._character == (int)character )
			{
				itemList.Add( item );
			}
		}
		return itemList;
	}

	//--------------------------------------------------------
	// すべての声項目リスト
	//--------------------------------------------------------
	public ArrayList GetAllVoiceItemList()
	{
		// Returns the stored list itself, so adding or removing through it changes this
		// situation's items.
		return _voiceItems;
	}

	//--------------------------------------------------------
	// 再生済みの声項目リスト
	//--------------------------------------------------------
	public ArrayList GetPlayedItemList()
	{
		ArrayList itemList = new ArrayList();
		foreach( VoiceItem item in _voiceItems )
		{
			if( item._isPlayed )
			{
				itemList.Add( item );
			}
		}
		return itemList;
	}

	//--------------------------------------------------------
	// すべて再生済みかどうか
	//--------------------------------------------------------
	public bool isPlayedAll()
	{
		// Stops at the first unplayed item, and is true for an empty list.
		foreach( VoiceItem item in _voiceItems )
		{
			if( ! item._isPlayed )
			{
				return false;
			}
		}
		return true;
	}

	//--------------------------------------------------------
	// すべて再生済みにする
	//--------------------------------------------------------
	public void CheckAll()
	{
		// Marks the items in place, so a VoiceItem that also sits in another list shows as played
		// there too.
		foreach( VoiceItem item in _voiceItems )
		{
			item._isPlayed = true;
		}
	}
}
