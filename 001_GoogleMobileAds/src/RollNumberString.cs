/*
 * Draws a number in which each column is a rolling digit, not a swapped sprite. Each RollNumberObj
 * shows one cell-high window of an eleven-cell strip texture through sprBody.rectCoords and eases
 * that window toward its digit's cell each time it is drawn. SetNumber can move the window first,
 * so the roll follows the direction of the whole value. RollNumberString holds, per column, one
 * RollNumberObj for digits and, with showEmpty, a second one for the hyphen. On each Disp it
 * formats the value, flags zeros after a changed neighbour with the wrap value 10, and calls
 * CalcUnit and then DispUnit for every column.
 */
using UnityEngine;
using System.Collections;


public class RollNumberObj : CommonBase
{
    /// <summary>
    /// The strip holds eleven cells: digits 0 to 9 plus a wrap cell at index 10, at window offset
    /// 0.
    /// </summary>
    private float valUnitHeight = 1.0f / 11.0f;
    private float valWorkCoordsY = 0.0f;
    private int valNumber = 0;
    private float valBackNumber = 0;
    private float valBackNumberForAll = 0;
    public Sprite sprBody;
    public float animeFinenessForScroll = 0;
	public Rect rect = new Rect(0,0,0,0);
	
    public RollNumberObj()
    {
        // The window starts on cell 0, at offset 1 - 1/11, so a new column shows 0 without
        // rolling.
        ResetForScroll();
    }

    public void ResetForScroll()
    {
        float nextCoordsY = 1.0f - valUnitHeight * (valNumber + 1);
        valWorkCoordsY = nextCoordsY;
    }

    public void Disp()
    {
        float nextCoordsY = 1.0f - valUnitHeight * (valNumber + 1);
        // The fineness divided by Global.frameRateForAddCnt, floored at 1, sets the share of the
        // remaining distance covered per Disp: a divider of 4 moves a quarter each time.
        float divider = animeFinenessForScroll == 0 ? 1 : (animeFinenessForScroll / Global.frameRateForAddCnt);
        if(divider <= 1)
        {
            divider = 1;
        }
        float calc = (nextCoordsY - valWorkCoordsY) / divider;
        valWorkCoordsY += calc;
        
		// The texture window is one cell tall and starts at the eased offset, so a position
		// between cells shows parts of two digits.
		sprBody.rectCoords = new Rect(0,valWorkCoordsY,1,valUnitHeight);
		sprBody.animeFineness = animeFineness;
		sprBody.animeFinenessForAlpha = animeFinenessForAlpha;
		sprBody.alphaColor = alphaColor;
		sprBody.rect = rect;
		sprBody.depth = depth;
		
		sprBody.offsetPosX = offsetPosX;
		sprBody.offsetPosY = offsetPosY;
		
		sprBody.Disp();

    }

    public void SetNumber(int numberUnit, long numberAll)
	{
		if(valNumber == numberUnit)
		{
			return;
		}
		
		valNumber = numberUnit;
		// Same wrap rule as the 3D digit: going from 9 to 0 on a rising total stores 10 and rolls
		// one cell forward, and a later lower digit restarts the window at cell 0.
		if(numberAll >= valBackNumberForAll)
		{
			if (valNumber == 0 && valBackNumber > 0)
			{
					valNumber = 10;
			}
			if (valBackNumber > valNumber)
			{
				valWorkCoordsY = 1.0f - valUnitHeight;				
			}
		}
		else if(numberAll < valBackNumberForAll)
		{
			// A falling total with a rising digit moves the window to offset 0, cell 10, before it
			// eases to the new cell.
			if(valNumber > valBackNumber)
			{
				valWorkCoordsY = 1.0f - valUnitHeight * 11;
			}
		}
		valBackNumber = valNumber;
		valBackNumberForAll = numberAll;
	}

}

public class RollNumberString : CommonBase
{
	private ArrayList numberList;
    private Rect rectFrame = new Rect(0,0,100,50);
    private Rect rectTmp = new Rect(0,0,0,0);
	private int valColumn = 10;
	private float valWidth;
	private float valHeight;
	private long valValue = 1234567890;
	private bool flgShowEmpty;
	public bool paddingForZero = true;

	public float animeFinenessForScroll = 0;

	private string scoreValueForBack = string.Empty;

	public RollNumberString(string key, int column, float width, float height, Rect rect, bool showEmpty = false)
	{
		SetPattern(key, column, width,height,rect, showEmpty);
	}

