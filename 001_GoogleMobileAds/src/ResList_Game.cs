/*
 * Holds the texture paths, widths and heights, and Japanese texts of the main game menu and its
 * dialogs as static fields. Each dialog group pairs a background image and its size with a button
 * image set and the button labels, and several groups reuse the same dialog images at different
 * sizes. The fields are mutable statics, not constants, so any code can change a value at run time
 * and every later reader sees the new value.
 */
using UnityEngine;

/// <summary>
/// Menus, dialogs and texts of the main game (also read by the battle mode and the voice
/// screen). Message_Use_* are followed by the cost and ")", so they end with the cost label.
/// </summary>
public static class ResList_Game {

	//メニュー
	public static string	Path_Menu_Bg								= "Texture/MainGame/01menu_bg";
	/// <summary>
	/// Width and height shared by all seven numbered menu button sets below.
	/// </summary>
	public static float		Path_Menu_BtnSel_w							= 300;
	public static float		Path_Menu_BtnSel_h							= 72;
	/// <summary>
	/// Each numbered button has three images, told apart by suffix: _n for Normal, _f for Select
	/// and _d for Disabled.
	/// </summary>
	public static string	Path_Menu_BtnSel_Normal_1					= "Texture/Common/Button/01menu_btn01_n";
	public static string	Path_Menu_BtnSel_Select_1					= "Texture/Common/Button/01menu_btn01_f";
	public static string	Path_Menu_BtnSel_Disabled_1					= "Texture/Common/Button/01menu_btn01_d";
	public static string	Path_Menu_BtnSel_Normal_2					= "Texture/Common/Button/01menu_btn02_n";
	public static string	Path_Menu_BtnSel_Select_2					= "Texture/Common/Button/01menu_btn02_f";
	public static string	Path_Menu_BtnSel_Disabled_2					= "Texture/Common/Button/01menu_btn02_d";
	public static string	Path_Menu_BtnSel_Normal_3					= "Texture/Common/Button/01menu_btn03_n";
	public static string	Path_Menu_BtnSel_Select_3					= "Texture/Common/Button/01menu_btn03_f";
	public static string	Path_Menu_BtnSel_Disabled_3					= "Texture/Common/Button/01menu_btn03_d";
	public static string	Path_Menu_BtnSel_Normal_4					= "Texture/Common/Button/01menu_btn04_n";
	public static string	Path_Menu_BtnSel_Select_4					= "Texture/Common/Button/01menu_btn04_f";
	public static string	Path_Menu_BtnSel_Disabled_4					= "Texture/Common/Button/01menu_btn04_d";
	public static string	Path_Menu_BtnSel_Normal_5					= "Texture/Common/Button/01menu_btn05_n";
	public static string	Path_Menu_BtnSel_Select_5					= "Texture/Common/Button/01menu_btn05_f";
	public static string	Path_Menu_BtnSel_Disabled_5					= "Texture/Common/Button/01menu_btn05_d";
	public static string	Path_Menu_BtnSel_Normal_6					= "Texture/Common/Button/01menu_btn06_n";
	public static string	Path_Menu_BtnSel_Select_6					= "Texture/Common/Button/01menu_btn06_f";
	public static string	Path_Menu_BtnSel_Disabled_6					= "Texture/Common/Button/01menu_btn06_d";
	public static string	Path_Menu_BtnSel_Normal_7					= "Texture/Common/Button/01menu_btn07_n";
	public static string	Path_Menu_BtnSel_Select_7					= "Texture/Common/Button/01menu_btn07_f";
	public static string	Path_Menu_BtnSel_Disabled_7					= "Texture/Common/Button/01menu_btn07_d";
	/// <summary>
	/// Menu labels, after the BGM entry: settings, collection, shop, help, reset, back to title and
	/// quit.
	/// </summary>
	public static string	Message_Menu_BGM							= "BGM";
	public static string	Message_Menu_Setup							= "設定";
	public static string	Message_Menu_StoryBoard						= "コレクション";
	public static string	Message_Menu_Shop							= "ショップ";
	public static string	Message_Menu_Help							= "ヘルプ";
	public static string	Message_Menu_Reset							= "リセット";
	public static string	Message_Menu_Title							= "タイトルへ";
	public static string	Message_Menu_Exit							= "終了";

