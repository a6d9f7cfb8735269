/*
 * Keeps the game's persistent state in PlayerPrefs through typed static properties and get/set
 * method pairs, with one key per value. Key builds every key from the GL_SAVEDATA_TYPE name,
 * adding index parts for per-item, per-stage and per-slot values. Ints, floats and bools use
 * PlayerPrefs numbers, while longs, doubles, lists and Hashtables are stored as strings and parsed
 * on each read. Until a key is first written, each getter returns its own default. SetupForInit
 * deletes the progress keys, so the getters fall back to those defaults again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/*==========================================================================================*/
/*保存データ	PlayerPrefs に Global.GetSaveDataTypeName の名前で保存する							*/
/*	番号つきの値は「名前_番号_番号」、Hashtable は「キー=値&…」（URLエスケープ）の文字列で持つ		*/
/*==========================================================================================*/
public static class SaveManager {

	//----------------------------------------------------------------------------
	// コイン.
	//----------------------------------------------------------------------------
	public static long		poolCoin			{ get { return GetLong(GL_SAVEDATA_TYPE.POOL_COIN, 0); }			set { SetLong(GL_SAVEDATA_TYPE.POOL_COIN, value); } }
	/// <summary>
	/// Coin counters are longs, so SetLong writes them as decimal strings. A read before the first
	/// write returns the default, 0 here.
	/// </summary>
	public static long		totalCoin			{ get { return GetLong(GL_SAVEDATA_TYPE.TOTAL_COIN, 0); }			set { SetLong(GL_SAVEDATA_TYPE.TOTAL_COIN, value); } }
	/// <summary>
	/// haveCoin and haveCoinMax share the default GL_DEF.HAVE_COIN_DEF_NUM, so after an install or
	/// a reset both start at the same number.
	/// </summary>
	public static long		haveCoin			{ get { return GetLong(GL_SAVEDATA_TYPE.HAVE_COIN, (long)GL_DEF.HAVE_COIN_DEF_NUM); }			set { SetLong(GL_SAVEDATA_TYPE.HAVE_COIN, value); } }
	public static long		haveCoinMax			{ get { return GetLong(GL_SAVEDATA_TYPE.HAVE_COIN_MAX, (long)GL_DEF.HAVE_COIN_DEF_NUM); }		set { SetLong(GL_SAVEDATA_TYPE.HAVE_COIN_MAX, value); } }
	public static long		haveCoinAddWait		{ get { return GetLong(GL_SAVEDATA_TYPE.HAVE_COIN_ADD_WAIT, (long)GL_DEF.HAVE_COIN_ADD_WAIT_DEFAULT); }	set { SetLong(GL_SAVEDATA_TYPE.HAVE_COIN_ADD_WAIT, value); } }
	public static long		haveCoinTime		{ get { return GetLong(GL_SAVEDATA_TYPE.HAVE_COIN_ADD_TIME, 0); }	set { SetLong(GL_SAVEDATA_TYPE.HAVE_COIN_ADD_TIME, value); } }
	/// <summary>
	/// PlayerPrefs has no double type, so this value is written with ToString and read with
	/// double.Parse, with "0" as the default. Both calls use the current culture.
	/// </summary>
	public static double	haveCoinTimeTotal	{ get { return double.Parse(PlayerPrefs.GetString(Key(GL_SAVEDATA_TYPE.HAVE_COIN_ADD_TIME_TOTAL), "0")); }	set { PlayerPrefs.SetString(Key(GL_SAVEDATA_TYPE.HAVE_COIN_ADD_TIME_TOTAL), value.ToString()); } }
	public static int		jackPotTotal		{ get { return GetInt(GL_SAVEDATA_TYPE.JACK_POT_TOTAL, 0); }		set { SetInt(GL_SAVEDATA_TYPE.JACK_POT_TOTAL, value); } }
	public static bool		coin10000Comp		{ get { return GetBool(GL_SAVEDATA_TYPE.COIN10000_COMP, false); }	set { SetBool(GL_SAVEDATA_TYPE.COIN10000_COMP, value); } }
	public static bool		initCoinState		{ get { return GetBool(GL_SAVEDATA_TYPE.INIT_COIN_STATE, false); }	set { SetBool(GL_SAVEDATA_TYPE.INIT_COIN_STATE, value); } }

	//----------------------------------------------------------------------------
	// レベル・魔力.
	//----------------------------------------------------------------------------
	public static int		level				{ get { return GetInt(GL_SAVEDATA_TYPE.GAME_LEVEL, 1); }			set { SetInt(GL_SAVEDATA_TYPE.GAME_LEVEL, value); } }
	public static int		levelUpCount		{ get { return GetInt(GL_SAVEDATA_TYPE.LEVEL_UP_COUNT, 0); }		set { SetInt(GL_SAVEDATA_TYPE.LEVEL_UP_COUNT, value); } }
	/// <summary>
	/// Only the saved copy. SetMagicPoint copies it into Global.magicPoint.
	/// </summary>
	public static int		magicPoint			{ get { return GetInt(GL_SAVEDATA_TYPE.MAGIC_POINT, 0); }			set { SetInt(GL_SAVEDATA_TYPE.MAGIC_POINT, value); } }

