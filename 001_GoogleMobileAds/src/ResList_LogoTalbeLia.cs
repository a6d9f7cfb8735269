/*
 * Holds a logo texture path, two float sizes, two int bounds and a wait value as mutable static
 * fields.
 */
using UnityEngine;

public static class ResList_LogoTalbeLia {

	public static string	Path_Logo						= "Texture/Logo/rogoanime";
	public static float		Path_Logo_w					= 550;
	public static float		Path_Logo_h					= 400;
	public static int			Path_Logo_End				= 46;
	public static int			Path_Logo_Start			= 1;
	public static float		Next_Wait_Tick				= 2;
}
