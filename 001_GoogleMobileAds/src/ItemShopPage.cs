/*
 * Builds one page of a shop list from ItemManager's item tables, showing entries from indexOfs
 * onward as buttons, and handles buying the selected entry. A button press stores the entry's
 * index in valCurrentIndex. BuyCurrentItem, GetSelectItem and EndBoughtItem then use that index to
 * read the entry's Hashtable. On Android, BuyCurrentItem only configures and starts IabService,
 * while EndBoughtItem applies a purchase result and reports it. Results go to boughtCallBackFunc.
 */
using UnityEngine;
using System;
using System.Collections;

public class ItemShopPage : CommonBase
{
	public float ratioWidth;
	public float ratioHeight;
	
	/// <summary>
	/// This is an absolute index into arrayItemList, because buttons are numbered with indexOfs
	/// added; it is 0 until the first press.
	/// </summary>
	private int valCurrentIndex;
	
	/// <summary>
	/// A value of -1 means no limit, so the page runs to the end of the list.
	/// </summary>
	private int valIndexMax = -1;
	private int valIndexOfs;
	
	private ArrayList arrayItemList;
	
	private Sprite sprMainBoard;

	public ItemList itemList;
	public int id;

	public ItemShop.CallBackFuncEx boughtCallBackFunc;

	/// <summary>
	/// Horizontal centring offset fixed in the constructor; Disp adds it to the current offsetPosX
	/// on each frame.
	/// </summary>
	private float valItemListOfsX;



	// コンストラクタ
	public ItemShopPage(int indexOfs, int indexMax, float offsetPosX, float animeFineness)
	{
		ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);
		
		// インデックス情報記録
		valIndexOfs = indexOfs;
		valIndexMax = indexMax;
		
		// リストの生成
		float width = 590 * ratioWidth;
		float height = 70 * ratioHeight;
		float y = 20 * ratioHeight;
		float offsety =  70 * ratioHeight;
		int index = 0;
		
		// ボタンサイズ
		Rect buttonrect = new Rect(0,0, ResList_Common.Path_Shop_Buy_SelBtn_w * ratioWidth, ResList_Common.Path_Shop_Buy_SelBtn_h * ratioHeight);
		// ボタンのリソース
		string normalres = ResList_Common.Path_Shop_Buy_SelBtn_Normal;
		string selectres = ResList_Common.Path_Shop_Buy_SelBtn_Select;
		string disabledres = ResList_Common.Path_Shop_Buy_SelBtn_Disabled;
		string disabledres_use = ResList_Common.Path_Shop_Buy_SelBtn_DisabledForUse;
		
		arrayItemList = ItemManager.GetItemList();

		ArrayList buttonlist = new ArrayList();

		int bindexOfs = indexOfs;
		// Example: indexOfs 3, indexMax 4 and 5 items give 3+4 >= 5, so the end clamps to 5 and
		// the page shows items 3 and 4; an indexMax of -1 also runs to the end.
		int bindexMax = (valIndexMax < 0 || bindexOfs + valIndexMax >= arrayItemList.Count ) ? 
            arrayItemList.Count : bindexOfs + valIndexMax;
		for(int i = bindexOfs; i < bindexMax; ++i)
		{
			Hashtable ht = arrayItemList[i] as Hashtable; 
			// ボタン生成用のリストを作る
			string strmessage = ht["strMessage"] as string;
			string strprice = ht["strPrice"] as string;

			string itemtype = ht["itemType"] as string;
			
			// bool.Parse and int.Parse throw when a string is missing or malformed, so each entry
			// table must hold these keys as parseable strings.
			bool consumableflag = bool.Parse(ht["consumableType"] as string);

			string itemid = ht["idString"] as string;

			GL_ITEM_TYPE type = (GL_ITEM_TYPE)(int.Parse(itemtype));

			// REMOVE_ADS entries get the separate disabled-for-use resource; the button index is
			// index + indexOfs, so SelectItem receives the absolute list position.
			ItemListTools.AddListButtonInfo(index + indexOfs, buttonlist, new Rect(0, y, width, height),
			                                strmessage, strprice, buttonrect, normalres, selectres, 
			                                type == GL_ITEM_TYPE.REMOVE_ADS ? disabledres_use : disabledres, 
			                                new CommonBase.CallBackFunc(SelectItem),(GL_ITEM_TYPE)(int.Parse(itemtype)),
			                                consumableflag, itemid, animeFineness);
			y += offsety;
			index++;
		}
		
		
		// リスト全体生成
		itemList = new ItemList();
		itemList.SetButtonList(buttonlist);
		