	public void SetPattern(string key, int column, float width, float height , Rect rect, bool showEmpty = false)
	{
		numberList = new ArrayList();
		valWidth = width;
		valHeight = height;
		rectFrame = rect;
		valColumn = column;
		flgShowEmpty = showEmpty;

		// Only one rolling object is needed per column for the digits, since the strip texture
		// holds all of them, unlike the ten sprites per column used elsewhere.
		for (int i = 0; i < valColumn; i++) 
		{
            ArrayList tmpList = new ArrayList();
            RollNumberObj rollNumObj;
            string strPath;

            rollNumObj = new RollNumberObj();
            // Paths are the roll base, the key and "roll" or "hyphen", so the key needs both
            // resources when showEmpty is used.
            strPath = ResList_Common.Path_RollNumber_Base + key + "roll";
            rollNumObj.sprBody = new Sprite(strPath);
            tmpList.Add(rollNumObj);

			if (showEmpty)
			{
                rollNumObj = new RollNumberObj();
                strPath = ResList_Common.Path_RollNumber_Base + key + "hyphen";
                rollNumObj.sprBody = new Sprite(strPath);
                tmpList.Add(rollNumObj);
			}
			numberList.Add(tmpList);
		}
	}

	public void Disp()
	{
		string format = "{0:D" + valColumn + "}";
		string scoreValue = (paddingForZero) ? string.Format(format, valValue) : valValue.ToString();
		// The loop also stops at valColumn, so DispUnit, which has no bounds check, never indexes
		// past the last column.
		for (int i = 0; i < scoreValue.Length && i < valColumn; i ++)
		{
			int val = (valValue < 0 && flgShowEmpty) ? 10 : int.Parse(scoreValue.Substring(i,1));
			// Example: going from 09 to 10, position 1 becomes 0 while its neighbour went from 0
			// to 1, so it gets 10 and rolls through the wrap cell.
			if(val == 0 && i > 0)
			{
				int numCurrent = int.Parse(scoreValue.Substring(i - 1, 1));
				int numBack = (scoreValueForBack.Length > 0) ? int.Parse(scoreValueForBack.Substring(i - 1, 1)) : 0;
				if(numCurrent != numBack)
				{
					val = 10;
				}
			}
			// CalcUnit must come first: it sets the target and the rect that the following
			// DispUnit draws with.
			CalcUnit(i, valColumn, val,valValue);
			DispUnit(i, val);
		}
		// Kept for the next Disp's neighbour comparison; on the first Disp it is empty and
		// neighbours are compared with 0.
		scoreValueForBack = scoreValue;
		ResetInit();
	}

	public void CalcUnit(int location, int column, int number, long numberAll)
	{
		if((!flgShowEmpty && ((location < 0 || location > (column - 1)) ||(number < 0 || number > 9)))||
		   (flgShowEmpty && ((location < 0 || location > (column - 1)) ||(number < 0 || number > 10))))
		{
			return;
		}
		else
		{
			// Columns are spaced at frame width divided by column + 1, so with a width of 60 and 3
			// columns each step is 15.
			float buf = ( rectFrame.width / (column + 1)) * location;
			ArrayList list = numberList[location] as ArrayList;
            // The index is 1, the hyphen object, only when showEmpty is on and the value is 10;
            // otherwise it is 0, the digit object.
            var numberNoHyphen = flgShowEmpty && number == 10 ? 1 : 0;

            ROLL_NUM_TYPE rollType = (ROLL_NUM_TYPE)numberNoHyphen;
            RollNumberObj rollObj = list[(int)rollType] as RollNumberObj;

            rectTmp.x = rectFrame.x + buf;
            rectTmp.y = rectFrame.y;

			if (rollType == ROLL_NUM_TYPE.NUMBER)
			{
				rectTmp.width = valWidth;
				rectTmp.height = valHeight;
                // Only the digit object gets a new target; the hyphen object keeps its cell-0
                // window and is only repositioned.
                rollObj.SetNumber(number, numberAll);
			}
			else
			{
				rectTmp.width = valWidth;
				rectTmp.height = valHeight;
			}

            // The shared display settings and the scroll fineness are copied onto the chosen
            // object on each call, so changes here take effect on the next Disp.
            rollObj.offsetPosX = offsetPosX;
            rollObj.offsetPosY = offsetPosY;
            rollObj.animeFineness = animeFineness;
            rollObj.animeFinenessForAlpha = animeFinenessForAlpha;
            rollObj.alphaColor = alphaColor;
            rollObj.depth = depth;
            rollObj.animeFinenessForScroll = animeFinenessForScroll;
            rollObj.rect = rectTmp;
		}
	}

    public void DispUnit(int location, int number)
    {
        ArrayList list = numberList[location] as ArrayList;
        // It picks the same object as CalcUnit, with the same index rule, so the object that was
        // updated is the one drawn.
        var numberNoHyphen = flgShowEmpty && number == 10 ? 1 : 0;
        ROLL_NUM_TYPE rollType = (ROLL_NUM_TYPE)numberNoHyphen;
        RollNumberObj rollObj = list[(int)rollType] as RollNumberObj;
        rollObj.Disp();
    }

	public long number
	{
        set
        {
            valValue = value;
        }
        get { return valValue; }
	}
}
