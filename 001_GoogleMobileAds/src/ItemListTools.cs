/*
 * Builds one purchase row (message text, price text and buy button) from a frame and a button
 * rect, appends it to the given list and returns it. Both builders lay out the two right-aligned
 * text areas the same way, using gaps scaled by the screen ratio, and give each part depth 10000.
 * They differ only in the button rect. The first places the button right of the price area and
 * uses rectButton as an offset. The second stretches the button across the whole frame width at
 * frame.x.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public static class ItemListTools
{

    //
    // 確認ダイアローグのボタンリスト情報を追加
    //
    public static ItemListInfo AddListButtonInfo
        (
            int index,
            ArrayList list,
            Rect frame,
            string strMessage,
            string strPrice,
            Rect rectButton,
            string strNormal, string strSelect, string strDisable,
            CommonBase.CallBackFunc pushedCallBackFunc,
            [Optional, DefaultParameterValue( GL_ITEM_TYPE.MAX )] GL_ITEM_TYPE itemType,
            bool consumableType = false,
            string idString = "",
            float animeFineness = 0
        )
    {
        // A list created here is local only, so the caller can reach the new row just through the
        // return value.
        if (list == null) list = new ArrayList();

        // The ratios are read once per call and serve both for the gaps below and as the text
        // scale of both labels.
        float scaleWidth = Global.GetWidthOfScreenRatio( true );
        float scaleHeight = Global.GetHeightOfScreenRatio( true );

        GUIStyle style = null;
        GUIStyleState styleState = null;

        // 余白
        float spc = 65.0f * scaleWidth;

        float w;
        w = rectButton.width;
        float h;
        h = rectButton.height;

        // Both text rects start at frame.x and are right-aligned, so their widths decide where the
        // text ends. The price ends one gap before the button, and the message ends a further gap
        // plus spc to the left of that (95 at ratio 1).
        float spaceForButton = 30.0F * scaleWidth;

        // 文字領域
        Rect rectTextForMessage = new Rect
        (
            frame.x, frame.y,
            frame.width - w - spaceForButton * 2.0f - spc,
            frame.height
        );

        // 金額領域
        Rect rectTextForPrice = new Rect
        (
            frame.x, frame.y,
            frame.width - w - spaceForButton,
            frame.height
        );

        // ボタン領域
        Rect rectButtonForButton = new Rect
        (
            rectTextForPrice.x + rectTextForPrice.width + spaceForButton + rectButton.x,
            rectTextForPrice.y + rectButton.y,
            w,
            h
        );

        // Worked layout at ratio 1: frame x 0, width 600 and button width 100 give a message width
        // of 375 and a price width of 470. The button then starts at 500 plus rectButton.x, so
        // with a zero offset it ends flush with the frame's right edge at 600.
        ItemListInfo itemListInfo = new ItemListInfo();
        itemListInfo.itemType = itemType;
        itemListInfo.consumableType = consumableType;
        itemListInfo.idString = idString;

        // 枠情報
        itemListInfo.rectFrame = frame;

        // 文字
        style = new GUIStyle();
        // Each text part gets its own new GUIStyle, so a later change to one part's style leaves
        // the other unchanged.
        styleState = new GUIStyleState();
        styleState.textColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        style.normal = styleState;
        style.alignment = TextAnchor.MiddleRight;

        // フォントが存在しなければ、デフォルトのフォント
        if (Global.fontForMessage != null)
        {
            style.font = Global.fontForMessage;
        }
        else
        {
            style.fontSize = 12;
        }

        itemListInfo.sprMessage = new Sprite( null );
        itemListInfo.sprMessage.animeFineness = animeFineness;
        itemListInfo.sprMessage.rect = rectTextForMessage;
        itemListInfo.sprMessage.text = strMessage;
        itemListInfo.sprMessage.textStyle = style;
        itemListInfo.sprMessage.scaleWidthForText = scaleWidth;
        itemListInfo.sprMessage.scaleHeightForText = scaleHeight;
		itemListInfo.sprMessage.depth = 10000;

        // 価格
        style = new GUIStyle();
        styleState = new GUIStyleState();
        styleState.textColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        style.normal = styleState;
        style.alignment = TextAnchor.MiddleRight;

        // フォントが存在しなければ、デフォルトのフォント
        if (Global.fontForMessage != null)
        {
            style.font = Global.fontForMessage;
        }
        else
        {
            style.fontSize = 12;
        }

        itemListInfo.sprPrice = new Sprite( null );
        itemListInfo.sprPrice.animeFineness = animeFineness;
        itemListInfo.sprPrice.rect = rectTextForPrice;
        itemListInfo.sprPrice.text = strPrice;
        itemListInfo.sprPrice.textStyle = style;
        itemListInfo.sprPrice.scaleWidthForText = scaleWidth;
        itemListInfo.sprPrice.scaleHeightForText = scaleHeight;
		itemListInfo.sprPrice.depth = 10000;

        // ボタン
        itemListInfo.btnBuy = new CustomButton( rectButtonForButton );
		itemListInfo.btnBuy.animeFineness = animeFineness;
        itemListInfo.btnBuy.index = index;
        // The select image fills both the second and the third state slots; the disable image goes
        // last.
        itemListInfo.btnBuy.LoadRes( strNormal, strSelect, strSelect, strDisable );
        itemListInfo.btnBuy.pushedCallBackFunc = pushedCallBackFunc;
		itemListInfo.btnBuy.depth = 10000;

        // The row is appended, so its position in the list follows the call order and does not
        // depend on the index argument.
        list.Add( itemListInfo );

        return itemListInfo;
    }

    //
    // 確認ダイアローグのボタンリスト情報を追加
    //
    public static ItemListInfo AddListButtonInfo2
        (
            int index,
            ArrayList list,
            Rect frame,
            string strMessage,
            string strPrice,
            Rect rectButton,
            string strNormal, string strSelect, string strDisable,
            CommonBase.CallBackFunc pushedCallBackFunc,
            [Optional, DefaultParameterValue( GL_ITEM_TYPE.MAX )] GL_ITEM_TYPE itemType,
            bool consumableType = false,
            string idString = "",
            float animeFineness = 0
        )
    {
        if (list == null) list = new ArrayList();

        float scaleWidth = Global.GetWidthOfScreenRatio( true );
        float scaleHeight = Global.GetHeightOfScreenRatio( true );

        GUIStyle style = null;
        GUIStyleState styleState = null;

        // 余白
        float spc = 65.0f * scaleWidth;

        float w;
        w = rectButton.width;
        float h;
        h = rectButton.height;

        // The gaps and text areas match the first builder. The button rect below ignores
        // rectButton.x and rectButton.width: it starts at frame.x and spans frame.width, covering
        // the whole row under both labels. rectButton.width still narrows the text areas.
        float spaceForButton = 30.0F * scaleWidth;

        // 文字領域
        Rect rectTextForMessage = new Rect
        (
            frame.x, frame.y,
            frame.width - w - spaceForButton * 2.0f - spc,
            frame.height
        );

        // 金額領域
        Rect rectTextForPrice = new Rect
        (
            frame.x, frame.y,
            frame.width - w - spaceForButton,
            frame.height
        );

        // ボタン領域
        Rect rectButtonForButton = new Rect
        (
            frame.x,
            rectTextForPrice.y + rectButton.y,
            frame.width,
            h
        );

        ItemListInfo itemListInfo = new ItemListInfo();
        itemListInfo.itemType = itemType;
        itemListInfo.consumableType = consumableType;
        itemListInfo.idString = idString;

        // 枠情報
        itemListInfo.rectFrame = frame;

        // 文字
        style = new GUIStyle();
        styleState = new GUIStyleState();
        styleState.textColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        style.normal = styleState;
        style.alignment = TextAnchor.MiddleRight;

        // フォントが存在しなければ、デフォルトのフォント
        if (Global.fontForMessage != null)
        {
            style.font = Global.fontForMessage;
        }
        else
        {
            style.fontSize = 12;
        }

        itemListInfo.sprMessage = new Sprite( null );
        itemListInfo.sprMessage.animeFineness = animeFineness;
        itemListInfo.sprMessage.rect = rectTextForMessage;
        itemListInfo.sprMessage.text = strMessage;
        itemListInfo.sprMessage.textStyle = style;
        itemListInfo.sprMessage.scaleWidthForText = scaleWidth;
        itemListInfo.sprMessage.scaleHeightForText = scaleHeight;
		itemListInfo.sprMessage.depth = 10000;

        // 価格
        style = new GUIStyle();
        styleState = new GUIStyleState();
        styleState.textColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        style.normal = styleState;
        style.alignment = TextAnchor.MiddleRight;

        // フォントが存在しなければ、デフォルトのフォント
        if (Global.fontForMessage != null)
        {
            style.font = Global.fontForMessage;
        }
        else
        {
            style.fontSize = 12;
        }

        itemListInfo.sprPrice = new Sprite( null );
        itemListInfo.sprPrice.animeFineness = animeFineness;
        itemListInfo.sprPrice.rect = rectTextForPrice;
        itemListInfo.sprPrice.text = strPrice;
        itemListInfo.sprPrice.textStyle = style;
        itemListInfo.sprPrice.scaleWidthForText = scaleWidth;
        itemListInfo.sprPrice.scaleHeightForText = scaleHeight;
		itemListInfo.sprPrice.depth = 10000;

        // ボタン
        itemListInfo.btnBuy = new CustomButton( rectButtonForButton );
		itemListInfo.btnBuy.animeFineness = animeFineness;
        itemListInfo.btnBuy.index = index;
        itemListInfo.btnBuy.LoadRes( strNormal, strSelect, strSelect, strDisable );
        itemListInfo.btnBuy.pushedCallBackFunc = pushedCallBackFunc;
		itemListInfo.btnBuy.depth = 10000;

        list.Add( itemListInfo );

        return itemListInfo;
    }
}