	//----------------------------------------------------------------------------
	// スロット.
	//----------------------------------------------------------------------------
	public static int		slotChargeMax		{ get { return GetInt(GL_SAVEDATA_TYPE.SLOT_CHARGE_MAX, 1); }		set { SetInt(GL_SAVEDATA_TYPE.SLOT_CHARGE_MAX, value); } }
	public static int		slotChargeNum		{ get { return GetInt(GL_SAVEDATA_TYPE.SLOT_CHARGE_NUM, 0); }		set { SetInt(GL_SAVEDATA_TYPE.SLOT_CHARGE_NUM, value); } }
	public static long		nextHitCount		{ get { return GetLong(GL_SAVEDATA_TYPE.NEXT_HIT_COUNT, 0); }		set { SetLong(GL_SAVEDATA_TYPE.NEXT_HIT_COUNT, value); } }
	/// <summary>
	/// nextHitNum and nextHitIndex default to -1 rather than 0, so an unset value differs from
	/// index 0.
	/// </summary>
	public static int		nextHitNum			{ get { return GetInt(GL_SAVEDATA_TYPE.NEXT_HIT_NUM, -1); }			set { SetInt(GL_SAVEDATA_TYPE.NEXT_HIT_NUM, value); } }
	public static int		nextHitIndex		{ get { return GetInt(GL_SAVEDATA_TYPE.NEXT_HIT_INDEX, -1); }		set { SetInt(GL_SAVEDATA_TYPE.NEXT_HIT_INDEX, value); } }
	public static bool		bonusHit			{ get { return GetBool(GL_SAVEDATA_TYPE.BONUS_HIT, false); }		set { SetBool(GL_SAVEDATA_TYPE.BONUS_HIT, value); } }
	public static bool		bonus777			{ get { return GetBool(GL_SAVEDATA_TYPE.BONUS777, false); }			set { SetBool(GL_SAVEDATA_TYPE.BONUS777, value); } }
	public static long		countBonus			{ get { return GetLong(GL_SAVEDATA_TYPE.BONUS_COUNT, 0); }			set { SetLong(GL_SAVEDATA_TYPE.BONUS_COUNT, value); } }
	public static int		hitCountBonus		{ get { return GetInt(GL_SAVEDATA_TYPE.HIT_COUNT_BONUS, 0); }		set { SetInt(GL_SAVEDATA_TYPE.HIT_COUNT_BONUS, value); } }
	public static int		exSlotRot			{ get { return GetInt(GL_SAVEDATA_TYPE.EX_SLOT_ROT, 0); }			set { SetInt(GL_SAVEDATA_TYPE.EX_SLOT_ROT, value); } }

	// 停止した図柄（-1 = 止まっていない）.
	public static int[] slotIndex {
		// Splits the stored text on spaces and parses the first three parts; the default "-1 -1
		// -1" gives {-1, -1, -1}. Each read returns a new array, so changing its elements saves
		// nothing until the array is assigned back.
		get {
			string[] text = PlayerPrefs.GetString(Key(GL_SAVEDATA_TYPE.SLOT_INDEX), "-1 -1 -1").Split(' ');
			return new int[] { int.Parse(text[0]), int.Parse(text[1]), int.Parse(text[2]) };
		}
		// Joins every element with spaces; {3, -1, 7} is stored as "3 -1 7". The getter needs at
		// least three entries and reads only the first three.
		set { PlayerPrefs.SetString(Key(GL_SAVEDATA_TYPE.SLOT_INDEX), string.Join(" ", value)); }
	}

	//----------------------------------------------------------------------------
	// アイテム効果（残り時間）.
	//----------------------------------------------------------------------------
	public static bool		autoShot			{ get { return GetBool(GL_SAVEDATA_TYPE.AUTO_SHOT, false); }		set { SetBool(GL_SAVEDATA_TYPE.AUTO_SHOT, value); } }
	/// <summary>
	/// The remaining-time defaults (60, 60, 60 and 90 for levelUpTime) apply whenever the key is
	/// missing, including right after SetupForInit.
	/// </summary>
	public static float		autoShotTime		{ get { return GetFloat(GL_SAVEDATA_TYPE.AUTO_SHOT_TIME, 60.0f); }	set { SetFloat(GL_SAVEDATA_TYPE.AUTO_SHOT_TIME, value); } }
	public static float		pusherTime			{ get { return GetFloat(GL_SAVEDATA_TYPE.PUSHER_TIME, 60.0f); }		set { SetFloat(GL_SAVEDATA_TYPE.PUSHER_TIME, value); } }
	public static float		pusherSpeedTime		{ get { return GetFloat(GL_SAVEDATA_TYPE.PUSHER_SPEED_TIME, 1.25f); }	set { SetFloat(GL_SAVEDATA_TYPE.PUSHER_SPEED_TIME, value); } }
	public static float		sideBlockTime		{ get { return GetFloat(GL_SAVEDATA_TYPE.SIDE_BLOCK_TIME, 60.0f); }	set { SetFloat(GL_SAVEDATA_TYPE.SIDE_BLOCK_TIME, value); } }
	/// <summary>
	/// The property name and its key differ: itemLevelUp is stored under ITEM_LEVEL2, and
	/// levelUpTime under EXP_UP_TIME.
	/// </summary>
	public static bool		itemLevelUp			{ get { return GetBool(GL_SAVEDATA_TYPE.ITEM_LEVEL2, false); }		set { SetBool(GL_SAVEDATA_TYPE.ITEM_LEVEL2, value); } }
	public static float		levelUpTime			{ get { return GetFloat(GL_SAVEDATA_TYPE.EXP_UP_TIME, 90.0f); }		set { SetFloat(GL_SAVEDATA_TYPE.EXP_UP_TIME, value); } }
	public static bool		nextButtonUseWall	{ get { return GetBool(GL_SAVEDATA_TYPE.NEXT_BUTTON_USE_WALL, false); }	set { SetBool(GL_SAVEDATA_TYPE.NEXT_BUTTON_USE_WALL, value); } }
	public static bool		sideTroll			{ get { return GetBool(GL_SAVEDATA_TYPE.SIDE_TROLL, false); }		set { SetBool(GL_SAVEDATA_TYPE.SIDE_TROLL, value); } }
	public static int		sideFallItem		{ get { return GetInt(GL_SAVEDATA_TYPE.SIDE_FALL_ITEM, 0); }		set { SetInt(GL_SAVEDATA_TYPE.SIDE_FALL_ITEM, value); } }
	public static bool		isInitBonus			{ get { return GetBool(GL_SAVEDATA_TYPE.IS_INIT_BONUS, false); }	set { SetBool(GL_SAVEDATA_TYPE.IS_INIT_BONUS, value); } }