	//サブメニュー（確認）
	public static string	Path_SubMenu_Bg								= "Texture/Common/ConfirmMenu/00dialog_01";
	/// <summary>
	/// Two confirm backgrounds: 00dialog_01 at 500 by 300 and the taller 00dialog_02 at 540 by 420.
	/// The groups below draw these same images at other sizes.
	/// </summary>
	public static float		Path_SubMenu_Bg_w							= 500;
	public static float		Path_SubMenu_Bg_h							= 300;
	public static string	Path_SubMenu_Bg2							= "Texture/Common/ConfirmMenu/00dialog_02";
	public static float		Path_SubMenu_Bg2_w							= 540;
	public static float		Path_SubMenu_Bg2_h							= 420;
	/// <summary>
	/// Confirm buttons are 180 by 74, wider than the 150-wide single OK button of the hint dialog.
	/// </summary>
	public static string	Path_SubMenu_SelBtn_Normal					= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_SubMenu_SelBtn_Select					= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static string	Path_SubMenu_SelBtn_Disabled				= "Texture/Common/ConfirmMenu/00dialog_button01_d";
	public static float		Path_SubMenu_SelBtn_w						= 180;
	public static float		Path_SubMenu_SelBtn_h						= 74;
	/// <summary>
	/// Yes and No labels of the confirm dialogs. Message_ActivReview is the label of the review
	/// button.
	/// </summary>
	public static string	Message_SubMenu_SelBtn_Ok					= "はい";
	public static string	Message_SubMenu_SelBtn_Cancel				= "いいえ";
	public static string	Message_ActivReview							= "レビューする";
	/// <summary>
	/// Confirm texts start with two line breaks, so their wording begins two lines down in the
	/// dialog.
	/// </summary>
	public static string	Message_Reset_Confirm						= "\n\nゲームをリセットしますか？";
	/// <summary>
	/// Second reset confirm. Its promise that the collection stays holds for
	/// SaveManager.SetupForInit, whose key list leaves the ITEM_GET, SPECIAL_ITEM and IS_NEW keys
	/// untouched.
	/// </summary>
	public static string	Message_Reset								= "\n\n本当にリセットしますか？\n\nコインやレベルが最初に戻ります。\nコレクションとプライズは残ります。\n元に戻すことはできません。";
	public static string	Message_Back_Title							= "\n\nタイトル画面に戻りますか？";
	public static string	Message_Exit								= "\n\nゲームを終了しますか？";
	/// <summary>
	/// Shown when gems are first obtained; it says that collecting gems unlocks stories.
	/// </summary>
	public static string	Message_InitCoinDive						= "\n\nジェムを手に入れました！\nジェムを集めると\nストーリーが読めるようになります。";
	/// <summary>
	/// Out-of-coins text that offers 200 coins for a review. The 200 is written into the text, not
	/// kept as a separate value.
	/// </summary>
	public static string	Messge_Stor									= "\n\nコインがなくなりました。\nレビューを書いてくれたら\nコイン200枚をプレゼント！";

