/*
 * Holds the texture paths, two size pairs and the Japanese text for the game-data transfer
 * screens. The text covers an explanation of moving a save to another device with a secret code,
 * button labels, progress and error messages, and confirmation prompts. Every member is a public
 * static field that is neither readonly nor const, so callers read them by name and any code can
 * reassign them at runtime. Nothing here computes or validates anything.
 */
using UnityEngine;

public static class ResList_Inheriting {

	/// <summary>
	/// Each texture path is paired by name with a _w and a _h float; the two pairs in this class
	/// are 600 by 700 and 150 by 74.
	/// </summary>
	public static string	Path_Inheriting						= "Texture/Common/ConfirmMenu/00dialog_04";
	public static float		Path_Inheriting_w					= 600;
	public static float		Path_Inheriting_h					= 700;
	/// <summary>
	/// The Normal and Select button paths share one size pair, Path_SelBtn_Select_w and
	/// Path_SelBtn_Select_h; the Normal texture has no size fields of its own.
	/// </summary>
	public static string	Path_SelBtn_Normal					= "Texture/Common/ConfirmMenu/00dialog_button01_n";
	public static string	Path_SelBtn_Select					= "Texture/Common/ConfirmMenu/00dialog_button01_f";
	public static float		Path_SelBtn_Select_w				= 150;
	public static float		Path_SelBtn_Select_h				= 74;
	
