/*
 * Shows Global.level as a number through the NumberStringEx on the same object; it is configured
 * once in Start and updated every frame.
 */
using UnityEngine;

public class LevelController : MonoBehaviour 
{
	NumberStringEx numberString;

	void Start () 
	{
		numberString	= (NumberStringEx)GetComponent("NumberStringEx");
		
		numberString.InitNumber(
			/*	Level表示の座標を設定し直す */
			new Vector3(102.3f, 7.00f, -3.0f),
			new Vector3(0.7f, 0.75f, 1f),
			1.5f,
			3,
			true,
			false);
		
		// 通常/ボーナスの差分は0.75で計算をしているため、補正値を入れています。
		numberString.animeFinenessForScroll = 5f;
	}

	void Update () 
	{
		numberString.number = Global.level;
	}
}
