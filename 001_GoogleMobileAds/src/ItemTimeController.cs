/*
 * Shows a clock face whose hand sweeps in step with an item's time and reports when that time has
 * run out. The hand turns 360/defTime degrees per second, offset by defTime minus saveTime. While
 * Global.mIsPlayNervousbreakdown is set, the hand freezes and the timer never ends. When the flag
 * clears, the timer restarts from the current time with a duration reloaded by tag.
 */
using UnityEngine;

public class ItemTimeController
{
	private	Sprite		mSprTimeBg;
	private	Sprite		mSprTime;
	private	Rect		mRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
	private	float		mMaxTime;
	private	float		mSaveTime;
	private	float		mDefTime;
	private	float		mAngle;
	private	float		mAddAngle;
	private	bool		mEnable;
	private	bool		mTimerStop;
	private string		mTag = string.Empty;

	public ItemTimeController(Rect rect, float maxTime, float saveTime, float defTime, string tag = "", bool enable = true)
	{
		mMaxTime = maxTime;
		mSaveTime = saveTime;
		mDefTime = defTime;
		mAngle = 360.0f / defTime;
		mEnable = true;
		mRect = rect;
		mEnable = enable;
		mTag = tag;
		
		if (mEnable == true) {
			mSprTimeBg = new Sprite("Texture/MainGame/01menu_time_bg");
			mSprTimeBg.rect = mRect;
			mSprTimeBg.scaleMode = ScaleMode.StretchToFill;
	
			mSprTime = new Sprite("Texture/MainGame/01menu_time_hand");
			mSprTime.rect = mRect;
			mSprTime.scaleMode = ScaleMode.StretchToFill;
		}
		
		// Example: defTime 30, saveTime 20 and maxTime equal to the current time give 12 × (0 +
		// 10) = 120 degrees.
		mAddAngle = mAngle * (Time.time - mMaxTime + (mDefTime - mSaveTime));
	}
	
	public void Update()
	{
		TimerStop = Global.mIsPlayNervousbreakdown;
		
		if (mTimerStop == true) {
			if (mSprTime != null) {
				mSprTime.rotAngle = mAddAngle;
			}
			return;
		}
		
		mAddAngle = mAngle * (Time.time - mMaxTime + (mDefTime - mSaveTime));
		
		if (mSprTime != null) {
			mSprTime.rotAngle = mAddAngle;
		}
	}
	
	public void Disp()
	{
		if (mSprTimeBg != null) {
			mSprTimeBg.Disp();
		}
		
		if (mSprTime != null) {
			mSprTime.Disp();
		}
	}
	
	public bool IsTimerEnd()
	{
		if (Global.mIsPlayNervousbreakdown == true) {
			return false;
		}
		
		// mMaxTime acts as the start time, so the timer ends saveTime seconds after it.
		return (Time.time - mMaxTime >= mSaveTime) ? true : false;
	}
	
	private void ResetTimer()
	{
		// A tag that matches none of these, including the empty default, keeps the previous
		// saveTime.
		if (mTag.Equals("sideBlock") == true) {
			mSaveTime = Global.mSideBlockTotalTime;
		} else if (mTag.Equals("pusher") == true) {
			mSaveTime = Global.pusherTotalTime;
		} else if (mTag.Equals("autoShot") == true) {
			mSaveTime = Global.autoShotTotalTime;
		} else if (mTag.Equals("exp") == true) {
			mSaveTime = Global.expUpTime;
		}
	}

	public	bool	TimerStop {
	
		get {return(mTimerStop);}
		set {
		
			// Setting the same value again does nothing, so the restart below happens only on a
			// change from stopped to running.
			if (mTimerStop == value) {
				return;
			}
			
			mTimerStop = value;
			
			if (mTimerStop == false) {
				mMaxTime = Time.time;
				ResetTimer();
			}
		}
	}
	
	public	bool	Enable {
	
		// Reads whether the sprites exist, not mEnable.
		get {return(mSprTime != null ? true : false);}
		set {
		
			if (mEnable == value) {
				return;
			}

			mEnable = value;

			if (mEnable == true) {
				mSprTimeBg = new Sprite("Texture/MainGame/01menu_time_bg");
				mSprTimeBg.rect = mRect;
				mSprTimeBg.scaleMode = ScaleMode.StretchToFill;
		
				mSprTime = new Sprite("Texture/MainGame/01menu_time_hand");
				mSprTime.rect = mRect;
				mSprTime.scaleMode = ScaleMode.StretchToFill;
			} else {
				mSprTimeBg = null;
				mSprTime = null;
			}
		}
	}
}
