/*
 * Static, settable fields holding resource paths, pixel sizes, message texts and ids that several
 * scenes read. Nothing here loads a resource. Because the fields are neither const nor readonly,
 * any script can change them at run time and the change is seen everywhere.
 */
using UnityEngine;

/// <summary>
/// Texts, ids and layout data shared by several scenes. Number paths other than the Base ones
/// are file-name prefixes that NumberString appends to Path_NumberString_Base with a digit.
/// </summary>
public static class ResList_Common {

	//数字の画像（Path_NumberString_Base + 接頭辞 + 0..9）
	public static string	Path_NumberString_Base				= "Texture/Common/Number/";
	/// <summary>
	/// Holds the same folder as Path_NumberString_Base but is a separate field, so changing one
	/// leaves the other unchanged.
	/// </summary>
	public static string	Path_RollNumber_Base				= "Texture/Common/Number/";
	/// <summary>
	/// A full resource path, unlike the _Num fields, which hold only file-name prefixes.
	/// </summary>
	public static string	Path_LevelNumber_Label				= "Texture/Common/Number/lv_label";
	public static float		Path_LevelNumber_Label_w			= 48;
	public static float		Path_LevelNumber_Label_h			= 30;
	/// <summary>
	/// Digit 3 with this prefix gives Texture/Common/Number/lv_no_3.
	/// </summary>
	public static string	Path_LevelNumber_Num				= "lv_no_";
	public static float		Path_LevelNumber_Num_w				= 22;
	public static float		Path_LevelNumber_Num_h				= 30;
	public static float		Path_LevelNumber_Num_Space			= 2;
	/// <summary>
	/// The small set repeats the level set at smaller sizes; its label is 32x20, two thirds of
	/// 48x30.
	/// </summary>
	public static string	Path_LevelNumberSmall_Label			= "Texture/Common/Number/lv_label_s";
	public static float		Path_LevelNumberSmall_Label_w		= 32;
	public static float		Path_LevelNumberSmall_Label_h		= 20;
	public static string	Path_LevelNumberSmall_Num			= "lv_no_s_";
	public static float		Path_LevelNumberSmall_Num_w			= 14;
	public static float		Path_LevelNumberSmall_Num_h			= 20;
	public static float		Path_LevelNumberSmall_Num_Space		= 1;
	public static string	Path_MagicNumber_Num				= "magic_no_";
	public static float		Path_MagicNumber_Num_w				= 36;
	public static float		Path_MagicNumber_Num_h				= 46;
	public static float		Path_MagicNumber_Num_Space			= 5;
	/// <summary>
	/// The coin prefix and the magic prefix share the single width, height and spacing that follow,
	/// so both digit sets need art of the same size.
	/// </summary>
	public static string	BattleDrop_Num_Path					= "vs_coin_no_";
	public static string	BattleDrop_Num_Path_Magic			= "vs_magic_no_";
	public static float		BattleDrop_Num_w					= 40;
	public static float		BattleDrop_Num_h					= 56;
	public static float		BattleDrop_Num_Space				= 4;
	public static string	LoginBonus_Num_Path					= "jack_no_";
	public static float		LoginBonus_Num_w					= 100;
	public static float		LoginBonus_Num_h					= 150;
	public static float		LoginBonus_Num_Space				= 10;

	//ボタン
	public static string	Path_OnOff_SelBtn_Normal			= "Texture/Common/Button/01main_onoff_off";
	public static string	Path_OnOff_SelBtn_Select			= "Texture/Common/Button/01main_onoff_on";
	public static float		Path_OnOff_SelBtn_w					= 120;
	public static float		Path_OnOff_SelBtn_h					= 50;
	/// <summary>
	/// The pager has one size pair, named for the Select state, that covers both images.
	/// </summary>
	public static string	Path_Pager_SelBtn_Normal			= "Texture/Common/Button/00pager_n";
	public static string	Path_Pager_SelBtn_Select			= "Texture/Common/Button/00pager_f";
	public static float		Path_Pager_SelBtn_Select_w			= 20;
	public static float		Path_Pager_SelBtn_Select_h			= 20;
	public static string	Path_Shop_Buy_SelBtn_Normal			= "Texture/Common/Button/03shop_buy_n";
	public static string	Path_Shop_Buy_SelBtn_Select			= "Texture/Common/Button/03shop_buy_f";
	public static string	Path_Shop_Buy_SelBtn_Disabled		= "Texture/Common/Button/03shop_buy_d";
	public static string	Path_Shop_Buy_SelBtn_DisabledForUse	= "Texture/Common/Button/03shop_buy_used";
	public static float		Path_Shop_Buy_SelBtn_w				= 150;
	public static float		Path_Shop_Buy_SelBtn_h				= 60;
	public static string	Path_WhiteScreen					= "Texture/Common/Bg/dot_white";

