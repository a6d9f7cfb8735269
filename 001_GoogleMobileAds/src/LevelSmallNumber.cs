/*
 * Draws a label sprite with a two-column unpadded number to its right, using the small LevelNumber
 * resource sizes scaled by the current screen ratios. The digit strip and the label are created on
 * the first Disp and reused afterwards. Each Disp passes the offset, depth and value into them
 * before drawing. With no rect property, the frame given to the constructor is the only placement.
 */
using UnityEngine;


public class LevelSmallNumber : CommonBase
{
    private NumberString numberString;
    private Sprite sprLabel;
    private Rect rectFrame = new Rect();
    private int valNumberColumn = 2;
    private float valSpace = 5;
    private long valNumber = 123456789;
    private float valNumberWidth;
    private float valNumberHeight;
    private float valLabelWidth;
    private float valLabelHeight;

    /// <summary>
    /// Only the frame is stored; the screen ratios are read again on every AdjustScreenRatio call,
    /// so each Disp uses the current values.
    /// </summary>
    public LevelSmallNumber(Rect frame)
    {
        rectFrame = frame;
    }

    /// <summary>
    /// Fills the scaled digit, gap and label sizes from the small LevelNumber resource set; Disp
    /// calls this before anything else, because the sizes are zero until it runs.
    /// </summary>
    public void AdjustScreenRatio()
    {
        float ratioWidth = Global.GetWidthOfScreenRatio();
        float ratioHeight = Global.GetHeightOfScreenRatio();

        valNumberWidth = ResList_Common.Path_LevelNumberSmall_Num_w * ratioWidth;
        valNumberHeight = ResList_Common.Path_LevelNumberSmall_Num_h * ratioHeight;
        valSpace = ResList_Common.Path_LevelNumberSmall_Num_Space * ratioWidth;
        valLabelWidth = ResList_Common.Path_LevelNumberSmall_Label_w * ratioWidth;
        valLabelHeight = ResList_Common.Path_LevelNumberSmall_Label_h * ratioHeight;
    }

    public void Disp()
    {
        AdjustScreenRatio();

        if (numberString == null)
        {
            // Two columns with a digit width of 16 and a space of 4 give a strip 40 wide.
            float patternWidth = (valNumberWidth + valSpace) * valNumberColumn;
            // Unlike the larger level display, the number's top lines up exactly with the label's
            // top.
            Rect rect = new Rect(rectFrame.x + valLabelWidth + valSpace,
                                 rectFrame.y,
                                 patternWidth,
                                 valNumberHeight);
            numberString = new NumberString(ResList_Common.Path_LevelNumberSmall_Num,
                                      valNumberColumn,
                            		  valNumberWidth,
                                      valNumberHeight,
                                      rect,
                                      false);
            // A single-digit level such as 3 is drawn as one digit in the first column rather than
            // "03".
            numberString.paddingForZero = false;
        }
        // The strip exists from here on, so this step runs on every call and pushes the latest
        // number in before drawing.
        if (numberString != null)
        {
            numberString.offsetPosX = offsetPosX;
            numberString.offsetPosY = offsetPosY;
            numberString.number = valNumber;
            numberString.depth = depth;
            numberString.Disp();
        }
        if (sprLabel == null)
        {
            sprLabel = new Sprite(ResList_Common.Path_LevelNumberSmall_Label);
            sprLabel.rect = new Rect(rectFrame.x,
                                     rectFrame.y,
                                     valLabelWidth,
                                     valLabelHeight);
            sprLabel.scaleMode = ScaleMode.StretchToFill;
        }
        if (sprLabel != null)
        {
            sprLabel.offsetPosX = offsetPosX;
            sprLabel.offsetPosY = offsetPosY;
            sprLabel.depth = depth;
            sprLabel.Disp();
        }
    }

    public long number
    {
        set { valNumber = value; }
        get { return valNumber; }
    }
}
