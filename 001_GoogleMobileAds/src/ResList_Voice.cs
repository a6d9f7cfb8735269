using UnityEngine;

/// <summary>
/// Layout of the voice collection screen; its dialogs use the game's item dialog art.
/// </summary>
public static class ResList_Voice {

	public static string	Path_Bg						= "Texture/VoiceQuest/vq_bg";
	public static float		Path_Bg_w					= 640;
	public static float		Path_Bg_h					= 960;
	public static string	Path_Title					= "Texture/VoiceQuest/vq_title";
	public static float		Path_Title_w				= 640;
	public static float		Path_Title_h				= 88;
	public static string	Path_Main_Bg				= "Texture/VoiceQuest/vq_main_bg";
	public static float		Path_Main_Bg_w				= 600;
	public static float		Path_Main_Bg_h				= 700;
	public static float		Path_Dialog_ItemWasUsed_w	= 560;
	public static float		Path_Dialog_ItemWasUsed_h	= 460;
}