	//汎用メッセージ
	public static string	MessageInheriting_Description1		= "" +
			"\n" +
			"\n" +
			"\n" +
			"\n" +
			"\n" +
			"\n" +
			"\n" +
			"●●ゲームデータの引き継ぎ●●\n" +
			"プレイ中のデータを、機種変更した別の端末で\n引き継いでゲームを始める事ができます。\n" +
			"ゲームデータは、同OSや異なるOS間での\n引き継ぎが可能です。\n" +
			"\n" +
			"データを引き継ぐためには、「秘密のコード発行」で\n" +
			"秘密のコードを発行してください。\n" +
			"その後、新しい端末にて「秘密のコード入力」\n" +
			"から秘密のコードを入力します。\n" +
			"\n" +
			"※引き継ぎが完了すると、古い端末の\n" +
			"ゲームデータは初期化されます。\n"+
			"※第三者への引き継ぎや譲渡は絶対に\n"+
			"行わないでください。それにより生じた損害の\n"+
			"責任については、いかなる場合でも当社では\n"+
			"負いかねます。";
	/// <summary>
	/// These are the labels for issuing and entering the secret code; Message_Inheriting_Input ends
	/// with the same text as Message_Inheriting_CodeInput.
	/// </summary>
	public static string	Message_Inheriting_Takeover			= "秘密のコード発行";
	public static string	Message_Inheriting_CodeInput		= "秘密のコード入力";
	public static string	Message_Inheriting_Ok				= "OK";
	public static string	Message_Inheriting_Cancel			= "キャンセル";
	/// <summary>
	/// Most messages open with runs of "\n" that put blank lines before the visible text. The count
	/// differs from message to message, so adding or removing one moves the first visible line down
	/// or up.
	/// </summary>
	public static string	Message_Inheriting_Error			= "\n" +
																	"\n" +
																	"通信エラーが発生しました。" +
																	"\n" +
																	"\n" +
																	"通信状態の良い場所で実行してください。" +
																	"\n" +
																	"ゲームが破損する恐れがあります。";
	public static string	Message_Inheriting_Error_Ok			= "OK";
	public static string	Message_Inheriting_Error_Cancel		= string.Empty;
	public static string	Message_Inheriting_Init_Btn			= "初期化";
	public static string	Message_Inheriting_Make_Btn			= "する";
	public static string	Message_Inheriting_NotMake_Btn		= "しない";
	public static string	Message_Inheriting_Send				= "送信";
	/// <summary>
	/// Progress text for communication in progress, with the usual two leading line breaks.
	/// </summary>
	public static string	Message_Inheriting_Connect			= "\n" +
																	"\n" +
																	"通信中...";
	/// <summary>
	/// This and Message_Inheririnf_Error_Compd report a wrong secret code and a code whose transfer
	/// has already completed.
	/// </summary>
	public static string	Message_Inheriting_Error_Id			= "\n" +
																	"\n" +
																	"秘密のコードが違います";
	public static string	Message_Inheririnf_Error_Compd		= "\n" +
																	"\n" +
																	"この秘密のコードは" +
																	"\n" +
																	"引き継ぎが完了しています。";
	public static string	Message_Inheriting_NotUserId		= "\n" +
																	"\n" +
																	"ユーザーIDがありません。" +
																	"\n" +
																	"\n" +
																	"ゲームをスタートすると" +
																	"\n" +
																	"ユーザーIDが発行されます。";
	/// <summary>
	/// Tells the old device that the transfer finished on the new one, and that it must use the 初期化
	/// button (Message_Inheriting_Init_Btn) on the previous screen before playing again.
	/// </summary>
	public static string	Message_Inheriting_Comp_Secret		= "\n" +
																	"\n" +
																	"新しい端末での引き継ぎが" +
																	"\n" +
																	"完了しています。" +
																	"\n" +
																	"この端末でゲームを始めるには" +
																	"\n" +
																	"前の画面の「初期化」から" +
																	"\n" +
																	"データを初期化してください。";
	/// <summary>
	/// Consent prompt before a code is issued. It warns that the current save becomes unusable and
	/// states that pressing OK counts as agreement.
	/// </summary>
	public static string	Message_Inheriting_Post				= "\n" +
																	"\n" +
																	"\n" +
																	"データの引き継ぎを開始すると" +
																	"\n" +
																	"現在の端末のセーブデータは使えなくなります。" +
																	"\n" +
																	"\n" +
																	"データの引き継ぎをしますか？" +
																	"\n" +
																	"\n" +
																	"※下記の「OK」ボタンを押下すると" +
																	"\n" +
																	"データ引き継ぎに関するすべての" +
																	"\n" +
																	"内容に同意したと見なします。";
	/// <summary>
	/// Ends with a line break, so anything concatenated after it starts on a new line.
	/// </summary>
	public static string	Message_Inheriting_Secret_Now		= "\n" +
																	"\n" +
																	"\n" +
																	"引き継ぎ中" +
																	"\n" +
																	"\n" +
																	"あなたの秘密のコードです。" +
																	"\n";
	public static string	Message_Inheriting_Secret_Warning	= "\n" +
																	"\n" +
																	"※引き継ぎが完了すると、古い端末ので" +
																	"\n" +
																	"ゲームデータは初期化されます。" +
																	"\n" +
																	"※第三者への引き継ぎや譲渡は絶対に" +
																	"\n" +
																	"行わないでください。それにより生じた損害の" +
																	"\n" +
																	"責任については、いかなる場合でも当社では" +
																	"\n" +
																	"負いかねます。";
	public static string	Message_Inheriting_Cansel			= "\n" +
																	"\n" +
																	"引き継ぎをキャンセルしますか？";
	public static string	Message_Inheriting_Cansel_Comp		= "\n" +
																	"\n" +
																	"引き継ぎをキャンセルしました。" +
																	"\n" +
																	"ゲームを再起動してください。";
	/// <summary>
	/// Asks whether to end the transfer and reset. It warns that the code is no longer shown after
	/// a reset, so the user should note it first.
	/// </summary>
	public static string	Message_Inheriting_Init				= "\n" +
																	"\n" +
																	"データの引き継ぎを終わらせて" +
																	"\n" +
																	"このゲームを初期化しますか？" +
																	"\n" +
																	"\n" +
																	"ゲームを初期化すると" +
																	"\n" +
																	"秘密のコードは表示されません。" +
																	"\n" +
																	"メモなどに控えてから" +
																	"\n" +
																	"初期化してください。";
	public static string	Message_Inheriting_Init_Comp			= "\n" +
																		"\n" +
																		"ゲームが初期化しました。" +
																		"\n" +
																		"ゲームを再起動してください。";
	public static string	Message_Inheriting_Input			= "\n" +
																	"\n" +
																	"古い端末の「秘密のコード発行」画面で" +
																	"\n" +
																	"控えた秘密のコードを入力してください。" +
																	"\n" +
																	"\n" +
																	"引き継ぎ作業は、必ず通信状態が" +
																	"\n" +
																	"良好な状態で行ってください。" +
																	"\n" +
																	"\n" +
																	"秘密のコード入力";
	/// <summary>
	/// Short label prefixes ending in a period; unlike the messages, they contain no line breaks.
	/// </summary>
	public static string	Message_Inheriting_Level			= "LV.";
	public static string	Message_Inheriting_Magic			= "MAGIC.";
	public static string	Message_Inheriting_PoolCoin			= "プールコイン.";
	/// <summary>
	/// Nine line breaks come before the single line of text and two come after it.
	/// </summary>
	public static string	Message_Inheriting_Param			= "\n" +
																	"\n" +
																	"\n" +
																	"\n" +
																	"\n" +
																	"\n" +
																	"\n" +
																	"\n" +
																	"\n" +
																	"この情報が見つかりました。" +
																	"\n" +
																	"\n";
	/// <summary>
	/// Final confirmation on the receiving device. It says the found data will overwrite the
	/// current save and the old device's data will be reset.
	/// </summary>
	public static string	Message_Inheriting_Param2			= "\n" +
																	"\n" +
																	"引き継ぎが完了すると" +
																	"\n" +
																	"現在のゲームデータに上書きされます。" +
																	"\n" +
																	"古い端末のゲームデータは" +
																	"\n" +
																	"初期化されますので、ご注意ください。" +
																	"\n" +
																	"\n" +
																	"このデータを引き継ぎますか？" +
																	"\n" +
																	"※データの引き継ぎは、必ず通信状態が" +
																	"\n" +
																	"良好な状態で行ってください。" +
																	"\n" +
																	"※下記の「OK」ボタンを押下するとデータ引き継ぎ" +
																	"\n" +
																	"に関するすべての内容に同意したとみなします。";
	/// <summary>
	/// Like Message_Inheriting_Cansel_Comp and Message_Inheriting_Init_Comp, this asks the user to
	/// restart the game.
	/// </summary>
	public static string	Message_Inheriting_Input_Comp		= "\n" +
																		"\n" +
																		"引き継ぎが完了しました。" +
																		"\n" +
																		"ゲームを再起動してください。";
}
