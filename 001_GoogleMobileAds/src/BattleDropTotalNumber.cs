/*
 * Draws a battle drop count as image digits. The constructor stores the frame, a flag that picks
 * the magic digit images, and the screen ratios. Each Disp call rescales the digit sizes from
 * those stored ratios and builds the NumberString on the first call only. It then copies the
 * value, offsets, alpha, scale and depth into the NumberString and draws it.
 */
using UnityEngine;
/// <summary>
/// バトルのアイテム獲得数に特化したクラス
/// </summary>
public class BattleDropTotalNumber : CommonBase
{
    NumberString numberString;
    float valNumberWidth;
    float valNumberHeight;
    private bool mMagicFlag;
 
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
        BattleDropTotalNumber
            ( Rect frame, bool isMagic = false )
    {
        ratioWidth = Global.GetWidthOfScreenRatio( true );
        ratioHeight = Global.GetHeightOfScreenRatio( true );
 
        rectFrame = frame;
        mMagicFlag = isMagic;
    }
 
    /*
     * ゲームの画面サイズが変わったときに呼ぶメソッド
     */
    public void AdjustScreenRatio()
    {
        // These sizes use the ratios read in the constructor, not fresh ones, so a screen change
        // after construction only takes effect in a new instance.
        valNumberWidth = ResList_Common.BattleDrop_Num_w * ratioWidth;
        valNumberHeight = ResList_Common.BattleDrop_Num_h * ratioHeight;
        valSpace = ResList_Common.BattleDrop_Num_Space * ratioWidth;
    }
 
    /// <summary>
    /// バトルのアイテム獲得数の描画
    /// </summary>
    public void Disp()
    {
        AdjustScreenRatio();// 更新をかける
 
        // The NumberString is built once, with the sizes and frame known at this moment. Later
        // changes to rect or to the digit sizes do not move or resize it. Example: digits 20 wide
        // with space 5 at ratio 1 give 3 columns × 25 = 75 wide, placed 3 above the frame's y.
        if (numberString == null)
        {
            float width = (valNumberWidth + valSpace) * valNumberColumn;
            Rect rectNumber = new Rect( rectFrame.x, rectFrame.y - 3.0F * ratioHeight, width, valNumberHeight );
 
            string fileName = (mMagicFlag == true) ? ResList_Common.BattleDrop_Num_Path_Magic : ResList_Common.BattleDrop_Num_Path;
 
            numberString = new NumberString( fileName, valNumberColumn, valNumberWidth, valNumberHeight, rectNumber, false );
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
    public int calumn{ get{ return valNumberColumn; } }
    // スコア
    public int number{ get{ return valNumber; } set{ valNumber = value; } }

    // 矩形
    public Rect rect{ get{ return rectFrame; } set{ rectFrame = value; } }
}