	//----------------------------------------------------------------------------
	// 台揺らし・魔女・キュゥべぇ.
	//----------------------------------------------------------------------------
	public static int		shakeNum			{ get { return GetInt(GL_SAVEDATA_TYPE.SHAKE_NUM, 0); }				set { SetInt(GL_SAVEDATA_TYPE.SHAKE_NUM, value); } }
	public static int		shakeDay			{ get { return GetInt(GL_SAVEDATA_TYPE.SHAKE_DAY, 0); }				set { SetInt(GL_SAVEDATA_TYPE.SHAKE_DAY, value); } }
	/// <summary>
	/// witchId defaults to -1, while witchNum defaults to 0.
	/// </summary>
	public static int		witchId				{ get { return GetInt(GL_SAVEDATA_TYPE.WITCH_ID, -1); }				set { SetInt(GL_SAVEDATA_TYPE.WITCH_ID, value); } }
	public static int		witchNum			{ get { return GetInt(GL_SAVEDATA_TYPE.WITCH_NUM, 0); }				set { SetInt(GL_SAVEDATA_TYPE.WITCH_NUM, value); } }
	public static bool		kyubeyState			{ get { return GetBool(GL_SAVEDATA_TYPE.KYUBEY_STATE, false); }		set { SetBool(GL_SAVEDATA_TYPE.KYUBEY_STATE, value); } }

	//----------------------------------------------------------------------------
	// 一度きりの表示・設定.
	//----------------------------------------------------------------------------
	public static bool		initDialog			{ get { return GetBool(GL_SAVEDATA_TYPE.INIT_DIALOG, false); }		set { SetBool(GL_SAVEDATA_TYPE.INIT_DIALOG, value); } }
	public static bool		initMagicalPrize	{ get { return GetBool(GL_SAVEDATA_TYPE.INIT_MAGICAL_PRIZE, false); }	set { SetBool(GL_SAVEDATA_TYPE.INIT_MAGICAL_PRIZE, value); } }
	public static bool		passState			{ get { return GetBool(GL_SAVEDATA_TYPE.PASS_STATE, false); }		set { SetBool(GL_SAVEDATA_TYPE.PASS_STATE, value); } }
	public static bool		reviewState			{ get { return GetBool(GL_SAVEDATA_TYPE.REVIEW_STATE, false); }		set { SetBool(GL_SAVEDATA_TYPE.REVIEW_STATE, value); } }
	public static bool		analyticsSend		{ get { return GetBool(GL_SAVEDATA_TYPE.ANALYTICS_SEND, false); }	set { SetBool(GL_SAVEDATA_TYPE.ANALYTICS_SEND, value); } }
	public static bool		jackPotScreenChange	{ get { return GetBool(GL_SAVEDATA_TYPE.JACK_POT_SCREEN_CHANGE, false); }	set { SetBool(GL_SAVEDATA_TYPE.JACK_POT_SCREEN_CHANGE, value); } }
	/// <summary>
	/// bgmState is the only property here whose default is true, so sound is on until it is first
	/// saved as off.
	/// </summary>
	public static bool		bgmState			{ get { return GetBool(GL_SAVEDATA_TYPE.BGM_STATE, true); }			set { SetBool(GL_SAVEDATA_TYPE.BGM_STATE, value); } }
	/// <summary>
	/// hideAds is stored under the ADS key.
	/// </summary>
	public static bool		hideAds				{ get { return GetBool(GL_SAVEDATA_TYPE.ADS, false); }				set { SetBool(GL_SAVEDATA_TYPE.ADS, value); } }
	public static int		curentIndexForAds	{ get { return GetInt(GL_SAVEDATA_TYPE.ADS_CURRENT_INDEX, 0); }		set { SetInt(GL_SAVEDATA_TYPE.ADS_CURRENT_INDEX, value); } }
	public static float		appVersin			{ get { return GetFloat(GL_SAVEDATA_TYPE.APP_VERSION, -1.0f); }		set { SetFloat(GL_SAVEDATA_TYPE.APP_VERSION, value); } }
	/// <summary>
	/// Enums are stored as their int values, so renumbering GL_SCENE_TYPE changes what saved scenes
	/// mean. TITLE is returned when nothing is saved.
	/// </summary>
	public static GL_SCENE_TYPE	sceneType		{ get { return (GL_SCENE_TYPE)GetInt(GL_SAVEDATA_TYPE.GAME_SCENE, (int)GL_SCENE_TYPE.TITLE); }	set { SetInt(GL_SAVEDATA_TYPE.GAME_SCENE, (int)value); } }
	public static GL_SCENE_TYPE	sceneTypeOfBack	{ get { return (GL_SCENE_TYPE)GetInt(GL_SAVEDATA_TYPE.NEXT_SCENE, (int)GL_SCENE_TYPE.TITLE); }	set { SetInt(GL_SAVEDATA_TYPE.NEXT_SCENE, (int)value); } }

