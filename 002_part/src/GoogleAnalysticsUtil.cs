using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Sends analytics events through the native plugin. Calls are skipped in the Mac editor.
/// </summary>
public class GoogleAnalysticsUtil
{
	[DllImport("__Internal")] private static extern void _SendMessageToGoogle(string message);
				
	[DllImport("__Internal")] private static extern void _SendDistributionToGoogle(string message ,int index);
	
	/// <summary>
	/// Sends the message to google.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void SendMessageToGoogle(string message)
	{
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			_SendMessageToGoogle(message);
		}
	}
	
	/// <summary>
	/// Sends the distribution to google.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="index">Index.</param>
	public static void SendDistributionToGoogle(string message ,int index)
	{
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// index is passed unchanged; its meaning is set on the native side.
			_SendDistributionToGoogle(message,index);
		}
	}
	
}
