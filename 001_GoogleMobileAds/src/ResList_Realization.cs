using UnityEngine;

/// <summary>
/// Dialogs of the item exchange screen (also the tips dialog of the main game and the login
/// bonus) and the item count digits. Path_SpNumber_Num* are digit prefixes for NumberString.
/// </summary>
public static class ResList_Realization {

	//ダイアログ
	public static string	Path_Realization			= "Texture/Common/ConfirmMenu/00dialog_02";
	public static float		Path_Realization_w			= 600;
	public static float		Path_Realization_h			= 500;
	public static float		Path_SelBtn_Select_w		= 150;
	public static float		Path_SelBtn_Select_h		= 74;
	public static string	Message_Realization_Ok		= "OK";

	//交換確認ダイアログ
	public static float		DialogWidth					= 560;
	public static float		DialogHeight				= 560;
	public static string	DialogButton_Normal			= "Texture/Realization/mp_btn_n";
	public static string	DialogButton_Select			= "Texture/Realization/mp_btn_f";
	public static float		DialogButtonWidth			= 180;
	public static float		DialogButtonHeight			= 74;
	public static string	DialogButtonOk				= "交換する";
	public static string	DialogButtonCancel			= "やめる";
	public static string	DialogButtonNotHave			= "持っていません";

	//個数（一覧・ダイアログ・メイン画面）
	public static string	Path_SpNumber_Num			= "mp_no_";
	public static float		Path_SpNumber_Num_w			= 16;
	public static float		Path_SpNumber_Num_h			= 24;
	public static float		Path_SpNumber_Num_Space		= 2;
	public static string	Path_SpNumber_Num_2			= "mp_no_l_";
	public static float		Path_SpNumber_Num_w_2		= 22;
	public static float		Path_SpNumber_Num_h_2		= 36;
	public static float		Path_SpNumber_Num_Space_2	= 2;
	public static float		Path_SpNumber_Num_w_3		= 12;
	public static float		Path_SpNumber_Num_h_3		= 18;
}