	//メッセージ
	public static string	Message_Download_Errer				= "\n\n通信に失敗しました。\nオフラインで遊ぶか、\nもう一度接続してください。";
	public static string	Message_Realization_Init			= "\n\n集めたアイテムは1個につき\nコイン10枚と交換できます。\n交換するとアイテムの効果も\n下がります。";

	//時刻サーバー（yyyyMMddHHmmss の14桁を返す）
	public static string	Url_TimeServer						= "http://time-server.example/time";

	//広告SDKのID（SpotIdはJSONに数値として埋め込まれる）
	public static string	IMobile_PublisherId					= "10000";
	public static string	IMobile_MediaId						= "100000";
	public static string	IMobile_SoptId_Banner				= "1000001";
	public static string	IMobile_SoptId_Icon					= "1000002";
	public static string	IMobile_SoptId_Interstitial			= "1000003";
	public static string	IMobile_SoptId_Wall					= "1000004";

	//初回ガイド（GL_FIRST_TIPS の順）
	public static string	FirstText_0							= "\nログインボーナスです！\n毎日ログインすると\nコインや魔力ポイントがもらえます。";
	public static string	FirstText_1							= "\n端末を振ると台が揺れて\nコインが落ちやすくなります。\n揺らせる回数には限りがあります。";
	public static string	FirstText_2							= "\nスペシャルアイテムを手に入れました！\n集めたアイテムは\nコインと交換できます。";
	public static string	FirstText_3							= "\n魔力ポイントを使うと\nアイテムが使えます。\n使いたいアイテムをタップしてください。";
	public static string	FirstText_4							= "\n画面をタップすると\nコインを投入できます。\n手持ちのコインは時間で補充されます。";
	public static string	FirstText_5							= "\n穴にコインが入ると\nスロットが回ります。";
	public static string	FirstText_6							= "\nコインを獲得しました！\n手前に落ちたコインが\n手持ちに加わります。";
	public static string	FirstText_7							= "\nたくさん獲得しました！\nコインを落とすと\n経験値もたまります。";
	public static string	FirstText_8							= "\nジェムを手に入れました！\nジェムを集めると\nストーリーが読めるようになります。";
	public static string	FirstText_9							= "\nスペシャルアイテムが出てきました！\n手前に落として手に入れましょう。";
	public static string	FirstText_10						= "\nレベルアップしました！\nレベルが上がると\nボーナスがもらえます。";
	public static string	FirstText_11						= "\nスロットをたくさん回すと\n大当たりのチャンスが増えます。";
	public static string	FirstText_12						= "\nマスコットが出てきました！\nコインを5回当てると\nアイテムを落としてくれます。";
	public static string	FirstText_13						= "\nボーナスアイテムが出てきました！\n手前に落とすと\nボーナスがもらえます。";

	//ロード中のヒント（Global.TIPS_MAX 件）
	public static string	LoadText_0							= "コインは時間がたつと\n少しずつ補充されます。";
	public static string	LoadText_1							= "穴にコインが入ると\nスロットが回ります。";
	public static string	LoadText_2							= "スロットで777がそろうと\nたくさんのコインが出てきます。";
	public static string	LoadText_3							= "魔力ポイントを使うと\nいろいろなアイテムが使えます。";
	public static string	LoadText_4							= "毎日ログインすると\nログインボーナスがもらえます。";
	public static string	LoadText_5							= "毎日19時は\nジャックポットのチャンスです。";
	public static string	LoadText_6							= "レベルが上がると\nボーナスがもらえます。";
	public static string	LoadText_7							= "端末を振ると台が揺れて\nコインが落ちやすくなります。";
	public static string	LoadText_8							= "集めたジェムは\nコレクションで確認できます。";
	public static string	LoadText_9							= "コレクションを集めると\n新しいストーリーが読めます。";
	public static string	LoadText_10							= "ショップでは\n魔力ポイントを購入できます。";
	public static string	LoadText_11							= "設定画面で効果音やボイスの\nオン・オフを切り替えられます。";
	public static string	LoadText_12							= "オートシュートを使うと\n自動でコインを投入します。";
	public static string	LoadText_13							= "サイドブロックを使うと\n横からコインが落ちなくなります。";
	public static string	LoadText_14							= "経験値アップを使うと\nレベルが上がりやすくなります。";
	public static string	LoadText_15							= "プッシャーの速度を上げると\nコインがたくさん押し出されます。";
	public static string	LoadText_16							= "マスコットにコインを当てると\nアイテムを落とすことがあります。";
	public static string	LoadText_17							= "特典コードを入力すると\nプレゼントがもらえます。";
	public static string	LoadText_18							= "友だちコードを入力すると\nプレゼントがもらえます。";
	public static string	LoadText_19							= "集めたアイテムは\nコインと交換できます。";
	public static string	LoadText_20							= "バトルに勝つと\nコインや魔力ポイントがもらえます。";
	public static string	LoadText_21							= "通信状態のよい場所で\n遊ぶことをおすすめします。";
}
