// Stand-in for the Java class com.unity3d.player.UnityPlayer: only its static currentActivity, which
// IabService, GoogleAnalystics and StoryBoardEpisode read through AndroidJavaClass.GetStatic.
[UnityEngine.JavaClass("com.unity3d.player.UnityPlayer")]
public class UnityPlayer
{
	public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
}
