// Stand-in for the game's Java analytics class (matched by its last segment "Analystics"), written from
// GoogleAnalystics.cs. It sends nothing; each call is printed to the log.
[UnityEngine.JavaClass("Analystics")]
public class Analystics
{
	public static void sendEventToGoogleAnalystics(object activity, string str) { UnityEngine.Debug.Log("analytics: " + str); }
	public static void sendDistributionToGoogleAnalytics(object activity, int index, string val) { UnityEngine.Debug.Log("analytics: " + index + " " + val); }
}