	//アイテム使用確認
	public static string	Path_Dialog_ItemWasUsed						= "Texture/Common/ConfirmMenu/00dialog_02";
	/// <summary>
	/// Same 00dialog_02 image as Path_SubMenu_Bg2, but 380 high instead of 420.
	/// </summary>
	public static float		Path_Dialog_ItemWasUsed_w					= 540;
	public static float		Path_Dialog_ItemWasUsed_h					= 380;
	public static string	Path_Dialog_ItemWasUsed_SelBtn_Normal		= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_Dialog_ItemWasUsed_SelBtn_Select		= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static string	Path_Dialog_ItemWasUsed_SelBtn_Disabled		= "Texture/Common/ConfirmMenu/00dialog_button01_d";
	public static float		Path_Dialog_ItemWasUsed_SelBtn_w			= 180;
	public static float		Path_Dialog_ItemWasUsed_SelBtn_h			= 74;
	public static string	Message_Dialog_ItemWasUsed_Ok				= "OK";
	public static string	Message_Dialog_ItemWasUsed_No				= "キャンセル";
	/// <summary>
	/// The item texts ask, in order, whether to line up 777 on the slot, line up BAR, add 100
	/// coins, add 1000 coins, use auto shoot, use side block, shake the machine, use experience up,
	/// speed up the pusher and unlock voice mode.
	/// </summary>
	public static string	Message_Use_777								= "スロットに777をそろえますか？\n(消費魔力ポイント：";
	public static string	Message_Use_Bar								= "スロットにBARをそろえますか？\n(消費魔力ポイント：";
	public static string	Message_Use_Coin100							= "コインを100枚追加しますか？\n(消費魔力ポイント：";
	public static string	Message_Use_Coin1000						= "コインを1000枚追加しますか？\n(消費魔力ポイント：";
	public static string	Message_Use_AutoShoot						= "オートシュートを使いますか？\n(消費魔力ポイント：";
	public static string	Message_Use_SideBlock						= "サイドブロックを使いますか？\n(消費魔力ポイント：";
	public static string	Message_Use_StandSwing						= "台を揺らしますか？\n(消費魔力ポイント：";
	public static string	Message_Use_ExpUp							= "経験値アップを使いますか？\n(消費魔力ポイント：";
	public static string	Message_Use_PusherSpeed						= "プッシャーの速度を上げますか？\n(消費魔力ポイント：";
	public static string	Message_Use_VoiceMode						= "ボイスモードを解放しますか？\n(消費魔力ポイント：";
	public static string	Message_Use_HavePoint						= "\n\n所持魔力ポイント";
	/// <summary>
	/// Shortage text: it says there are not enough magic points and asks whether to go to the shop.
	/// </summary>
	public static string	Message_ItemUse_Shortage					= "\n\n魔力ポイントが足りません。\nショップへ移動しますか？";
	/// <summary>
	/// Battle-mode costs are written into the texts: 150 points to continue and 100 to transform.
	/// </summary>
	public static string	Message_BattleMode_Continue					= "\n\n魔力ポイントを150使って\nコンティニューしますか？";
	public static string	Message_BattleMode_Change					= "\n\n魔力ポイントを100使って\n変身しますか？";

	//ヒント
	public static string	Path_Dialog_Hint_General					= "Texture/Common/ConfirmMenu/00dialog_02";
	/// <summary>
	/// Hint dialog: 00dialog_02 at 540 by 300, with a single 150-wide OK button.
	/// </summary>
	public static float		Path_Dialog_Hint_General_w					= 540;
	public static float		Path_Dialog_Hint_General_h					= 300;
	public static string	Path_Dialog_Hint_General_SelBtn_Normal		= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_Dialog_Hint_General_SelBtn_Select		= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static string	Path_Dialog_Hint_General_SelBtn_Disabled	= "Texture/Common/ConfirmMenu/00dialog_button01_d";
	public static float		Path_Dialog_Hint_General_SelBtn_w			= 150;
	public static float		Path_Dialog_Hint_General_SelBtn_h			= 74;
	public static string	Message_Dialog_Hint_General_Ok				= "OK";
	/// <summary>
	/// Shown when the time server can't be reached; it asks the player to check the connection.
	/// </summary>
	public static string	Message_Dialog_Hint_TimeServer				= "\n\n時刻サーバーに接続できません。\n通信状態を確認してください。";
}
