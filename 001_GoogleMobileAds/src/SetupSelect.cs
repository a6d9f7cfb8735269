/*
 * Shows the settings screen: a list of on/off toggles followed by a one-of-several group, built
 * from SetupInfo on the first Disp and kept afterwards. Each entry's state is read from and
 * written to Global's setup state store. Pressing a toggle flips and saves its value. Pressing a
 * group entry deselects the whole group, saves the entry's position in the group and selects that
 * entry. Every press is then forwarded to pushedCallBackFunc.
 */
using UnityEngine;
using System.Collections;

public class SetupSelect : CommonBase
{
	private Sprite sprMainBoard;
	
	private ItemList itemList;
	private ArrayList arrayItemList;
	
	public SetupSelect()
	{
	}

	/// <summary>
	/// The list is built only while itemList is null, so changes to SetupInfo after the first Disp
	/// are not picked up.
	/// </summary>
	public void Disp()
	{
		// リストの作成
		if(itemList == null)
		{
			float ratioWidth = Global.GetWidthOfScreenRatio(true);
			float ratioHeight = Global.GetHeightOfScreenRatio(true);
			
			// リストの作成
			float width = 580 * ratioWidth;
			float height = 70 * ratioHeight;
			// x holds the vertical position: it is passed as the Rect's y, while the Rect's x
			// receives index.
			float x = 0;
			float offsety =  70 * ratioHeight;
            float commonOffsety = 50f * ratioHeight;
			int index = 0;

			
			// 押された時のアニメーションフレーム(0=最初)
			Rect rectanim = new Rect(0,10 * ratioHeight, ResList_Common.Path_OnOff_SelBtn_w * ratioWidth, ResList_Common.Path_OnOff_SelBtn_h * ratioHeight);

			// アイテムリスト生成
			arrayItemList = new ArrayList();
			for(int i = 0; i < SetupInfo.Count; ++i)
			{
				
				Hashtable ht = SetupInfo.GetInfo(i);
				string itemname = ht["itemName"] as string;
				string itemtypeNo = ht["itemTypeNo"] as string;
				GL_SETUP_STATE_TYPE stateType = (GL_SETUP_STATE_TYPE)(int.Parse( itemtypeNo ));
				Rect rectanimTmp = rectanim;
				string normalres = ResList_Common.Path_OnOff_SelBtn_Normal;
				string selectres = ResList_Common.Path_OnOff_SelBtn_Select;
				string disableres = normalres;
				
				
				ItemListInfo info;
				// Entries after the fourth form the group; entry i is selected when i - 4 equals
				// the stored selection for its state type, with -1 read as 0.
				if(i > 3)
				{
					// voice
					normalres = "Texture/MainGame/01main_voice_check_off";
					selectres = "Texture/MainGame/01main_voice_check_on";
					disableres = normalres;
					info = ItemListTools.AddListButtonInfo2(index, arrayItemList, new Rect(index,x,width,height), itemname, "", 
					                                rectanimTmp, normalres, selectres, disableres, 
					                                new CommonBase.CallBackFunc(SelectItem), GL_ITEM_TYPE.MAX, false, string.Empty, 0);
					int index2 = i - 4;
					int selection = GetSelection(stateType);
					if(selection == -1)
						selection = 0;

					Debug.LogError("selection:" + stateType + ":" + index2 + ":" + selection);
					if(index2 == selection)
					{
						info.btnBuy.selected = true;
					}
					else
					{
						info.btnBuy.selected = false;
					}
				}
				else
				{
					info = ItemListTools.AddListButtonInfo(index, arrayItemList, new Rect(index,x,width,height), itemname, "", 
					                                       rectanimTmp, normalres, selectres, disableres, 
					                                       new CommonBase.CallBackFunc(SelectItem), GL_ITEM_TYPE.MAX, false, string.Empty, 0);
					
					// A toggle shows as selected when its stored value is 1.
					info.btnBuy.selected = GetState(stateType);
					
				}

				// Rows are 70 * ratio apart up to the fourth entry and 50 * ratio apart after it;
				// with ratio 1 the row tops are 0, 70, 140, 210, 260, 310.
				if(i > 2)
                    offsety = commonOffsety;
				x += offsety;
				index++;
			}
			
			
			// リスト全体生成
			itemList = new ItemList();
			itemList.SetButtonList(arrayItemList);
			
			// リストの位置を決定
			itemList.offsetPosX = (Screen.width - itemList.boundingBoxWidth)  / 2;
			itemList.offsetPosY = (Screen.height - itemList.boundingBoxHeight) / 2 + -40 * ratioHeight;
		}
		
		// 全体となるスプライト
		if(sprMainBoard == null &&
		   itemList != null)
		{
			// The board is created once, around the list's rect with 20 * ratio margins, at depth
			// 10000, and it is drawn before the list on each frame.
			sprMainBoard = new Sprite(ResList_Common.Path_WhiteScreen);
			sprMainBoard.scaleMode = ScaleMode.ScaleToFit;
			sprMainBoard.depth = 10000;
			
			float widthFactor = Global.GetWidthOfScreenRatio(true);
			float heightFactor = Global.GetHeightOfScreenRatio(true);
			
			float widthMargin = 20.0f * widthFactor;
			float heightMargin = 20.0f * heightFactor;
			
			float listWidth = itemList.rect.width;
			float listHeight = itemList.rect.height;
			float x = itemList.rect.x;					
			float y = itemList.rect.y;					
			
			sprMainBoard.rect = new Rect(x - widthMargin, y - heightMargin, listWidth + widthMargin * 2, listHeight + heightMargin * 2);
		}
		
		if(sprMainBoard != null)
		{
			sprMainBoard.Disp();
		}
		
		if(itemList != null)
		{
			itemList.selectLocked = selectLocked;
			
			itemList.delegateFirstPushedFunc = delegateFirstPushedFunc;
			
			itemList.Disp();
		}
	}

