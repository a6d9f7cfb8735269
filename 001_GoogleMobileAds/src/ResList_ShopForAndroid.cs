/*
 * Holds the texture paths, sizes and Japanese texts of the shop screen and its dialogs: back
 * confirm, buy confirm, busy notice, billing-unavailable notice, restore confirm and results. Each
 * instance gets its own copy of these initial values, so changing a field on one instance does not
 * reach another. Several dialogs reuse the 00dialog_01 and 00dialog_02 images and the same button
 * images at different sizes.
 */
using UnityEngine;

/// <summary>
/// Layout and texts of the shop screen. Created with new by ShopForAndroid, so the members
/// are instance fields. Result texts are built as Start + Switch (buy or restore) + End.
/// </summary>
public class ResList_ShopForAndroid {

	//画面
	public string	Path_Bg									= "Texture/Shop/03shop_bgfull";
	/// <summary>
	/// Full-screen background size, 640 by 960.
	/// </summary>
	public float	Path_Bg_w								= 640;
	public float	Path_Bg_h								= 960;
	public string	Path_Title								= "Texture/Shop/03shop_title";
	public float	Path_Title_w							= 400;
	public float	Path_Title_h							= 80;
	/// <summary>
	/// The next and back arrows use the same two images and share one size.
	/// </summary>
	public string	Path_Arrow_BtnSel_Next_Normal			= "Texture/Common/Button/00arrow_n";
	public string	Path_Arrow_BtnSel_Next_Select			= "Texture/Common/Button/00arrow_f";
	public string	Path_Arrow_BtnSel_Back_Normal			= "Texture/Common/Button/00arrow_n";
	public string	Path_Arrow_BtnSel_Back_Select			= "Texture/Common/Button/00arrow_f";
	public float	Path_Arrow_BtnSel_w						= 60;
	public float	Path_Arrow_BtnSel_h						= 80;

	//戻る確認
	public string	Path_Back								= "Texture/Common/ConfirmMenu/00dialog_01";
	public float	Path_Back_w								= 540;
	public float	Path_Back_h								= 300;
	public string	Path_SelBtn_Normal						= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public string	Path_SelBtn_Select						= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public float	Path_SelBtn_Select_w					= 180;
	public float	Path_SelBtn_Select_h					= 74;
	/// <summary>
	/// Two back texts: Message_Back_Game asks about returning to the game, and Message_Back_Def
	/// asks about returning to the previous screen.
	/// </summary>
	public string	Message_Back_Game						= "\n\nゲームに戻りますか？";
	public string	Message_Back_Def						= "\n\n前の画面に戻りますか？";
	public string	Message_Back_Ok							= "はい";
	public string	Message_Back_Cancel						= "いいえ";

	//購入確認
	public string	Path_Confirm_Buy						= "Texture/Common/ConfirmMenu/00dialog_01";
	public float	Path_Confirm_Buy_w						= 540;
	public float	Path_Confirm_Buy_h						= 300;
	public string	Path_Confirm_Buy_SelBtn_Normal			= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public string	Path_Confirm_Buy_SelBtn_Select			= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public float	Path_Confirm_Buy_SelBtn_Select_w		= 180;
	public float	Path_Confirm_Buy_SelBtn_Select_h		= 74;
	/// <summary>
	/// Starts with the particle を, so the item name goes in front of it; name + this text asks
	/// whether to buy that item.
	/// </summary>
	public string	Message_Confirm_Buy						= "を\n購入しますか？";
	public string	Message_Confirm_Buy_Ok					= "購入する";
	public string	Message_Confirm_Buy_Cancel				= "やめる";

	//購入処理中
	public string	Path_Buying								= "Texture/Common/ConfirmMenu/00dialog_03";
	public float	Path_Buying_w							= 460;
	public float	Path_Buying_h							= 200;
	/// <summary>
	/// Start + Buy + End says a purchase is being processed and asks the player to wait. Restore
	/// replaces Buy while a restore runs.
	/// </summary>
	public string	Message_Buying_Switch_Start				= "ただいま";
	public string	Message_Buying_Switch_Buy				= "購入";
	public string	Message_Buying_Switch_Restore			= "復元";
	public string	Message_Buying_Switch_End				= "処理中です。\nしばらくお待ちください。";

