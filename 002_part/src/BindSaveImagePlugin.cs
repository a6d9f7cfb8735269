using UnityEngine;
using System.Runtime.InteropServices;


/// <summary>
/// Bridge for saving images to the camera roll. Native calls are skipped only in the Mac editor.
/// </summary>
public class BindSaveImagePlugin {
	[DllImport("__Internal")] private static extern bool _SaveImage( string _resName );
	[DllImport("__Internal")] private static extern bool _IsSaveImage();
	[DllImport("__Internal")] private static extern bool SetCamRool( string path );
	
	/// <summary>
	/// Saves the image.
	/// </summary>
	/// <returns><c>true</c>, if image was saved, <c>false</c> otherwise.</returns>
	/// <param name="resName">Res name.</param>
	public static bool SaveImage(string resName){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// Start the save, then poll _IsSaveImage for its state.
			return _SaveImage( resName );
		}
		return false;
	}

	/// <summary>
	/// Ises the save image.
	/// </summary>
	/// <returns><c>true</c>, if save image was ised, <c>false</c> otherwise.</returns>
	public static bool IsSaveImage(){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			return _IsSaveImage();
		}
		return false;
	}

	/// <summary>
	/// Cams the row set.
	/// </summary>
	/// <param name="path">Path.</param>
	public static void CamRoolSet( string path ){
		if ( Application.platform != RuntimePlatform.OSXEditor ) {
			// The bool result is dropped.
			SetCamRool( path );
		}
	}
}
