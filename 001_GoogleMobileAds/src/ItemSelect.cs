/*
 * Forwards item selection to pushedCallBackFunc and gates magic use: UseMagic records the chosen
 * item type, looks up its magic cost and fires wasusedCallBackFunc only when that cost fits the
 * current magic points.
 */
using UnityEngine;

public class ItemSelect : CommonBase
{
	public CommonBase.CallBackFunc wasusedCallBackFunc;
	
	public GL_ITEM_BUTTON enumCurrentItemType;
	
	// コンストラクタ
	public ItemSelect()
	{
	}
	
	public void SelectItem(int index)
	{
		if(pushedCallBackFunc != null)
		{
			pushedCallBackFunc(index);
		}
	}

	public bool UseMagic ( int index )
	{
		enumCurrentItemType = (GL_ITEM_BUTTON)index;
		int magicConsumptionValue = Global.ConsumptionMagicPoint( enumCurrentItemType );

		// A cost equal to magicPoint passes, and no points are deducted here.
		if ( wasusedCallBackFunc != null && magicConsumptionValue <= Global.magicPoint )
		{
			wasusedCallBackFunc(0);
			return true;
		}
		return false;
	}

	
	public GL_ITEM_BUTTON itemTypeForCurrent
	{
		get{ return enumCurrentItemType; }
	}
}
