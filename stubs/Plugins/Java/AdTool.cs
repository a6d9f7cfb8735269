// Stand-in for the game's Android helper class (matched by its last segment "AdTool"), written from
// StoryBoardEpisode.cs (wallpaper save). getOutputPath gives a folder that exists, ending in a separator:
// the environment variable GAME_OUTPUT_DIR, or else <temp>/game-pictures. setGallery records the files
// handed to the gallery in gallery.
using System;
using System.Collections.Generic;
using System.IO;

[UnityEngine.JavaClass("AdTool")]
public class AdTool
{
	public static List<string> gallery = new List<string>();

	public static string getOutputPath()
	{
		string path = Environment.GetEnvironmentVariable("GAME_OUTPUT_DIR");
		if (string.IsNullOrEmpty(path)) {
			path = Path.Combine(Path.GetTempPath(), "game-pictures");
		}
		Directory.CreateDirectory(path);
		return Path.TrimEndingDirectorySeparator(path) + Path.DirectorySeparatorChar;
	}

	public static void setGallery(object activity, string path) { gallery.Add(path); }
}
