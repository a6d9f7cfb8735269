/*
 * Holds one payout's counters: dropAdd (items still pending), dropCnt (items queued for release),
 * the release pacing and the drop timer. It also holds a hit-up amount that it adds to or removes
 * from the shared Global.slotHitUpCnt.
 */
using UnityEngine;

public class EventObj
{
	public int dropAdd = 0;
	public int dropUnit = 0;
	public int dropCnt = 0;
	public int dropSec = 0;
	public int speedCnt = 0;
	public int speedCntMax = 0;
	public int hitUpMax = 0;
	public SLOT_PTN_TYPE slotPtnType = SLOT_PTN_TYPE.NONE;
	public bool finish = false;
	public float param = 0;

	public EventManager eventManager;
	public Timer 	timer;

	public EventObj(SLOT_PTN_TYPE  type, int _dropUnit, int _speedMax, EventManager eventMngr, float _param)
	{
		slotPtnType = type;
		dropUnit = _dropUnit;
		dropCnt = 0;
		dropSec = 0;
		speedCnt = 0;
		speedCntMax = _speedMax;
		eventManager = eventMngr;
		param = _param;
		Global.slotHitUpCnt += hitUpMax;
	}

	public void AddDropCnt(int _dropAdd)
	{
		dropAdd += _dropAdd;
	}
	
	/// <summary>
	/// Replaces hitUpMax but adds to the shared counter. Two calls with 50 leave the field at 50
	/// and the counter 100 higher.
	/// </summary>
	public void AddHitUpMax(int _hitUpMax)
	{
		hitUpMax = _hitUpMax;
		Global.slotHitUpCnt += hitUpMax;
	}
	
	/// <summary>
	/// While hitUpMax is positive, lowers the shared counter by one per call, never below 0.
	/// </summary>
	public void UpdateHitUpMax(int delCnt = 1)
	{
		if(hitUpMax > 0)
		{
			Global.slotHitUpCnt -= 1;

			if(Global.slotHitUpCnt < 0)
			{
				Global.slotHitUpCnt = 0;
			}
		}
	}
	
	public void ResetHitUpMax()
	{
		if(hitUpMax > 0)
		{
			Global.slotHitUpCnt = 0;
		}
	}
}