	//----------------------------------------------------------------------------
	// サーバー（ユーザー、時刻、ダウンロードしたパラメータのテキスト）.
	//----------------------------------------------------------------------------
	public static string	userId				{ get { return GetString(GL_SAVEDATA_TYPE.USER_ID); }				set { SetString(GL_SAVEDATA_TYPE.USER_ID, value); } }
	public static string	accessToken			{ get { return GetString(GL_SAVEDATA_TYPE.ACCESS_TOKEN); }			set { SetString(GL_SAVEDATA_TYPE.ACCESS_TOKEN, value); } }
	public static int		friendCodeMax		{ get { return GetInt(GL_SAVEDATA_TYPE.FRIEND_CODE_MAX, 0); }		set { SetInt(GL_SAVEDATA_TYPE.FRIEND_CODE_MAX, value); } }
	public static int		friendCodeInput		{ get { return GetInt(GL_SAVEDATA_TYPE.FRIEND_CODE_INPUT, 0); }		set { SetInt(GL_SAVEDATA_TYPE.FRIEND_CODE_INPUT, value); } }
	public static bool		friendBonusVisible	{ get { return GetBool(GL_SAVEDATA_TYPE.FRIEND_BONUS_VISIBLE, false); }	set { SetBool(GL_SAVEDATA_TYPE.FRIEND_BONUS_VISIBLE, value); } }
	/// <summary>
	/// String values read as an empty string until they are first set, because GetString passes
	/// string.Empty as the default.
	/// </summary>
	public static string	lastConnectTime		{ get { return GetString(GL_SAVEDATA_TYPE.LAST_CONNECT_TIME); }		set { SetString(GL_SAVEDATA_TYPE.LAST_CONNECT_TIME, value); } }
	public static string	jackPotTime			{ get { return GetString(GL_SAVEDATA_TYPE.JACK_POT_TIME); }			set { SetString(GL_SAVEDATA_TYPE.JACK_POT_TIME, value); } }
	public static bool		sevenDay			{ get { return GetBool(GL_SAVEDATA_TYPE.IS_SEVEN_DAY, false); }		set { SetBool(GL_SAVEDATA_TYPE.IS_SEVEN_DAY, value); } }
	public static bool		eventConnectInit	{ get { return GetBool(GL_SAVEDATA_TYPE.EVENT_CONNECT_INIT, false); }	set { SetBool(GL_SAVEDATA_TYPE.EVENT_CONNECT_INIT, value); } }
	// 未取得は-1 なので、どのバージョンとも違う（必ずダウンロードする）.
	public static float		csvVersion			{ get { return GetFloat(GL_SAVEDATA_TYPE.CSV_VERSION, -1.0f); }		set { SetFloat(GL_SAVEDATA_TYPE.CSV_VERSION, value); } }
	public static string	lockAppVer			{ get { return GetString(GL_SAVEDATA_TYPE.LOCK_APP_VER); }			set { SetString(GL_SAVEDATA_TYPE.LOCK_APP_VER, value); } }
	/// <summary>
	/// These downloaded parameter texts are kept as raw strings; nothing in this class parses them.
	/// </summary>
	public static string	slotProbability		{ get { return GetString(GL_SAVEDATA_TYPE.SLOT_PROBABILITY); }		set { SetString(GL_SAVEDATA_TYPE.SLOT_PROBABILITY, value); } }
	public static string	bonusCoinMultiple	{ get { return GetString(GL_SAVEDATA_TYPE.BONUS_COIN_MULTIPLE); }	set { SetString(GL_SAVEDATA_TYPE.BONUS_COIN_MULTIPLE, value); } }
	public static string	standSwingNum		{ get { return GetString(GL_SAVEDATA_TYPE.STAND_SWING_NUM); }		set { SetString(GL_SAVEDATA_TYPE.STAND_SWING_NUM, value); } }
	public static string	magicPointCost		{ get { return GetString(GL_SAVEDATA_TYPE.MAGIC_POINT_COST); }		set { SetString(GL_SAVEDATA_TYPE.MAGIC_POINT_COST, value); } }
	public static string	sevenDayParam		{ get { return GetString(GL_SAVEDATA_TYPE.SEVEN_DAY_PARAM); }		set { SetString(GL_SAVEDATA_TYPE.SEVEN_DAY_PARAM, value); } }
	public static string	dailyWindowState	{ get { return GetString(GL_SAVEDATA_TYPE.DAILY_WINDOW_STATE); }	set { SetString(GL_SAVEDATA_TYPE.DAILY_WINDOW_STATE, value); } }

	//----------------------------------------------------------------------------
	// 課金アイテム.
	//----------------------------------------------------------------------------
	public static long GetItemCount(GL_ITEM_TYPE type)
	{
		// Each item type has its own key, ITEM plus "_" plus the type number. The count is a long
		// held as a string and is "0" when unset.
		return long.Parse(PlayerPrefs.GetString(Key(GL_SAVEDATA_TYPE.ITEM, (int)type), "0"));
	}

	/// <summary>
	/// Read, add, write. With 3 stored, BuyItem(type, 2) stores "5". A negative num subtracts, and
	/// the sum is stored without any bound.
	/// </summary>
	public static void BuyItem(GL_ITEM_TYPE type, int num)
	{
		PlayerPrefs.SetString(Key(GL_SAVEDATA_TYPE.ITEM, (int)type), (GetItemCount(type) + num).ToString());
	}

	/// <summary>
	/// Subtracts through BuyItem; with 5 stored, UseItem(type, 1) stores "4".
	/// </summary>
	public static void UseItem(GL_ITEM_TYPE type, int num)
	{
		BuyItem(type, -num);
	}

	// 最後に購入したアイテムの種類.
	public static GL_ITEM_TYPE GetItemType()
	{
		// Uses the bare ITEM key with no index, so it never clashes with the per-type count keys
		// "ITEM_<n>". An unset value reads as type 0.
		return (GL_ITEM_TYPE)GetInt(GL_SAVEDATA_TYPE.ITEM, 0);
	}

