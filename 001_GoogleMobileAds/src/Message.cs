/*
 * Draws one fixed text label. The constructor copies the area and builds a text style unless one
 * is passed in. It then sets up a single text sprite at the area's top-left, with the screen
 * ratios as text scale. Disp only draws that sprite.
 */
using UnityEngine;

public class Message : CommonBase
{
    // いどう位置X
    float valOfsX;

    // スペースサイズ
    float valSizeSpace;

    // 画面比率
    float ratioWidth;
    float ratioHeight;

    // スプライト
    Sprite sprite;


    // エリア
    public Rect rect = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );


    // コンストラクタ
    public Message( Rect _rect,
        float sizeWidth, float sizeHeight,
        string _text,
        float r = 1.0f, float g = 0.862f, float b = 0.235f, float a = 1.0f,
        int fontSize = 36,
        GUIStyle styleText = null
        )

    {
        // 矩形
        rect.x = _rect.x;
        rect.y = _rect.y;
        rect.width = _rect.width;
        rect.height = _rect.height;

        // 文字
        if (styleText == null)
        {
            // A passed-in style is used as it is, so the color and fontSize arguments apply only
            // when no style is given. In that case fontSize is set even when a font exists.
            styleText = new GUIStyle();
            GUIStyleState styleStateText = new GUIStyleState();
            styleStateText.textColor = new Color( r, g, b, a );

            styleText.normal = styleStateText;

            styleText.alignment = TextAnchor.MiddleLeft;

            // フォントが存在しなければ、デフォルトのフォント
            if (Global.fontForGuide != null)
            {
                styleText.font = Global.fontForGuide;
            }
            else
            {
            }
            styleText.fontSize = fontSize;
        }

        // 座標
        ratioWidth = Global.GetWidthOfScreenRatio( true );
        ratioHeight = Global.GetHeightOfScreenRatio( true );

        // スプライト
        sprite = new Sprite( null );
        // The sprite box is twice sizeWidth by twice sizeHeight, not the size of the area.
        sprite.rect = new Rect( rect.x, rect.y, sizeWidth*2.0f, sizeHeight*2.0f );
        sprite.offsetPosX = valOfsX;
        sprite.id = 0;
        sprite.text = _text;
        sprite.textStyle = styleText;
        sprite.scaleMode = ScaleMode.ScaleToFit;
        sprite.scaleWidthForText = ratioWidth;
        sprite.scaleHeightForText = ratioHeight;
		// depth is copied once here, so changing depth later does not reach the sprite.
		sprite.depth = depth;

        // 位置オフセット
        valOfsX += sizeWidth + valSizeSpace;
    }


    // 表示
    public void Disp()
    {
        if (sprite != null)
        {
            sprite.Disp();
        }
    }
}
