/*
 * Draws a label sprite followed by a two-column number, with every size taken from the LevelNumber
 * resource dimensions times the screen ratios read once in the constructor. Disp recomputes the
 * scaled sizes on every call. The NumberString and the label Sprite are each built only on the
 * first Disp, from rectFrame as it is at that moment. Later calls only pass the offsets, depth and
 * current number into them and draw them. Setting rect after the first Disp therefore moves
 * neither part.
 */
using UnityEngine;


public class LevelNumber : CommonBase
{
	private NumberString numberString;
	private Sprite sprLabel;
	private Rect rectFrame = new Rect();
	private int valNumberColumn = 2;
	private float valSpace = 5;
	/// <summary>
	/// Until number is set, this value is passed on to NumberString, which draws only as many
	/// leading digits as it has columns, so here it shows 1 and 2.
	/// </summary>
	private long valNumber = 123456789;
	private float valNumberWidth;
	private float valNumberHeight;
	private float valLabelWidth;
	private float valLabelHeight;
	
	private float ratioWidth = 0.0f;
	private float ratioHeight = 0.0f;

	public LevelNumber(Rect frame)
	{
		// The ratios are fixed here, so a screen-ratio change after construction is not picked up
		// by AdjustScreenRatio.
		ratioWidth = Global.GetWidthOfScreenRatio();
		ratioHeight = Global.GetHeightOfScreenRatio();
		rectFrame = frame;
	}

	public void AdjustScreenRatio()
	{
		valNumberWidth = ResList_Common.Path_LevelNumber_Num_w * ratioWidth;
		valNumberHeight = ResList_Common.Path_LevelNumber_Num_h * ratioHeight;
		valSpace = ResList_Common.Path_LevelNumber_Num_Space * ratioWidth;
		valLabelWidth = ResList_Common.Path_LevelNumber_Label_w * ratioWidth;
		valLabelHeight = ResList_Common.Path_LevelNumber_Label_h * ratioHeight;
	}

	public void Disp()
	{
		AdjustScreenRatio();

		if(numberString == null)
		{
			// Each column takes one digit width plus one gap; with a digit width of 20 and a space
			// of 5, two columns give a 50-wide strip.
			float patternWidth = (valNumberWidth + valSpace) * valNumberColumn;
			// The strip starts to the right of the label plus one gap, and sits 3 ratio-scaled
			// units above the label's top.
			Rect rect = new Rect(rectFrame.x + valLabelWidth + valSpace,
			                     rectFrame.y - 3.0f * ratioHeight,
			                     patternWidth,
			                     valNumberHeight);
			numberString = new NumberString(ResList_Common.Path_LevelNumber_Num,
		    	                      	    valNumberColumn,
		        	                  	    valNumberWidth,
		            	              	    valNumberHeight,
		                	          	    rect,
		                    	      	    false);
			// Without zero padding a value of 7 is formatted as "7" and fills only the first
			// column instead of showing "07".
			numberString.paddingForZero = false;
		}
		if(numberString != null)
		{
			numberString.offsetPosX = offsetPosX;
			numberString.offsetPosY = offsetPosY;
			numberString.number = valNumber;
			numberString.depth = depth;
			numberString.Disp();
		}
		if(sprLabel == null)
		{
			sprLabel = new Sprite(ResList_Common.Path_LevelNumber_Label);
			// The label keeps the frame's top-left corner and its scaled size from the first Disp.
			sprLabel.rect = new Rect(rectFrame.x,
			                         rectFrame.y,
			                         valLabelWidth,
			                         valLabelHeight);
			sprLabel.scaleMode = ScaleMode.StretchToFill;
		}
		if(sprLabel != null)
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