	public static void SetItemType(GL_ITEM_TYPE type)
	{
		SetInt(GL_SAVEDATA_TYPE.ITEM, (int)type);
	}

	// 保存した魔力をゲームに反映する.
	public static void SetMagicPoint()
	{
		// One-way copy from the save into Global. Later changes to Global.magicPoint are saved
		// only if magicPoint is assigned.
		Global.magicPoint = magicPoint;
	}

	//----------------------------------------------------------------------------
	// コレクション（言語 0 = 取得数、1 = 新着/コンプリート表示）.
	// グループは ITEM_OBJ_TYPE にない番号（100..102, 10000 など）も来るので数値のまま使う.
	//----------------------------------------------------------------------------
	public static int GetItemGetState(int language, ITEM_OBJ_TYPE type, int index)
	{
		// The key has three index parts, language, group and index. Language 0, group 3 and index
		// 2 give the ITEM_GET name + "_0_3_2". An unset entry reads as 0.
		return PlayerPrefs.GetInt(Key(GL_SAVEDATA_TYPE.ITEM_GET, language, (int)type, index), 0);
	}

	public static void SetItemGetState(int language, ITEM_OBJ_TYPE type, int index, int state)
	{
		PlayerPrefs.SetInt(Key(GL_SAVEDATA_TYPE.ITEM_GET, language, (int)type, index), state);
	}

	public static int GetSpecialItemGetState(int language, ITEM_OBJ_TYPE type, int index)
	{
		// Same key layout as the ITEM_GET state, under the separate SPECIAL_ITEM name, so the two
		// never overwrite each other.
		return PlayerPrefs.GetInt(Key(GL_SAVEDATA_TYPE.SPECIAL_ITEM, language, (int)type, index), 0);
	}

	public static void SetSpecialItemGetState(int language, ITEM_OBJ_TYPE type, int index, int state)
	{
		PlayerPrefs.SetInt(Key(GL_SAVEDATA_TYPE.SPECIAL_ITEM, language, (int)type, index), state);
	}

	// エピソード状態（0 = 未開放、1 = 開放して未読、-1 = 既読）.
	public static int GetStoryState(int language, ITEM_OBJ_TYPE group, int index)
	{
		// Stored under IS_NEW; an unset entry reads as 0, unopened.
		return PlayerPrefs.GetInt(Key(GL_SAVEDATA_TYPE.IS_NEW, language, (int)group, index), 0);
	}

	public static void SetStoryState(int language, ITEM_OBJ_TYPE group, int index, int state)
	{
		PlayerPrefs.SetInt(Key(GL_SAVEDATA_TYPE.IS_NEW, language, (int)group, index), state);
	}

	// 達成したグループを登録する（取得数1、新着表示）.
	public static void SetForItemState(ITEM_OBJ_TYPE type)
	{
		// Touches only index 0 of the group and sets both language slots to 1.
		SetItemGetState(0, type, 0, 1);
		SetItemGetState(1, type, 0, 1);
	}

	//----------------------------------------------------------------------------
	// スロット当選回数・設定・チップス・ステージごとの値・初回プレー.
	//----------------------------------------------------------------------------
	public static long GetSlotHitCount(SLOT_PTN_TYPE type)
	{
		// Hit counts are longs held as strings, one key per slot pattern, and read as 0 when
		// unset. SetupForInit clears them through DeleteForSlot.
		return long.Parse(PlayerPrefs.GetString(Key(GL_SAVEDATA_TYPE.SLOT_HIT_COUNT, (int)type), "0"));
	}

	public static void SetSlotHitCount(SLOT_PTN_TYPE type, long count)
	{
		PlayerPrefs.SetString(Key(GL_SAVEDATA_TYPE.SLOT_HIT_COUNT, (int)type), count.ToString());
	}

	// 未設定は有効(1)、通知キャラクターは先頭(0).
	public static int GetSetupState(GL_SETUP_STATE_TYPE type)
	{
		// The default depends on the type: 0 for CHARACTER_FOR_NOTIFICATION and 1 for every other
		// setting.
		return PlayerPrefs.GetInt(Key(GL_SAVEDATA_TYPE.SETUP_STATE, (int)type), (type == GL_SETUP_STATE_TYPE.CHARACTER_FOR_NOTIFICATION) ? 0 : 1);
	}

	/// <summary>
	/// The argument order is state first and type second, the reverse of most setters here.
	/// </summary>
	public static void SetSetupState(int state, GL_SETUP_STATE_TYPE type)
	{
		PlayerPrefs.SetInt(Key(GL_SAVEDATA_TYPE.SETUP_STATE, (int)type), state);
	}

	// 表示済みチップス（Global.TIPS_MAX 個、"0"/"1" の並び）.
	public static List<bool> GetTipsState()
	{
		// Builds exactly Global.TIPS_MAX flags from the stored text. Positions past the text's
		// end, or holding anything but '1', read as false. With "101" stored and TIPS_MAX 5, the
		// result is true, false, true, false, false. Characters beyond TIPS_MAX are ignored.
		string text = GetString(GL_SAVEDATA_TYPE.TIPS_DISP);
		List<bool> list = new List<bool>();
		for (int i = 0; i < Global.TIPS_MAX; i++) {
			list.Add(i < text.Length && text[i] == '1');
		}
		return list;
	}

	/// <summary>
	/// Writes one character per flag, so the stored length follows the list length, not TIPS_MAX.
	/// </summary>
	public static void SetTipsState(List<bool> list)
	{
		StringBuilder text = new StringBuilder();
		foreach (bool flag in list) {
			text.Append(flag ? '1' : '0');
		}
		SetString(GL_SAVEDATA_TYPE.TIPS_DISP, text.ToString());
	}

