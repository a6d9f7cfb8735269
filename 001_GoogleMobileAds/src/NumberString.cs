/*
 * Draws a fixed number of digit columns from per-column sprite sets: for each column, one sprite
 * per digit 0 to 9, plus a hyphen sprite when showEmpty is set. SetPattern builds those sets and
 * stores the layout. Disp formats the value, optionally zero-padded to the column count, and for
 * each character hands a column and a sprite index to DispUnit. DispUnit places the chosen sprite
 * inside the frame, copies the shared display settings from this object onto it, and draws it.
 */
using UnityEngine;
using System.Collections;


public class NumberString : CommonBase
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

	public NumberString(string key, int column, float width, float height, Rect rect, bool showEmpty = false)
	{
		SetPattern(key,column,width,height,rect, showEmpty);
	}

	public void SetPattern(string key,int column,float width, float height , Rect rect, bool showEmpty = false)
	{
		// Calling SetPattern again replaces every sprite set with new ones built for the new key
		// and column count.
		numberList = new ArrayList();
		valWidth = width;
		valHeight = height;
		rectFrame = rect;
		valColumn = column;
		flgShowEmpty = showEmpty;

		for (int i = 0; i < valColumn; i++) 
		{
			ArrayList tmpList = new ArrayList();
			for(int j = 0 ; j <= 9 ; j++)
			{
				// Sprite paths are the common base, the key and the digit, so the key must have
				// resources for 0 to 9 and, with showEmpty, for "hyphen".
				string strPath = ResList_Common.Path_NumberString_Base+key+j;
				Sprite spr = new Sprite(strPath);
				spr.scaleMode = ScaleMode.StretchToFill;
				tmpList.Add(spr);
			}
			if(showEmpty)
			{
				string strPath = ResList_Common.Path_NumberString_Base+key+"hyphen";
				Sprite spr = new Sprite(strPath);
				spr.scaleMode = ScaleMode.StretchToFill;
				tmpList.Add(spr);
			}
			numberList.Add(tmpList);
		}
	}

	public void Disp()
	{
		// The column count becomes the pad width: with 5 columns the format is "{0:D5}", so 42
		// becomes "00042".
		string format = "{0:D" + valColumn + "}";
		string scoreValue = paddingForZero ? string.Format(format, valValue) : valValue.ToString();
		
		for (int i = 0; i < scoreValue.Length; i ++)
		{
			// When showEmpty is on, a negative value shows the hyphen, index 10, in every position
			// instead of its digits.
			int val = (valValue < 0 && flgShowEmpty) ? 10 : int.Parse(scoreValue.Substring(i,1));
            DispUnit(i, valColumn, val);
        }
        ResetInit();
    }

    public void DispUnit(int location, int column, int number)
    {
        // Positions past the last column are skipped, and so are sprite indexes the column set
        // lacks, so longer strings lose their trailing characters. Index 10 passes only with
        // showEmpty.
        if ((!flgShowEmpty && ((location < 0 || location > (column - 1)) || (number < 0 || number > 9))) ||
            (flgShowEmpty && ((location < 0 || location > (column - 1)) || (number < 0 || number > 10))))
        {
            return;
        }
        else
        {
            // The frame width is split into column + 1 equal steps; with a width of 50 and 2
            // columns, column 1 starts 16.67 from the left. The digit width itself comes from
            // valWidth.
            float buf = (rectFrame.width / (column + 1)) * location;
            ArrayList list = numberList[location] as ArrayList;
            rectTmp.x = rectFrame.x + buf;
            rectTmp.y = rectFrame.y;
            rectTmp.width = valWidth;
            rectTmp.height = valHeight;
            Sprite spr = list[number] as Sprite;
            spr.offsetPosX = offsetPosX;
            spr.offsetPosY = offsetPosY;
            spr.animeFineness = animeFineness;
            spr.animeFinenessForAlpha = animeFinenessForAlpha;
            spr.alphaColor = alphaColor;
            spr.scaleWidth = scaleWidth;
            spr.scaleHeight = scaleHeight;
            spr.rect = rectTmp;
            spr.depth = depth;
            spr.Disp();
        }
    }

    /// <summary>
    /// Every sprite in every column is reset, including those not drawn on the last Disp.
    /// </summary>
    public void ResetAnimeForPos()
    {
        foreach (ArrayList innerObj in numberList)
        {
            foreach (Sprite innerSpr in innerObj)
            {
                innerSpr.ResetAnimeForPos();
            }
        }
    }

	public long number
	{
        set { valValue = value; }    
        get { return valValue; }
	}
}
