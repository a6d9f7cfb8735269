/*
 * Draws a five-column, zero-padded number with no label, sized from the MagicNumber resource
 * dimensions times the screen ratios read in the constructor. The NumberString is created on the
 * first Disp from the frame as it stands then. Every Disp updates its offsets, depth and value and
 * then draws it.
 */
using UnityEngine;


public class MagicNumber : CommonBase
{
    private NumberString numberString;
    private Rect rectFrame = new Rect();
    /// <summary>
    /// Five columns; any digits beyond the fifth are dropped by NumberString's column check.
    /// </summary>
    private int valNumberColumn = 5;
    private float valSpace = 5;
    private int valNumber = 123456789;
    private float valNumberWidth;
    private float valNumberHeight;
	
	private float ratioWidth = 0.0f;
	private float ratioHeight = 0.0f;
	
    public MagicNumber(Rect frame)
    {
		ratioWidth = Global.GetWidthOfScreenRatio();
		ratioHeight = Global.GetHeightOfScreenRatio();
        rectFrame = frame;
    }

    public void AdjustScreenRatio()
    {
		valNumberWidth = ResList_Common.Path_MagicNumber_Num_w * ratioWidth;
		valNumberHeight = ResList_Common.Path_MagicNumber_Num_h * ratioHeight;
		valSpace = ResList_Common.Path_MagicNumber_Num_Space * ratioWidth;
    }

    public void Disp()
    {
        AdjustScreenRatio();

		if (numberString == null) {
			float patternWidth = (valNumberWidth + valSpace) * valNumberColumn;
			
			// The strip begins at the frame's left edge, 3 ratio-scaled units higher than the
			// frame's top.
			Rect rect = new Rect(rectFrame.x,
			                     rectFrame.y - 3.0f * ratioHeight,
			                     patternWidth,
			                     valNumberHeight);
			numberString = new NumberString(ResList_Common.Path_MagicNumber_Num,
			                                valNumberColumn,
			                                valNumberWidth,
			                                valNumberHeight,
			                                rect,
			                                false);
			// Padding fills every column, so 42 is shown as "00042".
			numberString.paddingForZero = true;
		}
		if (numberString != null) {
			numberString.offsetPosX = offsetPosX;
			numberString.offsetPosY = offsetPosY;
			numberString.number = valNumber;
			numberString.depth = depth;
			numberString.Disp();
		}
    }

    /// <summary>
    /// The value is an int here and widens to long when it is handed to NumberString.
    /// </summary>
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