	// ステージごとの値（"sideBlock", "pusherState"）はステージ1つにつき Hashtable 1つ.
	public static float GetValueFromStage(int stage, string key)
	{
		// One Hashtable per stage. A missing table or key gives 0. GetTable returns values as
		// strings, so the value is parsed back into a float.
		Hashtable table = GetTable(Key(GL_SAVEDATA_TYPE.VALUE_STATE, stage));
		return (table != null && table.ContainsKey(key)) ? float.Parse(table[key] as string) : 0.0f;
	}

	public static void SetValueFromStage(int stage, string key, float val)
	{
		// Loads the existing table first, so the stage's other keys survive the write. A new table
		// is used only when none is saved.
		Hashtable table = GetTable(Key(GL_SAVEDATA_TYPE.VALUE_STATE, stage)) ?? new Hashtable();
		table[key] = val;
		SetTable(Key(GL_SAVEDATA_TYPE.VALUE_STATE, stage), table);
	}

	public static bool IsFirstPlayForGame()
	{
		// Defaults to true, and SetupForInit deletes GAME_FIRST_PLAY, so the first read after a
		// reset also returns true.
		return GetBool(GL_SAVEDATA_TYPE.GAME_FIRST_PLAY, true);
	}

	public static void SetFirstPlayForGame(bool flag)
	{
		SetBool(GL_SAVEDATA_TYPE.GAME_FIRST_PLAY, flag);
	}

	//----------------------------------------------------------------------------
	// Hashtable の状態（未保存なら null）.
	//----------------------------------------------------------------------------
	public static Hashtable GetLoginBonus()					{ return GetTable(Key(GL_SAVEDATA_TYPE.LOGIN_BONUS)); }
	public static void SetLoginBonus(Hashtable table)		{ SetTable(Key(GL_SAVEDATA_TYPE.LOGIN_BONUS), table); }
	/// <summary>
	/// Deleting the key makes GetLoginBonus return null again; an empty table written by
	/// SetLoginBonus would read back as an empty Hashtable.
	/// </summary>
	public static void ClearLoginBonus()					{ PlayerPrefs.DeleteKey(Key(GL_SAVEDATA_TYPE.LOGIN_BONUS)); }

	public static Hashtable GetJackPotState()				{ return GetTable(Key(GL_SAVEDATA_TYPE.JACK_POT_COIN)); }
	public static void SetJackPotState(Hashtable table)		{ SetTable(Key(GL_SAVEDATA_TYPE.JACK_POT_COIN), table); }
	public static void ClearJackPotState()					{ PlayerPrefs.DeleteKey(Key(GL_SAVEDATA_TYPE.JACK_POT_COIN)); }

	public static Hashtable GetBattleDropState()			{ return GetTable(Key(GL_SAVEDATA_TYPE.BATTLE_DROP_STATE)); }
	public static void SetBattleDropState(Hashtable table)	{ SetTable(Key(GL_SAVEDATA_TYPE.BATTLE_DROP_STATE), table); }
	public static void ClearBattleDropState()				{ PlayerPrefs.DeleteKey(Key(GL_SAVEDATA_TYPE.BATTLE_DROP_STATE)); }
	/// <summary>
	/// True once any table has been written, even an empty one.
	/// </summary>
	public static bool BattleDropHasKey()					{ return PlayerPrefs.HasKey(Key(GL_SAVEDATA_TYPE.BATTLE_DROP_STATE)); }

	/// <summary>
	/// There is no clear method for the witch state, but WITCH_TIME is in SetupForInit's delete
	/// list.
	/// </summary>
	public static Hashtable GetWitchState()					{ return GetTable(Key(GL_SAVEDATA_TYPE.WITCH_TIME)); }
	public static void SetWitchState(Hashtable table)		{ SetTable(Key(GL_SAVEDATA_TYPE.WITCH_TIME), table); }

	// スロット図柄ごとのドロップ状態（未保存なら空の Hashtable）.
	public static Hashtable GetDropItemState(SLOT_PTN_TYPE type)
	{
		// Returns an empty Hashtable rather than null when nothing is saved, so callers can index
		// it directly.
		return GetTable(Key(GL_SAVEDATA_TYPE.DROP_ITEM_STATE, (int)type)) ?? new Hashtable();
	}

	public static void SetDropItemState(SLOT_PTN_TYPE type, Hashtable table)
	{
		SetTable(Key(GL_SAVEDATA_TYPE.DROP_ITEM_STATE, (int)type), table);
	}

	public static void ClearDropItemState()
	{
		DeleteForSlot(GL_SAVEDATA_TYPE.DROP_ITEM_STATE);
	}

	//----------------------------------------------------------------------------
	// 台の上のコイン（アイテムの種類、位置、回転）.
	//----------------------------------------------------------------------------
	public static bool SaveCoinsForMainGame(int stage, ArrayList coinObjs, GameObject parent)
	{
		// Writes one record per object, ending with ';': type, sub index, position x y z and
		// rotation x y z w, separated by spaces. For example, "3 0 1.2 0.5 -2 0 0 0 1;". Each
		// object must carry an ItemObjectController. An empty list stores an empty string, which
		// still counts as saved.
		StringBuilder text = new StringBuilder();
		foreach (GameObject obj in coinObjs) {
			ItemObjectController item = (ItemObjectController)obj.GetComponent("ItemObjectController");
			Vector3 pos = obj.transform.position;
			Quaternion rot = obj.transform.rotation;
			text.Append((int)item.itemObjType + " " + item.itemObjTypeSubIndex + " " + pos.x + " " + pos.y + " " + pos.z
			            + " " + rot.x + " " + rot.y + " " + rot.z + " " + rot.w + ";");
		}
		// One key per stage, COINS plus "_" plus the stage number.
		PlayerPrefs.SetString(Key(GL_SAVEDATA_TYPE.COINS, stage), text.ToString());
		return true;
	}

