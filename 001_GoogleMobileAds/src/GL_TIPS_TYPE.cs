/*==========================================================================================*/
/*チップス番号	MainGame.TipsStart(int) に渡す（GL_FIRST_TIPS の番号）						*/
/*==========================================================================================*/
public static class GL_TIPS_TYPE {
	/// <summary>
	/// Each value is the int of a GL_FIRST_TIPS member, so renumbering that enum changes these
	/// values with no edit here.
	/// </summary>
	public const int SPECIAL_ITEM_02		= (int)GL_FIRST_TIPS.TIPS_MAGICAL_PLAYS_FALL;	// スペシャルアイテム取得
	public const int ITEM_TAG_03			= (int)GL_FIRST_TIPS.TIPS_SOULJEM_GET;			// ソウルジェム取得（タグ表示）
	public const int GET_SEASONING_05		= (int)GL_FIRST_TIPS.TIPS_GREEF_SEAD;			// グリーフシード落下
	public const int DROP_SPECIAL_ITEM_07	= (int)GL_FIRST_TIPS.TIPS_MAGICAL_PLAYS_DROP;	// スペシャルアイテム落下
	/// <summary>
	/// DROP_COIN_08 maps to the 5-coin tip and DROP_COIN_09 to the 20-coin tip.
	/// </summary>
	public const int DROP_COIN_08			= (int)GL_FIRST_TIPS.TIPS_COIN_FALL_5;			// コイン5枚獲得
	public const int DROP_COIN_09			= (int)GL_FIRST_TIPS.TIPS_COIN_FALL_20;			// コイン20枚獲得
}
