/*
 * Holds the title screen's texture paths, each paired with its width and height; the fields are
 * public static and writable, so any reassignment is seen by every reader.
 */
using UnityEngine;

/// <summary>
/// Art of the title screen; the background is also drawn behind the ad wall.
/// </summary>
public static class ResList_Title {

	public static string	Path_Bg						= "Texture/Title/00title_bg";
	public static float		Path_Bg_w					= 640;
	public static float		Path_Bg_h					= 960;
	public static string	Path_Start					= "Texture/Title/00title_start";
	public static float		Path_Start_w				= 400;
	public static float		Path_Start_h				= 80;
	public static string	Path_Help_SelBtn_Normal		= "Texture/Title/00title_help_n";
	public static string	Path_Help_SelBtn_Select		= "Texture/Title/00title_help_f";
	public static string	Path_Present_SelBtn_Normal	= "Texture/Title/00title_present_n";
	public static string	Path_Present_SelBtn_Select	= "Texture/Title/00title_present_f";
	/// <summary>
	/// One size serves both the help and present buttons, in both their _n and _f textures.
	/// </summary>
	public static float		Path_SelBtn_w				= 200;
	public static float		Path_SelBtn_h				= 80;
}
