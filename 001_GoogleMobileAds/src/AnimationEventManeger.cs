/*
 * Forwards parameterless hooks to the battle white-out and particle effects in BattleMode and to
 * the scene's SoundManager for the drop, hit, lose and win sound effects. Each sound method finds
 * the object named "Sound Manager" on first use and caches its SoundManager in one shared field,
 * so later calls skip the scene search.
 */
using UnityEngine;

///<summary>
///Event
///</summary>
public class AnimationEventManeger : MonoBehaviour 
{
	/// <summary>
	/// Filled by whichever sound method runs first. GameObject.Find only sees active objects, so
	/// the "Sound Manager" object must be active at that moment.
	/// </summary>
	SoundManager soundManager;

	public void WhiteAnimEvent(float	addAlpha)
	{
		BattleMode.SetWhiteProduction(addAlpha);
	}

	public void ParticlePlay( )
	{
		BattleMode.SetParticle();
	}

	
	/// <summary>
	/// カーテンを上げる演出音
	/// </summary>
	public void PlaySoundShakin()
	{
		if(soundManager == null)
		{
			GameObject gameObject = GameObject.Find("Sound Manager");
			soundManager = gameObject.GetComponent<SoundManager>();
		}

		soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP_SHAKIN);
	}

	/// <summary>
	/// エフェクトの押し込み音
	/// </summary>
	public void PlaySoundPush()
	{
		if(soundManager == null)
		{
			GameObject gameObject = GameObject.Find("Sound Manager");
			soundManager = gameObject.GetComponent<SoundManager>();
		}

		soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP);
	}
	
	public void PlaySoundHit()
	{
		if(soundManager == null)
		{
			GameObject gameObject = GameObject.Find("Sound Manager");
			soundManager = gameObject.GetComponent<SoundManager>();
		}

		soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP_HIT);
	}
	public void PlaySoundLose()
	{
		if(soundManager == null)
		{
			GameObject gameObject = GameObject.Find("Sound Manager");
			soundManager = gameObject.GetComponent<SoundManager>();
		}
		
		soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP_LOSE);
	}

	public void PushSeStop()
	{
		if(soundManager == null)
		{
			GameObject gameObject = GameObject.Find("Sound Manager");
			soundManager = gameObject.GetComponent<SoundManager>();
		}
		
		// Stops the push sound that PlaySoundPush started instead of playing a new one.
		soundManager.PlaySeStop(SE_PTN_TYPE.BATTLE_DROP);
	}

	public void PlaySoundWin()
	{

		if(soundManager == null)
		{
			GameObject gameObject = GameObject.Find("Sound Manager");
			soundManager = gameObject.GetComponent<SoundManager>();
		}
	
		soundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_HIT);
	}
}
