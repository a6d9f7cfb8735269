/*
 * Declares only global-namespace enums that name menu, camera, card, slot, telop, sound, shop,
 * item and draw-depth values; nothing here holds state or runs logic. Several enums reuse numbers
 * through aliases or explicit initializers. A member without an initializer takes the previous
 * member's value plus one, so appending members after an alias or a jump can silently duplicate a
 * value. Enums whose NONE is 0 default to NONE, while those with NONE = -1 default to their first
 * real member.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/*==========================================================================================*/
/*GL.cs ベース                                                                   　    		*/
/*==========================================================================================*/
	#region 列挙体定義
	public enum MG_MENU_SEL_TYPE {
		/// <summary>
		/// With NONE at -1, STORY_BOARD is 0 and COIN_0 is 9; a field left at its default holds
		/// STORY_BOARD, not NONE, and -1 cannot index an array.
		/// </summary>
		NONE = -1,			// なし
		STORY_BOARD,	// ストーリー
		SHOP,			// ショップ
		HELP,			// ヘルプ
		RESET_CONFIRM,	// リセット確認
		RESET,			// リセット
		TITLE,			// タイトルに戻る
		EXIT,			// ゲーム終了
		SETUP,			// セットアップ
		COIN_0,			// 所持コインが0枚表示
	};

	/* カメラ移動判定（スロット、魔法） */
	public enum CAM_PINCH_MOVE_Y_AREA_TYPE {
		/// <summary>
		/// NONE is 0 here and in the X enum below, so an unset field of either type starts as NONE.
		/// </summary>
		NONE = 0,
		TOP,
		BOTTOM
	};
	public enum CAM_PINCH_MOVE_X_AREA_TYPE {
		NONE = 0,
		RIGHT,
		LEFT
	};

	/* 魔女状態*/
	public enum WITCHCARD_ANIM {
		/// <summary>
		/// Values run 0 to 7 in declaration order, so inserting a state mid-list renumbers every
		/// later one, including any value already stored as an int.
		/// </summary>
		ANIM_NONE = 0,		// 未所持アニメなし
		ANIM_SELECT,     	// 抽選
		ANIM_RESLT,	     	// 抽選結果
		ANIM_APPEARANCE,	// 出現（ストーリーボード）
		ANIM_MODEL_DISP, 	// モデル表示
		ANIM_ALREADY,    	// 所持済み
		ANIM_WAIT,			// まだ所持していない状態で待機中
		ANIM_END			// 終了待ち
	};
	public enum WITCH_TYPE {
		WITCH_A = 0,	// 魔女Ａ ほむら
		WITCH_B,		// 魔女Ｂ さやか
		WITCH_C			// 魔女Ｃ 杏子
	};

	// フレーム定義
	public enum FRAME_ANIM {
		/// <summary>
		/// Every member has an explicit value, so reordering these lines leaves their numbers
		/// unchanged.
		/// </summary>
		ANIM_NONE    = 0,		// なし
		ANIM_STANBY  = 1,		// 待機アニメ
		ANIM_START   = 2,	    // 開始アニメ
		ANIM_END     = 3,	    // 終了アニメ
	};

	/*==========================================================================================*/
	/*TOP_MENU.cd輸入   　                                                                       */
	/*==========================================================================================*/
	// ホーム画面のパスワード画面
	public enum PASS_STATE {
		PASS_NONE	= 0,
		PASS_OK     = 1,
		PASS_NO		= 2,
	};

	/*==========================================================================================*/
	/*RollNumber.cs                                                                             */
	/*==========================================================================================*/
	// ロールナンバー描画MODE
	public enum ROLL_NUM_TYPE {
		/// <summary>
		/// NUMBER aliases FIGURE at 0, so a member appended after NUMBER without an initializer
		/// would get 1 and collide with HYPHEN; ToString on 0 may give either name.
		/// </summary>
		FIGURE = 0,	// 数(プラススタートから何状態か)
		HYPHEN,		// ハイフン
		NUMBER = FIGURE,	// 数（FIGURE と同じオブジェクト）
	};

	/*==========================================================================================*/
	/*GamePlay.cs                                                                               */
	/*==========================================================================================*/
	// スロット配置マップ情報一番上
	public enum SLOT_PTN_TYPE {
		NONE = -1,
		KYUBE = 0,		// キュゥべぇ
		COIN_10,		// 10枚コイン
		KYOKO,			// 佐倉杏子のカード
		SAYAKA,			// 美樹さやかのカード
		MAMI,			// 巴マミのカード
		HOMURA,			// 暁美ほむらのカード
		MADOKA,			// 鹿目まどかのカード
		WITCH,			// 魔女のカード
		THREE_BAR,		// ３スターナンバー
		THREE_SEVEN,	// 77ｋちゃん
		/// <summary>
		/// KYUBE through THREE_SEVEN are 0 to 9, so MAX is 10; COIN_100 then becomes 11 and
		/// JACK_POT is 20, both outside a range sized by MAX, and a member added after JACK_POT
		/// without an initializer would be 21.
		/// </summary>
		MAX,			// 総数
		COIN_100,		// 100枚コイン（ドロップ状態の読み込みはここまで）
		JACK_POT = 20,	// ジャックポット
	};
	// コイン降らせ状態
	public enum GL_INTI_CHERCOIN {
		NONE = 0,	// なし
		DISP,		// 表示
		DISP_NOW,	// 透明度調整の為表示中の事がわからないので。
		DELETE,		// 削除
		DISP_END	// 表示終了
	};
	// スロット当選数状態
	public enum SLOT_HITNUM_STATE {
		NONE = 0,
		DOUBLE,
		ALL,
	};

	/*==========================================================================================*/
	/*音でそも用                                                                                 */
	/*==========================================================================================*/
	// ＢＧＭ
	public enum BGM_PLAY {
		NORMAL = 0,		// 通常
		SPECIAL,		// スペシャルゾーン
		SPECIAL2,		// スペシャルゾーン2（リッチ）
	};

	/*==========================================================================================*/
	/*解放用 係数 定義                                                                           */
	/*==========================================================================================*/
	// キーとタイマー操作定数
	public enum GL_DEF {
		/// <summary>
		/// Unrelated quantities share one enum; using one as a number needs an explicit cast, e.g.
		/// (int)GL_DEF.BG_ANIME_SPEED gives 300.
		/// </summary>
		STAGE_GROUP_STEP			= 100,	// ステージグループステップ
		BG_ANIME_SPEED				= 300,	// ＢＧアニメ速度

		HAVE_COIN_ADD_WAIT_DEFAULT	= 180,	// 持ちコイン加算待ちデフォルト
		HAVE_COIN_DEF_NUM			= 50,	// セーブ対応持ちコイン保存数
	};

	public enum GL_DEFAULT_COST {
		COST_VOICE		= 50,
		COST_ONE_VOICE	= 5,
	};

	/*==========================================================================================*/
	/*机状態                                                                                     */
	/*==========================================================================================*/
	public enum STAND_ANIME_TYPE {
		/// <summary>
		/// BASE_SHAKE is 0, so it, not NONE, is the default value of this type.
		/// </summary>
		NONE = -1,			// なし
		BASE_SHAKE,		// 机の振動
	};

	/*==========================================================================================*/
	/*テロップ                                                                                 　 */
	/*==========================================================================================*/
	// テロップ種類
	public enum TELOP_TYPE {
		/// <summary>
		/// THREE_SEVEN is 0 and THREE_BAR 1 here, but 9 and 8 in SLOT_PTN_TYPE, so casting between
		/// the two enums mismatches them.
		/// </summary>
		NONE = -1,				// 無し
		THREE_SEVEN,			// 77ｋ
		THREE_BAR,				// 3falsebar
		LEVEL_UP,				// レベルアップ
		ITEM_CARD,				// ホムラカード
		DROP_ITEM,				// アイテム形（道中BAN含む）
		USE_MAGIC,				// 魔法発動時
		EVENT,					// イベント表記A
	};
	// テロップレイヤー
	public enum TELOP_LAYER {
		/// <summary>
		/// Layers sit 100 apart starting at 5000, the same number as GL_DEPTH_LAYER_TYPE.TOP.
		/// </summary>
		BACKGROUND		= 5000,		// 奥の背景
		MIDDLE			= 5100,		// ソース背景
		FRONT			= 5200,		// 文字類
	};
	// テロップ動作
	public enum TELOP_ACTION_TYPE {
		/// <summary>
		/// IDLE is -1 and INIT 0, so an unassigned field starts at INIT rather than IDLE.
		/// </summary>
		IDLE			= -1,		// 未初期化
		INIT			= 0,		// 初期化
		ACTION1			= 1,		// 固定枠表示
		ACTION2			= 2,		// ソースループ表示
		ACTION3			= 3,		// 文字表示
		ACTION4			= 4,		// さやかの文字チラリ
		ACTION5			= 5,		// さやか残像パーパー
		ACTION6			= 6,		// なんか立つ
		ACTION7			= 7,		// テロップ変わる
		ACTION8			= 8,		// 文字表示
		ACTION9			= 9,		// 文字表示
		ACTION10		= 10,		// 止め
		FINISH			= 11,		// 押し出し
		/// <summary>
		/// ACTION2_CANCEL is 12, placed after FINISH (11) rather than beside ACTION2, so numeric
		/// comparisons put it last.
		/// </summary>
		ACTION2_CANCEL	= 12,		// テロップアクション動作終了
	};

	public enum TALK_STATE {
		/// <summary>
		/// Runs 0 to 10; the two _AIR states come last at 9 and 10, not beside their RIGHT
		/// counterparts at 3 and 6.
		/// </summary>
		TALK_NONE = 0,
		TALK_777,
		TALK_BAR,
		TALK_WITCH_RIGHT,
		TALK_WITCH_CENTER,
		TALK_WITCH_LEFT,
		TALK_STAND_SWING_RIGHT,
		TALK_STAND_SWING_CENTER,
		TALK_STAMD_SWING_LEFT,
		TALK_WITCH_RIGHT_AIR,			// 右から空中へ（魔女）
		TALK_STAND_SWING_RIGHT_AIR,		// 右から空中へ（台揺らし）
	};
	
	/*==========================================================================================*/
	/*課金画面周り                                                 　                            */
	/*==========================================================================================*/
	// あたり名
	public enum GL_ITEM_TYPE {
		ADD_MAGIC = 0,		// 魔法追加
		REMOVE_ADS,			// 広告削除
		ADD_COIN,			// コイン追加
		/// <summary>
		/// MAX is 3, the count of the item kinds above it.
		/// </summary>
		MAX
	};
	// あたり名
	public enum GL_ITEM_USE_TYPE {
		CONSUMABLE = 0,		// 消耗品
		NON_CONSUMABLE,			// 非消耗品
		REMOVE_ADS = NON_CONSUMABLE,	// 広告削除（非消耗品）
	}

	public enum GL_BOUGHT_TYPE {
		SUCCESS = 0,
		CANCEL,
		FAILED,
		OFFLINE,
		TIMEOUT,
		RETRY,
		OTHER,
		NO_ITEM_ID,
		/// <summary>
		/// MAX is 8, one past NO_ITEM_ID; the aliases below have explicit values, so they leave it
		/// unchanged.
		/// </summary>
		MAX,
		BOUGHT = SUCCESS,	// 購入完了（ShopForAndroid は SUCCESS で通知する）
		/// <summary>
		/// ERROR equals OFFLINE, 3. A new member after it without an initializer would become 4 and
		/// clash with TIMEOUT, and a switch cannot list both ERROR and OFFLINE as cases.
		/// </summary>
		ERROR = OFFLINE,	// 通信できない
	};

	public enum GL_PAYMENT_RESULT_FOR_MAINGAME {
		/// <summary>
		/// IN_PURCHASING is -1, so SUCCESS stays 0 and the errors are 1 to 4; CANCEL is 1 in
		/// GL_BOUGHT_TYPE but ERROR_CANCEL is 2 here, so a plain cast between them mismatches.
		/// </summary>
		IN_PURCHASING = -1,
		SUCCESS = 0,
		ERROR_NOT_SUPPORTED,
		ERROR_CANCEL,
		ERROR_NETWORK,
		ERROR_OTHER,
	};

	public enum SHOP_PAYMENT_PROC {
		IDLE = 0,
		BUY,
		RESTORE,
		GET_ITEM_INFO,
	};

	public enum GL_CHARACTER_FOR_NOTIFICATION {
		/// <summary>
		/// This order (MADOKA 0, HOMURA 1, SAYAKA 2, MAMI 3, KYOKO 4) differs from the card order
		/// in SLOT_PTN_TYPE and the gem order in ITEM_OBJ_TYPE, so values do not carry over by
		/// casting.
		/// </summary>
		MADOKA = 0,
		HOMURA,
		SAYAKA,
		MAMI,
		KYOKO,
	};

	public enum GET_POINT_TYPE {
		/// <summary>
		/// Values are not ordered by amount: COINS_10 is 1 and COINS_3 is 2.
		/// </summary>
		COIN_1 = 0,
		COINS_10,
		COINS_3,
	};

	public enum GL_FADE_TYPE {
		NONE = 0,
		NORMAL,
	};

	public enum GL_HARD_KEY_TYPE {
		NONE = 0,
		BACK,
	};

	public enum GL_PLAY_STATE_TYPE {
		NONE = 0,
		FIRST_PLAY,
		FIRST_SCRAMBLE_MODE,
		FIRST_SELF_SHINING,
		FIRST_AUTO_SAVE,
		FIRST_NOTICE,
		ERROR,
	};

	public enum GL_VERSION_UP_STATE_TYPE {
		VERSION = 0,
		COMPLETE_CNT,
	};

	public enum GL_FIRST_TIPS {
		/// <summary>
		/// No count member follows; the last, TIPS_GREEF_SEAD, is 13.
		/// </summary>
		TIPS_LOGIN_BONUS = 0,
		TIPS_STAND_SWING,
		TIPS_MAGICAL_PLAYS_FALL,
		TIPS_MAGIC,
		TIPS_HAVE_COIN,
		TIPS_SLOT_IN_1,
		TIPS_COIN_FALL_5,
		TIPS_COIN_FALL_20,
		TIPS_SOULJEM_GET,
		TIPS_MAGICAL_PLAYS_DROP,
		TIPS_LEVEL_UP,
		TIPS_SLOT_IN_20,
		TIPS_KYUBE,
		TIPS_GREEF_SEAD,
	};

	public enum ITEM_OBJ_TYPE {
		NONE = 0,
		COIN_NORMAL,
		MADOKA_JEM,
		HOMURA_JEM,
		MAMI_JEM,
		SAYAKA_JEM,
		KYOKO_JEM,
		COIN_NORMAL_S,
		GRIEF_SEED_A,
		GRIEF_SEED_B,
		GRIEF_SEED_C,
		GRIEF_SEED_D,
		GRIEF_SEED_E,
		/// <summary>
		/// Jumps to 50, so SPECIAL_ITEM_1 to SPECIAL_ITEM_10 are 50 to 59 and SPECIAL_ITEM_MAX is
		/// 60.
		/// </summary>
		SPECIAL_ITEM_1 = 50,
		SPECIAL_ITEM_2,
		SPECIAL_ITEM_3,
		SPECIAL_ITEM_4,
		SPECIAL_ITEM_5,
		SPECIAL_ITEM_6,
		SPECIAL_ITEM_7,
		SPECIAL_ITEM_8,
		SPECIAL_ITEM_9,
		SPECIAL_ITEM_10,
		SPECIAL_ITEM_MAX,
		/// <summary>
		/// ALL, WITCH and ETC are 100, 101 and 102, the same numbers reused below by the
		/// COSTUME_SPECIAL and _ID_UNION names; ToString on 100 may give any of them, and a switch
		/// cannot hold cases for two of them.
		/// </summary>
		ALL = 100,
		WITCH,
		ETC,
		COMPLETE = 999,
		COIN1000_COMP = 1000,
		// 餌（グリーフシード）の範囲
		BOUNUS_ITEM_1 = GRIEF_SEED_A,
		BOUNUS_ITEM_5 = GRIEF_SEED_E,
		// コスチュームの収集グループ（ソウルジェムのグループ 2..6 と 100..102）
		COSTUME_MADOKA_POINT = MADOKA_JEM,
		COSTUME_HOMURA_POINT = HOMURA_JEM,
		COSTUME_MAMI_POINT = MAMI_JEM,
		COSTUME_SAYAKA_POINT = SAYAKA_JEM,
		COSTUME_KYOKO_POINT = KYOKO_JEM,
		COSTUME_SPECIAL_MADOKA = 100,
		COSTUME_SPECIAL_HOMURA = 101,
		COSTUME_SPECIAL_SAYAKA = 102,
		// 異形館の収集グループ（同じく 2..6 と 100..102）
		_ID_31_COR_COMMON = 2,
		_ID_31_COR_MONSTERA = 3,
		_ID_31_COR_MONSTERB = 4,
		_ID_31_COR_MONSTERC = 5,
		_ID_31_COR_MONSTERD = 6,
		_ID_UNION_SR01 = 100,
		_ID_UNION_SR02 = 101,
		_ID_UNION_SR03 = 102,
	};

	public enum SPRITE_RENDER_TYPE {
		NORMAL = 0,
		GROUP_START,
		GROUP_END,
	};

	#endregion
	#region SE
	public enum SE_PTN_TYPE {
		/// <summary>
		/// NONE is -1, so the 41 sounds run from 0 (SLOT_HIT_THREE_SEVEN) to 40 (SLOT_STOP_2);
		/// there is no count member, and inserting a sound mid-list renumbers all later ones.
		/// </summary>
		NONE = -1,
		SLOT_HIT_THREE_SEVEN	= 0,		// 777
		SLOT_HIT_THREE_BAR,		// number
		SLOT_HIT,				// 当たり
		SLOT_IN,				// スロット停止
		SLOT_START,				// スロットスタート
		LEVEL_UP,				// レベルアップ
		MAGI_START,				// 魔法図柄
		MAGI_FINISH,			// 魔方陣発光
		SIDE_BLOCK,				// あたり横続き
		ITEM_GET,				// アイテムGET
		ITEM_FALL,				// アイテムフォール発生
		SHOOT,					// アイテム射出
		FALL_COIN,				// アイテムコイン降ってくる
		FALL_FILE,				// アイテムファイル降ってくる
		FALLEN_COIN,			// コインが落ちた時の効果音
		FALLEN_10COINS,			// 10枚コインが落ちた時の効果音
		FALLEN_IMPACT_CORE,		// インパクトコアが落ちた時
		FALLEN_MONORIS,			// モノリスが落ちた時
		COIN_DROP,				// スロットボタンを押下した瞬間
		ALERT,					// 魔女アラート音
		MONO_HIT,				// モノリス引かせる為の台パン音
		MONO_BREAK,				// モノリスブレイク
		DROP_ITEM,				// ドロップアイテムストック溜まる音
		COIN_10_FALLEN,			// １０枚ｺﾝ落下SE
		GOGOGO,					// ゴーゴーGO
		KYUBE_DOWN,				// キュゥべぇダウン音
		SIDE_FALL,				// アイテム落ちてくるSE
		WARNING,				// 危険表示警報音
		BATTLE_DROP,			// 魔女バトル開始zo
		BATTLE_DROP_SHAKIN,		// 魔女バトル落下中パーの音
		BATTLE_DROP_HIT,		// 魔女バトル当たり
		BATTLE_DROP_LOSE,		// 魔女バトル涙目負け
		SEED_DIVE,				// コイン投下時に
		REACH_END,				// リーチ成功後盤面リール停止時
		SLOT_STOP,				// スロット停止音
		SLOT_STOP_ATARI,			// スロット当たり停止音
		WITCH_MEKURI,			// 魔女最終選出
		WITCH_NORMAL,			// 魔女ノーマル
		WITCH_DEAD,				// 魔女最終戦勝利
		WITCH_FAILD,			// 魔女最終戦敗北
		SLOT_STOP_2			//スロット停止音２
	};
	#endregion
	#region def GL_DEPTH_LAYER_TYPE
	public enum GL_DEPTH_LAYER_TYPE {
		BACKGROUND					= 0,
		MAIN						= 100,
		MAIN_INTERVAL				= 500,
		MAIN_TOP					= 1000,
		TOP							= 5000,
		MENU_BACK					= 10000,
		/// <summary>
		/// MENU is 10000 + 5000 = 15000 and MENU_TOP is 15000 + 5000 = 20000, so changing MENU_BACK
		/// moves both.
		/// </summary>
		MENU						= (MENU_BACK + 5000),
		MENU_TOP					= (MENU + 5000),
		/// <summary>
		/// AD and FRONT are fixed literals above MENU_TOP, so moving the menu values does not shift
		/// them.
		/// </summary>
		AD							= 50000,
		FRONT						= 100000,
	};
	#endregion
