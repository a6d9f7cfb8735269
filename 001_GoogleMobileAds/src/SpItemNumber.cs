/*
 * Draws a two-column, zero-padded number in one of three size variants, chosen by the dialog and
 * main-game flags. On the first Disp it picks the sizes, gap and resource key for the variant,
 * scales them by the screen ratios read in the constructor, and builds the NumberString. Every
 * later Disp only passes the offsets, depth, alpha and value into that NumberString and draws it.
 * The layout is fixed at that first Disp, so a rect set afterwards changes nothing.
 */
using UnityEngine;


public class SpItemNumber : CommonBase
{
    private NumberString numberString;
    private Rect rectFrame = new Rect();
    private int valNumberColumn = 2;
    private float valSpace = 5;
    private int valNumber = 123456789;
    private float valNumberWidth;
    private float valNumberHeight;
    private bool mIsDialog;
    private bool mIsMainGame;
    private string mNumberPath = "";
    private float ratioWidth = 0.0f;
    private float ratioHeight = 0.0f;

    public SpItemNumber(Rect frame, bool isDialog = false, bool isMainGame = false)
    {
        ratioWidth = Global.GetWidthOfScreenRatio();
        ratioHeight = Global.GetHeightOfScreenRatio();
        rectFrame = frame;
        mIsDialog = isDialog;
        mIsMainGame = isMainGame;
    }

    public void AdjustScreenRatio()
    {
        // Variant table: no flag uses the base sizes and key; a dialog alone uses the "_2" sizes,
        // gap and key; whenever the main-game flag is set, dialog or not, the "_3" width and
        // height are used with the base gap and key.
        if (!mIsDialog && !mIsMainGame)
        {
            valNumberWidth = ResList_Realization.Path_SpNumber_Num_w * ratioWidth;
            valNumberHeight = ResList_Realization.Path_SpNumber_Num_h * ratioHeight;
            valSpace = ResList_Realization.Path_SpNumber_Num_Space * ratioWidth;
            mNumberPath = ResList_Realization.Path_SpNumber_Num;
        }
        else if (mIsDialog && !mIsMainGame)
        {
            valNumberWidth = ResList_Realization.Path_SpNumber_Num_w_2 * ratioWidth;
            valNumberHeight = ResList_Realization.Path_SpNumber_Num_h_2 * ratioHeight;
            valSpace = ResList_Realization.Path_SpNumber_Num_Space_2 * ratioWidth;
            mNumberPath = ResList_Realization.Path_SpNumber_Num_2;
        }
        else
        {
            valNumberWidth = ResList_Realization.Path_SpNumber_Num_w_3 * ratioWidth;
            valNumberHeight = ResList_Realization.Path_SpNumber_Num_h_3 * ratioHeight;
            valSpace = ResList_Realization.Path_SpNumber_Num_Space * ratioWidth;
            mNumberPath = ResList_Realization.Path_SpNumber_Num;
        }
    }

    public void Disp()
    {
        if (numberString == null)
        {
            // Sizes are computed only here, on the first Disp, unlike the level displays that
            // rescale on every call.
            AdjustScreenRatio();
            float patternWidth = (valNumberWidth + valSpace) * valNumberColumn;
            // The strip starts at the frame's left edge, 3 ratio-scaled units above its top.
            Rect rect = new Rect(rectFrame.x,
                                 rectFrame.y - 3.0f * ratioHeight,
                                 patternWidth,
                                 valNumberHeight);
            numberString = new NumberString(mNumberPath,
                                      valNumberColumn,
                                      valNumberWidth,
                                      valNumberHeight,
                                      rect,
                                      false);
            // Padding always fills both columns, so 5 is shown as "05".
            numberString.paddingForZero = true;
        }
        if (numberString != null)
        {
            numberString.offsetPosX = offsetPosX;
	        numberString.offsetPosY = offsetPosY;
            numberString.number = valNumber;
            numberString.depth = depth;
            // Unlike the other wrappers, this one also passes its alpha down so that the digits
            // fade with it.
            numberString.alphaColor = alphaColor;
            numberString.Disp();
        }
    }

    public int number
    {
        set { valNumber = value; }
        get { return valNumber; }
    }
    public Rect rect
    {
        set
        {
            rectFrame = value;
        }
        get
        {
            return rectFrame;
        }
    }
}