	// 保存がなければ false（呼び出し側が初期配置を並べる）. 作り直したコインは parent の ItemObjectManager が coinObjs に加える.
	public static bool LoadCoinsForMainGame(int stage, ArrayList coinObjs, GameObject parent)
	{
		string key = Key(GL_SAVEDATA_TYPE.COINS, stage);
		// False only when the key is absent. An empty saved string still returns true and creates
		// nothing.
		if (!PlayerPrefs.HasKey(key)) return false;

		ItemObjectManager manager = (ItemObjectManager)parent.GetComponent("ItemObjectManager");
		// RemoveEmptyEntries drops the empty piece after the final ';'.
		foreach (string line in PlayerPrefs.GetString(key).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
			string[] v = line.Split(' ');
			// The field order must match SaveCoinsForMainGame: v[0] type, v[1] sub index, v[2..4]
			// position and v[5..8] rotation x, y, z, w.
			GameObject obj = manager.Create((ITEM_OBJ_TYPE)int.Parse(v[0]), int.Parse(v[1]), new Vector3(float.Parse(v[2]), float.Parse(v[3]), float.Parse(v[4])));
			obj.transform.rotation = new Quaternion(float.Parse(v[5]), float.Parse(v[6]), float.Parse(v[7]), float.Parse(v[8]));
		}
		return true;
	}

	//----------------------------------------------------------------------------
	// メインゲームのセットアップ.
	//----------------------------------------------------------------------------
	public static void SetupForMainGame(int stage, int stageGroup, int level)
	{
		// SetTable turns each value into a string, so ReloadSetupForMainGame returns strings, not
		// ints or floats.
		Hashtable table = new Hashtable();
		table["stage"] = stage;
		table["stageGroup"] = stageGroup;
		table["level"] = level;
		table["version"] = Global.appVersion;
		SetTable(Key(GL_SAVEDATA_TYPE.GAME_SETUP), table);
	}

	// 中断したゲームの stage, stageGroup, level, version（文字列）. なければ null.
	public static Dictionary<string, object> ReloadSetupForMainGame()
	{
		Hashtable table = GetTable(Key(GL_SAVEDATA_TYPE.GAME_SETUP));
		if (table == null) return null;

		// Copies the table into a Dictionary keyed by string; the values stay strings.
		Dictionary<string, object> setup = new Dictionary<string, object>();
		foreach (DictionaryEntry entry in table) {
			setup[entry.Key as string] = entry.Value;
		}
		return setup;
	}

	// リセット: メインゲームの進行（レベル、コイン、台、アイテム効果、ガイド）を消して初期値に戻す.
	// 購入品・魔力・ユーザー・サーバーのデータ・設定・コレクションは残す.
	public static void SetupForInit()
	{
		// Every key deleted here falls back to its getter default. A new progress key must be
		// added to this list, or a reset leaves its old value in place.
		GL_SAVEDATA_TYPE[] types = {
			GL_SAVEDATA_TYPE.GAME_SETUP, GL_SAVEDATA_TYPE.GAME_LEVEL, GL_SAVEDATA_TYPE.LEVEL_UP_COUNT, GL_SAVEDATA_TYPE.GAME_FIRST_PLAY,
			GL_SAVEDATA_TYPE.TOTAL_COIN, GL_SAVEDATA_TYPE.POOL_COIN, GL_SAVEDATA_TYPE.HAVE_COIN, GL_SAVEDATA_TYPE.HAVE_COIN_MAX,
			GL_SAVEDATA_TYPE.HAVE_COIN_ADD_WAIT, GL_SAVEDATA_TYPE.HAVE_COIN_ADD_TIME, GL_SAVEDATA_TYPE.HAVE_COIN_ADD_TIME_TOTAL,
			GL_SAVEDATA_TYPE.INIT_COIN_STATE, GL_SAVEDATA_TYPE.INIT_DIALOG, GL_SAVEDATA_TYPE.TIPS_DISP,
			GL_SAVEDATA_TYPE.SLOT_CHARGE_MAX, GL_SAVEDATA_TYPE.SLOT_CHARGE_NUM, GL_SAVEDATA_TYPE.NEXT_HIT_COUNT, GL_SAVEDATA_TYPE.NEXT_HIT_NUM,
			GL_SAVEDATA_TYPE.NEXT_HIT_INDEX, GL_SAVEDATA_TYPE.SLOT_INDEX, GL_SAVEDATA_TYPE.BONUS_HIT, GL_SAVEDATA_TYPE.BONUS777,
			GL_SAVEDATA_TYPE.BONUS_COUNT, GL_SAVEDATA_TYPE.HIT_COUNT_BONUS, GL_SAVEDATA_TYPE.EX_SLOT_ROT,
			GL_SAVEDATA_TYPE.AUTO_SHOT, GL_SAVEDATA_TYPE.AUTO_SHOT_TIME, GL_SAVEDATA_TYPE.PUSHER_TIME, GL_SAVEDATA_TYPE.PUSHER_SPEED_TIME,
			GL_SAVEDATA_TYPE.SIDE_BLOCK_TIME, GL_SAVEDATA_TYPE.ITEM_LEVEL2, GL_SAVEDATA_TYPE.EXP_UP_TIME, GL_SAVEDATA_TYPE.NEXT_BUTTON_USE_WALL,
			GL_SAVEDATA_TYPE.SIDE_TROLL, GL_SAVEDATA_TYPE.SIDE_FALL_ITEM, GL_SAVEDATA_TYPE.IS_INIT_BONUS,
			GL_SAVEDATA_TYPE.WITCH_ID, GL_SAVEDATA_TYPE.WITCH_NUM, GL_SAVEDATA_TYPE.WITCH_TIME, GL_SAVEDATA_TYPE.KYUBEY_STATE,
			GL_SAVEDATA_TYPE.BATTLE_DROP_STATE,
		};
		foreach (GL_SAVEDATA_TYPE type in types) {
			PlayerPrefs.DeleteKey(Key(type));
		}
		// Only the current Global.stage loses its coins and per-stage values; the COINS and
		// VALUE_STATE keys of other stages remain.
		PlayerPrefs.DeleteKey(Key(GL_SAVEDATA_TYPE.COINS, Global.stage));
		PlayerPrefs.DeleteKey(Key(GL_SAVEDATA_TYPE.VALUE_STATE, Global.stage));
		// Clears the per-slot drop states and hit counts for every pattern that DeleteForSlot
		// covers.
		DeleteForSlot(GL_SAVEDATA_TYPE.DROP_ITEM_STATE);
		DeleteForSlot(GL_SAVEDATA_TYPE.SLOT_HIT_COUNT);
	}

