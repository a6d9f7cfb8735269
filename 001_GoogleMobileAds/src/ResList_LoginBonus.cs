using UnityEngine;

/// <summary>
/// Texts of the login bonus screen. The next-bonus lines are built by concatenation:
/// NextBonus + kind + amount + unit + NextBonus_Back, and NextBigBonus_1 + days + NextBigBonus_2 + kind + amount + unit + NextBigBonus_3.
/// </summary>
public static class ResList_LoginBonus {

	public static string	Message_LoginBonus_Coin				= "コイン";
	public static string	Message_LoginBonus_Coin_Unit		= "枚";
	public static string	Message_LoginBonus_Magic			= "魔力";
	public static string	Message_LoginBonus_Magic_Unit		= "ポイント";
	public static string	Message_LoginBonus_NextBonus		= "次回は";
	public static string	Message_LoginBonus_NextBonus_Back	= "もらえます";
	public static string	Message_LoginBonus_NextBigBonus_1	= "あと";
	public static string	Message_LoginBonus_NextBigBonus_2	= "日で";
	public static string	Message_LoginBonus_NextBigBonus_3	= "の大ボーナス！";
	public static string	Message_LoginBonus_OK				= "OK";
}
