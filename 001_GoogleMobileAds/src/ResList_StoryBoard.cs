/*
 * Holds the static texture paths, sizes and Japanese texts of the collection screen and its back
 * confirm. The background is 640 by 1280, twice the height of the 640 by 960 shop background.
 */
using UnityEngine;

/// <summary>
/// Layout of the collection screen. Message_SelBtn_* are the dialog button images.
/// The back arrow uses the next arrow's image, rotated by the caller.
/// </summary>
public static class ResList_StoryBoard {

	public static string	Path_Bg							= "Texture/StoryBoard/01collection_bg";
	public static float		Path_Bg_w						= 640;
	public static float		Path_Bg_h						= 1280;
	public static string	Path_Title						= "Texture/StoryBoard/01collection_title";
	public static float		Path_Title_w					= 600;
	public static float		Path_Title_h					= 100;
	public static string	Path_Arrow_BtnSel_Next_Normal	= "Texture/Common/Button/00arrow_n";
	public static string	Path_Arrow_BtnSel_Next_Select	= "Texture/Common/Button/00arrow_f";
	public static string	Path_Arrow_BtnSel_Back_Normal	= "Texture/Common/Button/00arrow_n";
	public static string	Path_Arrow_BtnSel_Back_Select	= "Texture/Common/Button/00arrow_f";
	public static float		Path_Arrow_BtnSel_w				= 60;
	public static float		Path_Arrow_BtnSel_h				= 80;

	//戻る確認
	public static string	Path_Back						= "Texture/Common/ConfirmMenu/00dialog_01";
	public static float		Path_Back_w						= 540;
	public static float		Path_Back_h						= 300;
	public static string	Message_SelBtn_Normal			= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Message_SelBtn_Select			= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static float		Message_SelBtn_Select_w			= 180;
	public static float		Message_SelBtn_Select_h			= 74;
	/// <summary>
	/// Unlike the episode popup, this class has no text for returning to the previous screen; its
	/// only back text asks about the game.
	/// </summary>
	public static string	Message_Back_Game				= "\n\nゲームに戻りますか？";
	public static string	Message_Back_Ok					= "はい";
	public static string	Message_Back_Cancel				= "いいえ";
}
