/*
 * Scrolls a row of text sprites leftward across an area in an endless loop. Add queues sprites
 * beyond the area's right edge, each offset past the one before it. Calc, run each frame, moves
 * them all left by speed × frame time and sends any sprite that has left the area to trail the
 * sprite before it. Disp draws them.
 */
using UnityEngine;
using System.Collections;

// メッセージが後ろから流れてくるクラス
public class MessageRoll : CommonBase
{
    // リスト
    ArrayList arrayList;

    // 位置
    float valOfsX;

    // 間隔
    float valSizeSpace;

    // スピード
    float valSpeed;

    // 文字
    GUIStyle styleText;


    // 画面比率
    float ratioWidth;
    float ratioHeight;


    // エリア
    public Rect rect = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );


    // コンストラクタ
    public MessageRoll( Rect _rect, float sizeSpace, float speed )
    {
        // 矩形
        rect.x = _rect.x;
        rect.y = _rect.y;
        rect.width = _rect.width;
        rect.height = _rect.height;

        // 間隔
        valSizeSpace = sizeSpace;

        // スピード
        valSpeed = speed;

        // リスト作成
        arrayList = new ArrayList();

        // 文字
        styleText = new GUIStyle();
        GUIStyleState styleStateText = new GUIStyleState();
        styleStateText.textColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

        styleText.normal = styleStateText;

        styleText.alignment = TextAnchor.MiddleLeft;

        // フォントが存在しなければ、デフォルトのフォント
        if (Global.fontForGuide != null)
        {
            styleText.font = Global.fontForGuide;
        }
        else
        {
            styleText.fontSize = 12;
        }


        // 座標
        ratioWidth = Global.GetWidthOfScreenRatio( true );
        ratioHeight = Global.GetHeightOfScreenRatio( true );
    }

    public void Add( float sizeWidth, float sizeHeight, string _text )
    {
        Sprite spr = new Sprite( null );
        // Sprites start at the right edge and are spaced by their offsets. Each Add advances the
        // running offset by sizeWidth plus the gap, and sizeWidth is half the sprite box, since
        // the box is 2 × sizeWidth wide.
        spr.rect = new Rect( rect.x+rect.width, rect.y, sizeWidth*2.0f, sizeHeight*2.0f );
        spr.offsetPosX = valOfsX;
        // id is the sprite's position in the list, which Calc uses to find the sprite before it.
        spr.id = arrayList.Count;
        spr.text = _text;
        spr.textStyle = styleText;
        spr.scaleMode = ScaleMode.ScaleToFit;
        spr.scaleWidthForText = ratioWidth;
        spr.scaleHeightForText = ratioHeight;
        arrayList.Add( spr );

        valOfsX += sizeWidth + valSizeSpace;
    }

    public void Calc()
    {
        foreach (Sprite spr in arrayList)
        {
            spr.offsetPosX -= Time.deltaTime * valSpeed;

            // Once a sprite has fully scrolled past the left edge, it is placed behind the previous
            // one in the list (wrapping to the last), so the loop continues.
            if (spr.offsetPosX <= -(rect.width + (spr.rect.width / 2.0f)))
            {
                // Adding Count before the modulo keeps the previous index non-negative: with 3
                // sprites, id 0 gives (0 − 1 + 3) % 3 = 2.
                int id = spr.id - 1 + arrayList.Count;

                id %= arrayList.Count;

                Sprite next = arrayList[ id ] as Sprite;
                spr.offsetPosX = next.offsetPosX + (next.rect.width / 2.0f) + valSizeSpace;
            }
        }
    }

    public void Disp()
    {
        foreach (Sprite spr in arrayList)
        {
            spr.Disp();
        }
    }
}