		// リストの位置を決定
		if(valItemListOfsX == 0)
		{
			// This centres the list horizontally: a screen width of 1280 and a list width of 600
			// give (1280 - 600) / 2 = 340, plus offsetPosX.
			valItemListOfsX = (Screen.width - itemList.boundingBoxWidth)  / 2 + offsetPosX;
		}
		itemList.offsetPosX = (Screen.width - itemList.boundingBoxWidth)  / 2 + offsetPosX;
		// The list is centred vertically and then shifted up by 25 * ratioHeight.
		itemList.offsetPosY = (Screen.height - itemList.boundingBoxHeight) / 2 + - 25 * ratioHeight;
		itemList.ResetAnimeForPos();
		
		// 全体となるスプライト
		sprMainBoard = new Sprite(ResList_Common.Path_WhiteScreen);
		sprMainBoard.scaleMode = ScaleMode.ScaleToFit;
		
		float widthMargin = 20.0f * ratioWidth;
		float heightMargin = 20.0f * ratioHeight;
		
		float listWidth = itemList.boundingBoxWidth;
		float listHeight = itemList.boundingBoxHeight;
		float x = itemList.rect.x;
		float _y = itemList.rect.y;
		
		sprMainBoard.rect = new Rect(x - widthMargin, _y - heightMargin, listWidth + widthMargin * 2, listHeight + heightMargin * 2);
		sprMainBoard.animeFineness = animeFineness;
	}

	/// <summary>
	/// Passes the lock flag and the first-push delegate to the list on each frame; offsetPosX acts
	/// as a shift added to the centring offset.
	/// </summary>
	public void Disp()
	{
		if(itemList != null)
		{
			itemList.selectLocked = selectLocked;
			itemList.delegateFirstPushedFunc = delegateFirstPushedFunc;

			itemList.offsetPosX = offsetPosX + valItemListOfsX;
			itemList.Disp();
		}
	}

	public void SelectItem(int index)
	{
		valCurrentIndex = index;
		
		if(pushedCallBackFunc != null)
		{
			pushedCallBackFunc(index);
		}
	}
	
	public void BuyCurrentItem(string payload)
	{
		Hashtable ht = arrayItemList[valCurrentIndex] as Hashtable; 
		
		if(ht != null)
		{
			// ボタン生成用のリストを作る
			string itemtype = ht["itemType"] as string;
			string strcnt  = ht["cnt"] as string;
			
			GL_ITEM_TYPE type = (GL_ITEM_TYPE)(int.Parse(itemtype));
			int cnt = int.Parse(strcnt);

			bool consumableflag = bool.Parse(ht["consumableType"] as string);

			// Consumable entries map to CONSUMABLE and all other entries to REMOVE_ADS.
			GL_ITEM_USE_TYPE consumable = consumableflag == true ? GL_ITEM_USE_TYPE.CONSUMABLE : GL_ITEM_USE_TYPE.REMOVE_ADS;

			// On Android with no connection, ERROR is reported at once. Otherwise the product ID
			// for the type and count is registered with IabService and setup is started; nothing
			// is credited and no BOUGHT callback is made here.
			if(Application.platform == RuntimePlatform.Android)
			{
				// インターネット
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					boughtCallBackFunc((int)GL_BOUGHT_TYPE.ERROR,
					                   GL_ITEM_USE_TYPE.CONSUMABLE);
					return;
				}

				string itemID = Global.GetItemID(type, cnt);

				Debug.LogError("------------------------------------------------itemID=[" + itemID + "]");

				// One specific product ID is registered with false, and every other ID with true.
				if(itemID.Equals("jp.co.talbelia.magicalcoin.bunner_del0001"))
			    {
				    User.Iab.IabService.SetProductId(itemID, false);
				}
				else
				{
				    User.Iab.IabService.SetProductId(itemID, true);
				}

				User.Iab.IabService.SetState(User.Iab.IabService.IAB_STATE.SETUPSTART);
			}
			else
			{
				// マジック購入
				Debug.Log("(GL_ITEM_TYPE)valCurrentIndex " + (GL_ITEM_TYPE)valCurrentIndex);
				
				// 広告削除アイテム購入
				if(valCurrentIndex == 1)
				{
					// Off Android, the entry at list index 1 is recorded as a bought item type;
					// any other entry adds its cnt to the magic points and saves them.
					SaveManager.BuyItem(type, cnt);
					SaveManager.SetItemType(type);
				}
				else
				{
					// マジック購入処理
					SaveManager.magicPoint += cnt;
					SaveManager.SetMagicPoint();
					
					Debug.Log("Global.magicPoint" + Global.magicPoint);
				}
				
				// 購入した時
				if(boughtCallBackFunc != null)
				{
					boughtCallBackFunc((int)GL_BOUGHT_TYPE.BOUGHT, consumable);
				}

				
			}
		}
	}

	/// <summary>
	/// Reads the type and count of the selected entry; a null table yields MAX and 0, which makes
	/// EndBoughtItem skip crediting.
	/// </summary>
	public void GetSelectItem(out GL_ITEM_TYPE itemType, out int valCnt)
	{
		Hashtable ht = arrayItemList[valCurrentIndex] as Hashtable;
		
		Debug.Log("------------GetSelectItem : " + valCurrentIndex + " Message : " + ht["strMessage"] + " Cnt : " + ht["cnt"]);
		if(ht != null)
		{
			string itemtype = ht["itemType"] as string;
			string buycnt = ht["cnt"] as string;
			
			itemType = (GL_ITEM_TYPE)(int.Parse(itemtype));
			valCnt = int.Parse(buycnt);
		}
		else
		{
			// アイテム無し
			itemType = GL_ITEM_TYPE.MAX;
			valCnt = 0;
		}
	}

	/// <summary>
	/// Only BOUGHT with a positive count credits anything. REMOVE_ADS and ADD_COIN are saved as
	/// bought items, and any other type adds magic points and sends a buymagic_ event with the
	/// count. The callback, when set, fires for every result type.
	/// </summary>
	public void EndBoughtItem(GL_BOUGHT_TYPE boughtType)
	{
		// ロック解除させるためにリセット
		TimerManager.Reset();

		GL_ITEM_TYPE itemType;
		int valCnt;
		
		GetSelectItem(out itemType, out valCnt);
	
		// 正常購入
		if(boughtType == GL_BOUGHT_TYPE.BOUGHT && valCnt > 0)
		{
			if(itemType == GL_ITEM_TYPE.REMOVE_ADS || itemType == GL_ITEM_TYPE.ADD_COIN)
			{
				SaveManager.BuyItem(itemType, valCnt);
				SaveManager.SetItemType(itemType);
			}
			else
			{
				GoogleAnalystics.SendMessageToGoogle ("buymagic_" + valCnt);
				SaveManager.magicPoint += valCnt;
				SaveManager.SetMagicPoint();
			}
		}

		if(boughtCallBackFunc != null)
		{
			// 購入消耗タイプを取得
			Hashtable ht = arrayItemList[valCurrentIndex] as Hashtable; 
			bool consumableflag = bool.Parse(ht["consumableType"] as string);
			GL_ITEM_USE_TYPE consumable = consumableflag == true ? GL_ITEM_USE_TYPE.CONSUMABLE : GL_ITEM_USE_TYPE.REMOVE_ADS;

			
			boughtCallBackFunc((int)boughtType, consumable);
		}
	}
	
	/// <summary>
	/// Does nothing; the list's position animation is reset once in the constructor.
	/// </summary>
	public void ResetAnimeForPos()
	{
	}
	
	// プロパティ
	public float boundingBoxWidth
	{
		// Sizes include the 20 * ratio margins on both sides, so they exceed the list's size by 40
		// * ratio.
		get { return sprMainBoard.rect.width; }
	}
	public float boundingBoxHeight
	{
		get { return sprMainBoard.rect.height; }
	}

	public Rect rect
	{
		get { return sprMainBoard.rect; }
	}


}
