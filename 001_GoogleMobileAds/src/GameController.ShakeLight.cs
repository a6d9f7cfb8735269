using System.Collections;
using UnityEngine;

/// <summary>
/// The stand-swing lamps: one lamp per shake of the day, lit while that shake is still left.
/// Each lamp is a pair of scene objects "ShakeLightOn{n}" and "ShakeLightOff{n}" (n from 1).
/// </summary>
public partial class GameController
{
	//----------------------------------------------------------------
	// ランプを集めて今の残り回数で表示
	//----------------------------------------------------------------
	private void PrepareShakeLight()
	{
		shakeLightOnArray = new ArrayList();
		shakeLightOffArray = new ArrayList();
		GameObject objOn;
		for (int i = 1; (objOn = GameObject.Find("ShakeLightOn" + i)) != null; i++)
		{
			shakeLightOnArray.Add(objOn);
			shakeLightOffArray.Add(GameObject.Find("ShakeLightOff" + i));
		}
		UpdateShakeLight();
	}

	//----------------------------------------------------------------
	// 残り回数（standSwing - shakeNum）だけ点灯、残りは消灯
	//----------------------------------------------------------------
	private void UpdateShakeLight()
	{
		int rest = Global.standSwing - Global.shakeNum;
		for (int i = 0; i < shakeLightOnArray.Count; i++)
		{
			((GameObject)shakeLightOnArray[i]).renderer.enabled = (i < rest);
			((GameObject)shakeLightOffArray[i]).renderer.enabled = (i >= rest);
		}
	}
}