	//課金非対応
	public string	Path_MarketUp							= "Texture/Common/ConfirmMenu/00dialog_01";
	public float	Path_MarketUp_w							= 540;
	public float	Path_MarketUp_h							= 340;
	public string	Path_MarketUp_SelBtn_Normal				= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public string	Path_MarketUp_SelBtn_Select				= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public float	Path_MarketUp_SelBtn_w					= 150;
	public float	Path_MarketUp_SelBtn_h					= 74;
	/// <summary>
	/// Says that in-app billing can't be used on this device and asks the player to update the
	/// store app.
	/// </summary>
	public string	Message_MarketUp						= "\n\nこの端末ではアプリ内課金を\nご利用いただけません。\nストアアプリを更新してください。";
	public string	Message_MarketUp_Ok						= "OK";

	//復元確認
	public string	Path_Restore							= "Texture/Common/ConfirmMenu/00dialog_01";
	public float	Path_Restore_w							= 540;
	public float	Path_Restore_h							= 340;
	public string	Path_Restore_SelBtn_Normal				= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public string	Path_Restore_SelBtn_Select				= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public float	Path_Restore_SelBtn_w					= 180;
	public float	Path_Restore_SelBtn_h					= 74;
	/// <summary>
	/// Restore confirm: it says bought items will be restored and asks for a yes.
	/// </summary>
	public string	Message_Restore							= "\n\n購入済みのアイテムを復元します。\nよろしいですか？";
	public string	Message_Restore_Ok						= "復元する";
	public string	Message_Restore_Cancel					= "やめる";

	//結果
	public string	Path_Result_Success						= "Texture/Common/ConfirmMenu/00dialog_02";
	public float	Path_Result_Success_w					= 540;
	public float	Path_Result_Success_h					= 340;
	public string	Path_Result_Success_SelBtn_Normal		= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public string	Path_Result_Success_SelBtn_Select		= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public float	Path_Result_Success_SelBtn_w			= 150;
	public float	Path_Result_Success_SelBtn_h			= 74;
	public string	Path_Result_NotSuccess					= "Texture/Common/ConfirmMenu/00dialog_01";
	public float	Path_Result_NotSuccess_w				= 540;
	public float	Path_Result_NotSuccess_h				= 300;
	public string	Path_Result_NotSuccess_SelBtn_Normal	= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public string	Path_Result_NotSuccess_SelBtn_Select	= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public float	Path_Result_NotSuccess_SelBtn_w			= 150;
	public float	Path_Result_NotSuccess_SelBtn_h			= 74;
	public string	Message_Result_Success_Btn_Ok			= "OK";
	public string	Message_Result_NotSuccess_Btn_Ok		= "OK";
	/// <summary>
	/// Result_Switch_Buy and Result_Switch_Restore fill the gap in the Offline, Timeout and Success
	/// texts. For example, Timeout_Start + Buy + Timeout_End says the purchase timed out and to try
	/// again later.
	/// </summary>
	public string	Message_Result_Switch_Buy				= "購入";
	public string	Message_Result_Switch_Restore			= "復元";
	public string	Message_Result_Cancel					= "\n\n購入をキャンセルしました。";
	public string	Message_Result_Offline_Start			= "\n\n通信できないため\n";
	public string	Message_Result_Offline_End				= "できませんでした。";
	public string	Message_Result_Timeout_Start			= "\n\n";
	public string	Message_Result_Timeout_End				= "がタイムアウトしました。\n時間をおいてお試しください。";
	/// <summary>
	/// Two success forms. The _C texts add a note that coins went to the pool or that an item
	/// arrived, and the _NC texts add a note that ads stop showing.
	/// </summary>
	public string	Message_Result_Success_Start_C			= "\n\n";
	public string	Message_Result_Success_End_C			= "が完了しました。";
	public string	Message_Result_Success_Coin_C			= "\nコインはプールに追加されました。";
	public string	Message_Result_Success_Note_C			= "\nアイテムを受け取りました。";
	public string	Message_Result_Success_Start_NC			= "\n\n";
	public string	Message_Result_Success_End_NC			= "が完了しました。";
	public string	Message_Result_Success_Note_NC			= "\n広告が表示されなくなります。";
	/// <summary>
	/// Title + Note say the purchase has not finished and ask the player to try again.
	/// </summary>
	public string	Message_Result_ReTry_Title				= "\n\n購入処理が完了していません。";
	public string	Message_Result_ReTry_Note				= "\nもう一度お試しください。";
}
