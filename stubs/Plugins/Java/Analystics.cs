// Stand-in for the game's Java analytics class (matched by its last segment "Analystics"), written from
// GoogleAnalystics.cs. It sends nothing; it records each call in sent, e.g. "event buymagic_10" or
// "distribution 1 12".
using System.Collections.Generic;

[UnityEngine.JavaClass("Analystics")]
public class Analystics
{
	public static List<string> sent = new List<string>();

	public static void sendEventToGoogleAnalystics(object activity, string str) { sent.Add("event " + str); }
	public static void sendDistributionToGoogleAnalytics(object activity, int index, string val) { sent.Add("distribution " + index + " " + val); }
}
