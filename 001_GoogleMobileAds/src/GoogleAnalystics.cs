/*
 * Sends analytics events to the Android side by loading a Java helper class and calling its static
 * methods, passing the current Unity activity first and then the caller's values.
 */
using UnityEngine;

public class GoogleAnalystics : MonoBehaviour {

	public static void SendMessageToGoogle(string str){
		AndroidJavaClass classGAnalysitcs = new AndroidJavaClass("jp.co.talbelia.googleutil.Analystics");
		AndroidJavaClass classUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject javaObj = classUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The Java class and the activity are looked up on every call, so nothing is cached
		// between events.
		classGAnalysitcs.CallStatic("sendEventToGoogleAnalystics", javaObj,str);
	}

	public static void SendDistributionToGoogle(int index, string val){
		AndroidJavaClass classGAnalysitcs = new AndroidJavaClass("jp.co.talbelia.googleutil.Analystics");
		AndroidJavaClass classUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject javaObj = classUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		classGAnalysitcs.CallStatic("sendDistributionToGoogleAnalytics", javaObj,index,val);
	}
}
