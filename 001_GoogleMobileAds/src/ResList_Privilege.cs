/*
 * Holds the dialog and button sizes and the Japanese texts of the bonus code screen as static
 * fields, and names no texture paths. The error texts start with two line breaks, and the
 * present-type texts start with one because the item, amount and success lines follow them.
 */
using UnityEngine;

/// <summary>
/// Texts and sizes of the bonus code screen. A present result reads
/// PresentType + item name + amount + unit + Success.
/// </summary>
public static class ResList_Privilege {

	//サイズ
	public static float		Path_Privilege_w					= 600;
	public static float		Path_Privilege_h					= 400;
	public static float		Path_SelBtn_Select_w				= 150;
	public static float		Path_SelBtn_Select_h				= 74;
	public static float		Path_BtnSel_Copy_Normal_w			= 200;
	public static float		Path_BtnSel_Copy_Normal_h			= 70;

	//メッセージ
	public static string	Message_CopyBtn						= "コピー";
	public static string	Message_Privilege_Coin_Name			= "コイン";
	public static string	Message_Privilege_CoinUnit			= "枚";
	public static string	Message_Privilege_Magic_Name		= "魔力";
	public static string	Message_Privilege_MagicUnit			= "ポイント";
	public static string	Message_Privilege_FriendGameStart	= "\n\n友だち紹介のプレゼントです。\n";
	public static string	Message_Privilege_PresentType_F		= "\n友だちコードのプレゼントです。\n";
	public static string	Message_Privilege_PresentType_S		= "\n特典コードのプレゼントです。\n";
	public static string	Message_Privilege_Success			= "を受け取りました。";
	public static string	Message_Privilege_Error				= "\n\n通信に失敗しました。\n通信状態を確認してください。";
	public static string	Message_Privilege_Already			= "\n\nこの友だちコードは\nすでに入力されています。";
	public static string	Message_Privilege_NotFound			= "\n\n友だちコードが見つかりません。\n入力を確認してください。";
	public static string	Message_Privilege_SpError			= "\n\n特典コードが正しくありません。\n入力を確認してください。";
	public static string	Message_Privilege_SpAlready			= "\n\nこの特典コードは\nすでに受け取っています。";
	/// <summary>
	/// The limit goes between FriendMax and FriendMax2. For example, FriendMax + 3 + FriendMax2
	/// says friend codes can be entered up to 3 times.
	/// </summary>
	public static string	Message_Privilege_FriendMax			= "\n\n友だちコードの入力は\n";
	public static string	Message_Privilege_FriendMax2		= "回までです。";
}
