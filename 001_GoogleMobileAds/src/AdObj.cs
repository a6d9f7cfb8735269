/*
 * Holds one banner that is drawn as a lazily made sprite and that goes to a URL when pushed. A
 * timer runs for the display time and sets a finished flag. The owning AdManager reads and clears
 * that flag through IsFinish to move on to the next banner. While the manager's hideEffect is on,
 * the banner starts an alpha fade once and then clears hideEffect when the fade ends.
 */
using Rectangle = UnityEngine.Rect;
using UnityEngine;

public class AdObj:CommonBase
{
	public AdManager adManager;

	private Sprite sprBody;
	private string strResName;
	private string strUrlAddr;
	private float valDispTime = 1;
	private Rectangle rectFrame = new Rectangle(0,0,0,0);
	private Timer timDisp;
	private	bool flgFinished = false;

	public AdObj(string resName,Rectangle rect,float dispTime,string urlAddr){
		strResName = resName;
		rectFrame = rect;
		valDispTime = dispTime;
		strUrlAddr = urlAddr;
	}
	public void Disp()
	{
		if(sprBody == null){
			sprBody = new Sprite(strResName);
			sprBody.rect = rectFrame;
			sprBody.scaleMode = ScaleMode.StretchToFill;
		}

		if(sprBody != null){
			sprBody.selectLocked = selectLocked;
			sprBody.Disp();
			sprBody.UpdatePush(sprBody.rect,0);
			// Assigned on every frame, after UpdatePush.
			sprBody.pushedCallBackFunc = this.PushBanner;

			// フェードアウトエフェクト
			if(adManager.hideEffect){

				// Runs once for each hide request, because reading the start flag clears it; the
				// sprite then fades to alpha 0 with fineness 20.
				if(adManager.IsHideEffectStart(true) == true){
					sprBody.animeFinenessForAlpha = 20.0f;
					sprBody.alphaColor = 0.0f;
					sprBody.Disp();
				}
				if(sprBody.IsAnimeForAlpha() == false){
					adManager.hideEffect = false;
				}

			}
		}

		// Once IsFinish has cleared the flag, the next Disp starts a new timer, so each banner
		// runs its display time again whenever it comes back around.
		if(flgFinished == false && timDisp==null){
			timDisp =  new Timer(valDispTime,this.DispFinish,null,false,0,"No Name");
		}
		if(timDisp != null){timDisp.Update();}

	}

	public bool IsFinish(bool reset=true){
		// Reports not finished during a fade, so the manager keeps this banner until the fade is
		// done.
		if(adManager.hideEffect){
			return false;
		}
		bool flg = flgFinished;
		if(reset){flgFinished = false;}
		return flg;
	}
	public void PushBanner(int index){
		// 次のシーンへ移動する
		if( adManager.delegateSceneChangeFunc != null ){
			// The scene change callback runs before the URL is opened.
			adManager.delegateSceneChangeFunc(0);
		}
		Application.OpenURL(strUrlAddr);
	}
	public bool DispFinish(float param,Timer timer){
		timDisp = null;
		flgFinished = true;
		return true;
	}
}