	/// <summary>
	/// Maps list positions to state types: 2 maps to VOICE, 3 to PUSH_NOTIFICATION, and any other
	/// index is cast directly.
	/// </summary>
	private GL_SETUP_STATE_TYPE GetStateType(int index)
	{
		if(index == 2)
			return GL_SETUP_STATE_TYPE.VOICE;
		else if(index == 3)
			return GL_SETUP_STATE_TYPE.PUSH_NOTIFICATION;

		return (GL_SETUP_STATE_TYPE)index;
	}
	
	private void SelectItem(int index)
	{
		// ロックしながらセット
		GL_SETUP_STATE_TYPE state = GetStateType(index);
		
		// Toggle entries flip their stored value. A pressed group entry always ends up selected,
		// after entries 4 through 8 are cleared, so arrayItemList must hold at least nine entries
		// once any group entry is pressed.
		bool enabled = !GetState(state);
		if(index > 3)
		{
			enabled = true;
			for(int i = 4; i < 9; i++)
			{
				ItemListInfo info2 = arrayItemList[i] as ItemListInfo;
				info2.btnBuy.selected = false;
			}

			Debug.LogError("SelectItem:" + state + ":" + (index - 4));
			// The group choice is saved as index - 4 under CHARACTER_FOR_NOTIFICATION; for
			// example, pressing entry 6 stores 2.
			SetSelection(GL_SETUP_STATE_TYPE.CHARACTER_FOR_NOTIFICATION, index - 4);
		}
		else
		{
			SetState(state, enabled);
		}
		
		ItemListInfo info = arrayItemList[index] as ItemListInfo;
		info.btnBuy.selected = enabled;
		
		if(pushedCallBackFunc != null)
		{
			pushedCallBackFunc(index);
		}
	}
	
	public int GetSelection(GL_SETUP_STATE_TYPE type)
	{
		return Global.GetSetupState(type);
	}
	
	public void SetSelection(GL_SETUP_STATE_TYPE type, int value)
	{
		Global.SetSetupState(value, type);
	}

	/// <summary>
	/// Any stored value other than 1 reads as off.
	/// </summary>
	public bool GetState(GL_SETUP_STATE_TYPE type)
	{
		return Global.GetSetupState(type) == 1 ? true : false;
	}
	
	/// <summary>
	/// Stores 1 or 0; Global.SetSetupState takes the value before the type.
	/// </summary>
	private void SetState(GL_SETUP_STATE_TYPE type, bool enabled)
	{
		Global.SetSetupState(enabled ? 1 : 0, type);
	}
}
