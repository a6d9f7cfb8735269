using UnityEngine;
using System.Collections;

/// <summary>
/// A set of telop units drawn on one layer, front by default.
/// </summary>
public class TelopGroup {
	//配置物
	public ArrayList arrayUnit = new ArrayList();									//配置物総数
	
	//他
	public TELOP_LAYER layer = TELOP_LAYER.FRONT;									//テロップレイヤー
}
