/*
 * Holds the rows of a purchase list and draws them. The rows come from ItemListTools as
 * ItemListInfo objects. SetButtonList takes the list and grows a bounding frame over every row.
 * Disp pushes the list's offsets, lock state and first-push handler into each row's message, price
 * and buy button before drawing them.
 */
using UnityEngine;
using System.Collections;

// 確認ダイアログのボタン情報
public class ItemListInfo
{
    public Rect rectFrame = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );

    public string message;
    public string price;

    public Sprite sprMessage;
    public Sprite sprPrice;

    public CustomButton btnBuy;

    public GL_ITEM_TYPE itemType = GL_ITEM_TYPE.MAX;

    public bool consumableType = false;

    public string idString = string.Empty;
}

public class ItemList : CommonBase
{
    // ボタン情報リスト
    public ArrayList arrayList;

    // 枠線
    private Rect rectFrame = new Rect( -1.0f, -1.0f, 0.0f, 0.0f );


    // コンストラクタ
    public ItemList()
    {
    }

    // ボタン情報リストを設定
    public void SetButtonList( ArrayList list )
    {
        arrayList = list;

        // The frame grows across rows and across calls. Width becomes the widest row, the origin
        // becomes the first row's position (the -1 start marks it unset), and height reaches down
        // to the lowest row bottom. Example: rows at y 100 and 160, each 50 high, give origin y
        // 100 and height 110.
        foreach (ItemListInfo info in arrayList)
        {
            if (rectFrame.width < info.rectFrame.width)
            {
                rectFrame.width = info.rectFrame.width;
            }

            if (rectFrame.x < 0 || rectFrame.y < 0)
            {
                rectFrame.x = info.rectFrame.x;
                rectFrame.y = info.rectFrame.y;
            }

            float height = info.rectFrame.y + info.rectFrame.height - rectFrame.y;
            if (rectFrame.height < height)
            {
                rectFrame.height = height;
            }
        }
    }

    // 表示
    public void Disp()
    {
        if (arrayList == null) return;

        foreach (ItemListInfo info in arrayList)
        {
            info.sprMessage.offsetPosX = offsetPosX;
            info.sprMessage.offsetPosY = offsetPosY;
            info.sprMessage.Disp();

            info.sprPrice.offsetPosX = offsetPosX;
            info.sprPrice.offsetPosY = offsetPosY;
            info.sprPrice.Disp();

            info.btnBuy.offsetPosX = offsetPosX;
            info.btnBuy.offsetPosY = offsetPosY;
            info.btnBuy.selectLocked = selectLocked;
            info.btnBuy.delegateFirstPushedFunc = delegateFirstPushedFunc;
            info.btnBuy.Disp();
        }
    }

    // 表示位置アニメーションの位置を初期化
    public void ResetAnimeForPos()
    {
        // Disp runs first so that every part holds the current offsets before its position
        // animation is reset.
        Disp();

        foreach (ItemListInfo info in arrayList)
        {
            info.sprMessage.ResetAnimeForPos();
            info.sprPrice.ResetAnimeForPos();
            info.btnBuy.ResetAnimeForPos();
        }
    }

    // 枠線の太さを取得
    public float boundingBoxWidth{ get{ return rectFrame.width; } }

    // 枠線の高さを取得
    public float boundingBoxHeight{ get{ return rectFrame.height; } }

    // フレームとオフセットの和を取得
    public Rect rect{ get{ return new Rect( rectFrame.x + offsetPosX, rectFrame.y + offsetPosY, rectFrame.width, rectFrame.height ); } }
}
