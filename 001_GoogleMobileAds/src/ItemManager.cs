/*
 * Keeps the shop's product rows as a static list of Hashtables with string values, and lets store
 * code read and patch them by product id. The list is built lazily: the first GetItemList call
 * runs InitRegist, which reads each shop row, joins it with its item-info row and adds it through
 * AddItemForItemList. Item names and used-item messages are cached in separate lists indexed by
 * item type, so each lookup after the first reads the cache.
 */
using UnityEngine;
using System.Collections;

public static class ItemManager
{
    // ショップ商品情報リスト
    private static ArrayList arrayItemList = null;

    // アイテムリストに情報の追加
    public static void AddItemForItemList
    (
        string strMessage, string strPrice,
        GL_ITEM_TYPE itemType, int cnt, string productId,
        string consumableType, string idString
    )
    {
        if (arrayItemList == null)
        {
            arrayItemList = new ArrayList();
        }

        Hashtable hash = null;

        hash = new Hashtable();
        // index is the list size before the add, so it equals the row's position. SetItem relies
        // on this to put an edited table back in place. Every value, numbers included, is stored
        // as a string.
        hash["index"] = arrayItemList.Count.ToString();
        hash["strMessage"] = strMessage;
        hash["strPrice"] = strPrice;
        hash["itemType"] = ((int)itemType).ToString();
        hash["cnt"] = cnt.ToString();
        hash["productId"] = productId;
        hash["consumableType"] = consumableType;
        hash["idString"] = idString;

        arrayItemList.Add( hash );
    }

    // 確認画面に登録
    public static void InitRegist()
    {
        int i;
        int count = ItemShopListInfo.Count;

        for (i = 0; i < count; i++)
        {
            //
            // ProductId
            //
            Hashtable hash = ItemShopListInfo.GetInfo( i );
            string productId = (string)hash["itemId"];
            // itemInfoId is parsed twice: once as the item-info row to read and once as the item
            // type, so the two numberings must match.
            int itemInfoMasterId = int.Parse( (string)hash["itemInfoId"] );
            string questItemId = (string)hash["itemIdDebug"];
            // On a debug build, a non-empty itemIdDebug replaces itemId as the product id; other
            // builds use itemId.
            string productIdAndroid = Debug.isDebugBuild && questItemId.Length > 0 ? questItemId : productId;
            string strPrice = (string)hash["priceStr"];
            string strCnt = (string)hash["cntStr"];
            string cntStr = (string)hash["cnt"];
            int cnt = int.Parse( cntStr );
            string tmpStr = (string)hash["itemInfoId"];
            GL_ITEM_TYPE itemType = (GL_ITEM_TYPE)(int.Parse( tmpStr ));

            hash = ItemInfo.GetInfo( itemInfoMasterId );
            string consumableType = (string)hash["consumableType"];
            string idString = (string)hash["idString"];

            // 名称
            string strName = GetItemName( itemType );

            // The message text is the item name with the count string appended directly, with no
            // separator.
            AddItemForItemList( strName + strCnt, strPrice, itemType, cnt, productIdAndroid, consumableType, idString );
        }
    }

    // ショップ商品情報のリストを取得
    public static ArrayList GetItemList()
    {
        // If the shop table has no rows, InitRegist adds nothing, the list stays null and null is
        // returned; the next call tries again.
        if (arrayItemList == null)
        {
            InitRegist();
        }

        return arrayItemList;
    }

    // 商品で登録されているアイテム名を取得
    private static ArrayList arrayItemName;
    public static string GetItemName( GL_ITEM_TYPE type )
    {
        if (arrayItemName == null)
        {
            arrayItemName = new ArrayList();

            int i;
            int count = ItemInfo.Count;

            for (i = 0; i < count; i++)
            {
                // 名称 確認用
                Hashtable hash = (Hashtable)ItemInfo.GetInfo( i );
                string strName = (string)hash["itemName"];
                arrayItemName.Add( strName );
            }
        }

        // The cache is filled once from every item-info row. The enum value serves as the row
        // index, so a type at or beyond ItemInfo.Count makes the ArrayList indexer throw.
        return (string)arrayItemName[(int)type];
    }

    // 使用した場合の文字列
    private static ArrayList arrayItemMessage;
    public static string GetWasUsedItemMessage( GL_ITEM_TYPE type )
    {
        if (arrayItemMessage == null)
        {
            arrayItemMessage = new ArrayList();

            int i;
            int count = ItemInfo.Count;

            for (i = 0; i < count; i++)
            {
                // 名称 確認用
                Hashtable hash = (Hashtable)ItemInfo.GetInfo( i );
                string strName = (string)hash["message"];
                arrayItemMessage.Add( strName );
            }
        }

        return (string)arrayItemMessage[(int)type];
    }

    // ショップ情報から、情報の取得
    public static Hashtable GetItem( string productId )
    {
        // ショップ情報リストを取得
        ArrayList list = GetItemList();

        // IDで一致している情報を検索
        foreach (Hashtable hashtable in list)
        {
            // This is a linear scan that returns the first row whose productId matches, so a
            // duplicate id hides any later row with it.
            if (hashtable["productId"].Equals( productId ) == true)
            {
                return hashtable;
            }
        }

        return null;
    }

    // ショップ情報から、情報の更新
    public static bool SetItem( Hashtable table )
    {
        // インデックス
        int index = int.Parse
        (
            table[ "index" ] as string
        );

        // 範囲外のチェック
        if (index < 0 || index >= arrayItemList.Count)
        {
            return false;
        }

        // 設定
        arrayItemList[ index ] = table;

        return true;
    }

    // ショップ情報から、商品名の更新
    public static bool SetTitle( string productId, string newTitle )
    {
        // ショップ情報をId検索
        Hashtable hashtable = GetItem( productId );
        if (hashtable == null)
        {
            return false;
        }

        return true;
    }

    // ショップ情報から、価格の更新
    public static bool SetPrice( string productId, string newStrPrice )
    {
        // ショップ情報をId検索
        Hashtable hashtable = GetItem( productId );
        if (hashtable == null)
        {
            return false;
        }

        Debug.Log("newStrPrice " + newStrPrice);
        // The table found is the one held in the list, so every later reader sees the new price.
        hashtable["strPrice"] = newStrPrice;

        return true;
    }

    // 価格を消去
    public static void ClearPrice()
    {
        ArrayList list = GetItemList();

        foreach (Hashtable hashtable in list)
        {
            hashtable["strPrice"] = string.Empty;
        }
    }

    // ストアID
    public static string[] GetItemIdStrList()
    {
        // ショップ情報リストを取得
        ArrayList list = GetItemList();
		
		ArrayList retList = new ArrayList();

        foreach (Hashtable hashtable in list)
        {
			retList.Add( hashtable[ "productId" ] );
        }

		// Product ids come out in list order, one per row, with duplicates kept.
		return (string[])retList.ToArray(typeof(string));
    }
}
