using UnityEngine;

/// <summary>
/// Dialog art and texts for the download screens and the dialogs that share their art.
/// </summary>
public static class ResList_Download {

	//ダイアログ
	public static string	Path_Download				= "Texture/Common/ConfirmMenu/00dialog_01";
	public static float		Path_Download_w				= 600;
	public static float		Path_Download_h				= 400;
	public static string	Path_SelBtn_Normal			= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_SelBtn_Select			= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static float		Path_SelBtn_Select_w		= 150;
	public static float		Path_SelBtn_Select_h		= 74;

	//メッセージ
	public static string	Message_Download_Connect	= "通信中...";
	public static string	Message_Download_Errer		= "\n\n通信に失敗しました。\nもう一度接続しますか？";
	public static string	Message_Download_Skip		= "スキップ";
	public static string	Message_Download_Cancel		= "キャンセル";
	public static string	Message_Download_More		= "再接続";
	public static string	Message_Download_Ok			= "OK";
}