	//----------------------------------------------------------------------------
	// 内部処理.
	//----------------------------------------------------------------------------
	// 保存名（番号があれば "名前_番号_番号"）.
	private static string Key(GL_SAVEDATA_TYPE type, params object[] index)
	{
		// Key(ITEM_GET, 0, 3, 2) gives the name + "_0_3_2", and with no index it gives the name
		// alone. Index objects are joined through ToString, so callers pass enums as (int); an
		// enum passed as is would put its name into the key.
		string name = Global.GetSaveDataTypeName(type);
		return (index.Length > 0) ? name + "_" + string.Join("_", index) : name;
	}

	private static int GetInt(GL_SAVEDATA_TYPE type, int def)			{ return PlayerPrefs.GetInt(Key(type), def); }
	private static void SetInt(GL_SAVEDATA_TYPE type, int val)			{ PlayerPrefs.SetInt(Key(type), val); }
	private static float GetFloat(GL_SAVEDATA_TYPE type, float def)		{ return PlayerPrefs.GetFloat(Key(type), def); }
	private static void SetFloat(GL_SAVEDATA_TYPE type, float val)		{ PlayerPrefs.SetFloat(Key(type), val); }
	private static string GetString(GL_SAVEDATA_TYPE type)				{ return PlayerPrefs.GetString(Key(type), string.Empty); }
	private static void SetString(GL_SAVEDATA_TYPE type, string val)	{ PlayerPrefs.SetString(Key(type), val); }
	/// <summary>
	/// Bools are stored as 1 or 0, and any nonzero stored int reads as true.
	/// </summary>
	private static bool GetBool(GL_SAVEDATA_TYPE type, bool def)		{ return PlayerPrefs.GetInt(Key(type), def ? 1 : 0) != 0; }
	private static void SetBool(GL_SAVEDATA_TYPE type, bool val)		{ PlayerPrefs.SetInt(Key(type), val ? 1 : 0); }
	// long は int に収まらないので文字列で持つ.
	private static long GetLong(GL_SAVEDATA_TYPE type, long def)		{ return long.Parse(PlayerPrefs.GetString(Key(type), def.ToString())); }
	/// <summary>
	/// Written as a decimal string so values beyond the int range survive; GetLong parses it back
	/// with its default given as a string.
	/// </summary>
	private static void SetLong(GL_SAVEDATA_TYPE type, long val)		{ PlayerPrefs.SetString(Key(type), val.ToString()); }

	// Hashtable を "キー=値&キー=値&" の文字列で持つ. 値は文字列で戻る.
	private static Hashtable GetTable(string key)
	{
		// Null when the key is missing. A stored empty string gives an empty Hashtable, not null.
		if (!PlayerPrefs.HasKey(key)) return null;

		Hashtable table = new Hashtable();
		// Splits on '&' and then on '='. Both parts were escaped on save, so '&' or '=' inside a
		// key or value survive the round trip.
		foreach (string pair in PlayerPrefs.GetString(key).Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
			string[] v = pair.Split('=');
			table[Uri.UnescapeDataString(v[0])] = Uri.UnescapeDataString(v[1]);
		}
		return table;
	}

	private static void SetTable(string key, Hashtable table)
	{
		StringBuilder text = new StringBuilder();
		foreach (DictionaryEntry entry in table) {
			// Each entry becomes escaped key, '=', escaped value and '&'; a value "1&2" under key
			// "a" is stored as "a=1%262&". Convert.ToString turns a null value into an empty
			// string. Entry order follows the Hashtable, so it may change from one save to the
			// next.
			text.Append(Uri.EscapeDataString(entry.Key.ToString()) + "=" + Uri.EscapeDataString(Convert.ToString(entry.Value)) + "&");
		}
		PlayerPrefs.SetString(key, text.ToString());
	}

	// スロット図柄ごとの値をすべて消す（KYUBE..COIN_100 と JACK_POT）.
	private static void DeleteForSlot(GL_SAVEDATA_TYPE type)
	{
		// Deletes every pattern from KYUBE to COIN_100 inclusive by stepping through the enum
		// values, then JACK_POT on its own. A pattern value outside that range, other than
		// JACK_POT, keeps its key.
		for (SLOT_PTN_TYPE slotType = SLOT_PTN_TYPE.KYUBE; slotType <= SLOT_PTN_TYPE.COIN_100; slotType++) {
			PlayerPrefs.DeleteKey(Key(type, (int)slotType));
		}
		PlayerPrefs.DeleteKey(Key(type, (int)SLOT_PTN_TYPE.JACK_POT));
	}
}
