/*==========================================================================================*/
/*アイテムボタン	DownLoad の魔力消費リストと Global.ConsumptionMagicPoint の並び順			*/
/*==========================================================================================*/
public enum GL_ITEM_BUTTON {
	SIDE_BLOCK = 0,		// sideBlock	サイドブロック
	IMPACT_CORE,		// standSwing	台揺らし
	EXP_UP,				// exp			経験値アップ
	PUSHER_SPEED_UP,	// pusher		プッシャー速度アップ
	SLOT_777,			// three777		777
	SLOT_BARBARBAR,		// ber			BAR
	ADD_COIN_100,		// coin100		コイン100枚
	ADD_COIN_1000,		// coin1000		コイン1000枚
	AUTO_SHOOT,			// autoShot		自動射出
	VOICE_MODE,			// voiceMode	ボイスモード
	ONE_VOICE,			// oneVoice		ボイス1つ
};
