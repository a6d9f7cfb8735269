/*
 * Holds the static sizes, texture paths and Japanese texts of the episode popup. These cover the
 * arrows, the download button, the back confirm, the save confirm and saving notice, and a shared
 * result dialog for saving and coin exchange. The band image is 440 wide, narrower than the
 * 600-wide collection title.
 */
using UnityEngine;

/// <summary>
/// Layout and texts of the episode popup of the collection screen (picture save, coin
/// exchange). The back dialog is shared with the battle mode. Message_NoItemFor10000Coin is also
/// compared by value, so it must stay unlike the other messages.
/// </summary>
public static class ResList_StoryBoardEpisode {

	public static float		Path_Bg_w						= 640;
	public static float		Path_Bg_h						= 1280;
	public static string	Path_Band						= "Texture/StoryBoard/01collection_title_short";
	public static float		Path_Band_w						= 440;
	public static float		Path_Band_h						= 100;
	public static string	Path_Arrow_BtnSel_Next_Normal	= "Texture/Common/Button/00arrow_n";
	public static string	Path_Arrow_BtnSel_Next_Select	= "Texture/Common/Button/00arrow_f";
	public static string	Path_Arrow_BtnSel_Back_Normal	= "Texture/Common/Button/00arrow_n";
	public static string	Path_Arrow_BtnSel_Back_Select	= "Texture/Common/Button/00arrow_f";
	public static float		Path_Arrow_BtnSel_w				= 60;
	public static float		Path_Arrow_BtnSel_h				= 80;
	/// <summary>
	/// The download button has a disabled image (_d), while the arrows have only normal and select
	/// images.
	/// </summary>
	public static string	Path_DownLoad_BtnSel_Normal		= "Texture/Common/Button/cor_download_n";
	public static string	Path_DownLoad_BtnSel_Select		= "Texture/Common/Button/cor_download_f";
	public static string	Path_DownLoad_BtnSel_Disable	= "Texture/Common/Button/cor_download_d";
	public static float		Path_DownLoad_BtnSel_w			= 240;
	public static float		Path_DownLoad_BtnSel_h			= 80;
	public static string	Message_Close					= "とじる";
	public static string	Url_Ads							= "http://coinapp.example/ads/index.html";

	//戻る確認
	public static string	Path_Back						= "Texture/Common/ConfirmMenu/00dialog_01";
	public static float		Path_Back_w						= 540;
	public static float		Path_Back_h						= 300;
	public static string	Message_SelBtn_Normal			= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Message_SelBtn_Select			= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static float		Message_SelBtn_Select_w			= 180;
	public static float		Message_SelBtn_Select_h			= 74;
	/// <summary>
	/// This back confirm asks about the previous screen, while the collection screen asks about the
	/// game.
	/// </summary>
	public static string	Message_Back_Def				= "\n\n前の画面に戻りますか？";
	public static string	Message_Back_Ok					= "はい";
	public static string	Message_Back_Cancel				= "いいえ";

	//保存確認・保存中
	public static string	Path_SaveSel					= "Texture/Common/ConfirmMenu/00dialog_01";
	public static float		Path_SaveSel_w					= 540;
	public static float		Path_SaveSel_h					= 300;
	public static string	Path_SaveSel_SelBtn_Normal		= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_SaveSel_SelBtn_Select		= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static float		Path_SaveSel_SelBtn_w			= 180;
	public static float		Path_SaveSel_SelBtn_h			= 74;
	public static string	Message_SaveSel					= "\n\nこの画像を保存しますか？";
	public static string	Message_SaveSel_Ok				= "はい";
	public static string	Message_SaveSel_Cancel			= "いいえ";
	/// <summary>
	/// Saving notice: 00dialog_03 with no button fields, paired with the Message_Saveing text.
	/// </summary>
	public static string	Path_Dialog_Saving				= "Texture/Common/ConfirmMenu/00dialog_03";
	public static float		Path_Dialog_Saving_w			= 400;
	public static float		Path_Dialog_Saving_h			= 200;
	public static string	Message_Saveing					= "保存中...";

	//共通ダイアログ
	public static string	Path_CommonDialog				= "Texture/Common/ConfirmMenu/00dialog_02";
	public static float		Path_CommonDialog_w				= 540;
	public static float		Path_CommonDialog_h				= 340;
	/// <summary>
	/// Alternative height for the same common dialog: 420 instead of 340, at the same 540 width.
	/// </summary>
	public static float		Path_CommonDialog_Sub_h			= 420;
	public static string	Path_CommonDialog_SelBtn_Normal	= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_CommonDialog_SelBtn_Select	= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static float		Path_CommonDialog_SelBtn_w		= 150;
	public static float		Path_CommonDialog_SelBtn_h		= 74;
	public static string	Message_CommonDialog_Ok			= "OK";
	public static string	Message_Dialog_Exchange			= "交換する";
	public static string	Message_Saved					= "\n\n画像を保存しました。";
	public static string	Message_SaveErr					= "\n\n画像を保存できませんでした。";
	/// <summary>
	/// Save refusals by reason: not enough gems, unlock condition not met, or the collection not
	/// yet complete.
	/// </summary>
	public static string	Message_NoItemForJem			= "\n\nジェムが足りないため\nまだ保存できません。";
	public static string	Message_NoItemForEtc			= "\n\n解放条件を満たしていないため\nまだ保存できません。";
	public static string	Message_NoItemForComplete		= "\n\nコレクションをすべて集めると\n保存できるようになります。";
	/// <summary>
	/// Starts with 枚, the coin counter, so the coin cost goes in front. For example, 10000 + this
	/// text says the picture can be exchanged for 10000 coins and asks whether to exchange.
	/// </summary>
	public static string	Message_NoItemFor10000Coin		= "枚のコインで\n交換できます。交換しますか？";
	/// <summary>
	/// Held-coin label; it ends with a colon, so the count follows it.
	/// </summary>
	public static string	Message_NoItemForHaveCoin		= "\n\n所持コイン：";
	public static string	Message_Succes					= "\n\n交換しました。";
	/// <summary>
	/// Ends at the magic cost label, like Message_Use_* in ResList_Game, so the cost and ")"
	/// follow. It offers 1000 coins in exchange for magic points.
	/// </summary>
	public static string	Message_Error					= "\n\nコインが足りません。\n魔力ポイントをコイン1000枚と\n交換しますか？\n(消費魔力ポイント：";
	public static string	Message_Have_Magic				= "\n所持魔力ポイント：";
	/// <summary>
	/// Confirms that 1000 coins were added; the amount is part of the text.
	/// </summary>
	public static string	Message_Coin_Add				= "\n\nコインを1000枚追加しました。";
	public static string	Message_MagicPoint_None			= "\n\n魔力ポイントが足りません。\nショップへ移動しますか？";
}
