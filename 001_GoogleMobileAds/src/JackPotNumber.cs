/*
 * Draws the jackpot value as image digits, using the login-bonus digit images and sizes. The
 * constructor stores the frame and the screen ratios. Each Disp rescales the digit sizes from
 * those stored ratios, builds the NumberString once, then copies the value, offsets, alpha, scale
 * and depth into it and draws it.
 */
using UnityEngine;
/// <summary>
/// ジャックポットの数値表示クラス
/// </summary>
public class JackPotNumber : CommonBase
{
    NumberString numberString;
    float valNumberWidth;
    float valNumberHeight;
 
    // 画面比率
    float ratioWidth;
    float ratioHeight;
 
    // 矩形
    private Rect rectFrame = new Rect();
 
    // 桁数
    private int valNumberColumn = 3;
    // 幅
    private float valSpace = 5.0F;
    // スコア
    private int valNumber = 123456789;
 
    // コンストラクタ
    public
        JackPotNumber
            ( Rect frame )
    {
        ratioWidth = Global.GetWidthOfScreenRatio( true );
        ratioHeight = Global.GetHeightOfScreenRatio( true );
 
        rectFrame = frame;
    }
 
    /*
     * ゲームの画面サイズが変わったときに呼ぶメソッド
     */
    public void AdjustScreenRatio()
    {
        // These sizes use the ratios stored at construction, not values read again here.
        valNumberWidth = ResList_Common.LoginBonus_Num_w * ratioWidth;
        valNumberHeight = ResList_Common.LoginBonus_Num_h * ratioHeight;
        valSpace = ResList_Common.LoginBonus_Num_Space * ratioWidth;
    }
 
    /// <summary>
    /// ジャックポットの数値の描画
    /// </summary>
    public void Disp()
    {
        AdjustScreenRatio();// 更新をかける
 
        // The column count, frame and sizes are read only here, so setting calumn or rect after
        // the first Disp does not change the digits drawn. Only number and the copied display
        // settings keep updating. Example: 3 columns of digits 20 wide with space 5 give a width
        // of 75.
        if (numberString == null)
        {
            float width = (valNumberWidth + valSpace) * valNumberColumn;
            Rect rectNumber = new Rect( rectFrame.x, rectFrame.y - 3.0F * ratioHeight, width, valNumberHeight );
 
            numberString = new NumberString( ResList_Common.LoginBonus_Num_Path, valNumberColumn, valNumberWidth, valNumberHeight, rectNumber, false );
            numberString.paddingForZero = true;
        }
 
        if (numberString != null)
        {
            numberString.offsetPosX = offsetPosX;
            numberString.offsetPosY = offsetPosY;
            numberString.number = valNumber;
            numberString.alphaColor = alphaColor;
            numberString.scaleWidth = scaleWidth;
            numberString.scaleHeight = scaleHeight;
            numberString.depth = depth;
            numberString.Disp();
        }
    }
 
    // 桁数
    public int calumn
    {
        get
        {
            return valNumberColumn;
        }
        set
        {
            valNumberColumn = value;
        }
    }

    // スコア
    public int number
    {
        get
        {
            return valNumber;
        }
        set
        {
            valNumber = value;
        }
    }

    // 矩形
    public Rect rect
    {
        get
        {
            return rectFrame;
        }
        set
        {
            rectFrame = value;
        }
    }



}
