/*
 * Draws a digit row whose frame is moved, when it is set up, to honour left, centre or right
 * alignment. SetPattern stores the layout, has AdjustRect shrink and shift rectFrame to the row's
 * total length, and then builds ten digit sprites per column, plus a hyphen when showEmpty is set.
 * Disp formats the value and draws each character's sprite at a fixed step from the adjusted
 * frame's left edge. The alignment is worked out only in SetPattern, so a number changed later is
 * not realigned.
 */
using UnityEngine;
using System.Collections;


public class ShakeCount : CommonBase
{
	public enum Alignment
	{
		Left,
		Center,
		Right,
	}
	
	private ArrayList 	numberList;
	private Rect rectFrame = new Rect(0,0,100,50);
	private Rect rectTmp = new Rect(0,0,0,0);
	private int valColumn = 10;
	private float valWidth;
	private float valHeight;
	private long valValue = 1234567890;
	private bool flgShowEmpty;
	private float valCharGap;
	private Alignment valAlignment;
	public bool paddingForZero = true;
	
	public ShakeCount(string key, int number, Alignment align, int column, float charGap, float width, float height
	                    , Rect rect, bool padding, bool showEmpty = false)
	{
		// The value and padding flag must be stored before SetPattern, because AdjustRect measures
		// the row from them.
		valValue = number;
		paddingForZero = padding;
		SetPattern(key, align, column, charGap, width,height,rect, showEmpty);
	}
	
	/// <summary>
	/// Total row length is the digit widths plus one gap between each pair, e.g. 3 columns of width
	/// 20 with gap 4 give 60 + 8 = 68. Unpadded, the count of characters in the value is used in
	/// place of the column count.
	/// </summary>
	private float GetTotalLen()
	{
		if (paddingForZero)
		{
			return valWidth * valColumn + (valColumn -1) * valCharGap;
		}
		else
		{
			// 実桁数
			int ln = valValue.ToString().Length;
			if (ln == 0)
			{
				return 0;
			}
			else
			{
				Debug.LogError("GetTotalLen :" + ln + " : " + valWidth + " : " + valCharGap);
				return valWidth * ln + (ln - 1 ) * valCharGap;
			}
		}
	}
	
	private void AdjustRect()
	{
		Debug.LogError("AdjustRect Begin:" + rectFrame.x);
		// A left-aligned row keeps the frame exactly as given.
		if (valAlignment == Alignment.Left)
		{
			return;
		}
		
		float totalLen = GetTotalLen();
		
		if (valAlignment == Alignment.Right)
		{
			Debug.LogError("AdjustRect Middle:" + rectFrame.x + " : " + rectFrame.width + " : " + totalLen);
			// Right alignment: a frame at x 100 and 200 wide with a row length of 68 becomes x
			// 232, width 68.
			rectFrame.x = rectFrame.x + rectFrame.width - totalLen;
			rectFrame.width = totalLen;
			Debug.LogError("AdjustRect End:" + rectFrame.x + " : "+ totalLen);
		}
		else if (valAlignment == Alignment.Center)
		{
			// Centre alignment: the same frame becomes x 166, width 68, the row's midpoint
			// matching the frame's.
			rectFrame.x = rectFrame.x + rectFrame.width / 2 - totalLen / 2;
			rectFrame.width = totalLen;
		}
	}
	
	public void SetPattern(string key, Alignment align, int column, float charGap, float width, float height , Rect rect, bool showEmpty = false)
	{
		valAlignment = align;
		numberList = new ArrayList();
		valWidth = width;
		valHeight = height;
		rectFrame = rect;
		valColumn = column;
		valCharGap = charGap;
		flgShowEmpty = showEmpty;

		AdjustRect();
		
		for (int i = 0; i < valColumn; i++) 
		{
			ArrayList tmpList = new ArrayList();
			for(int j = 0 ; j <= 9 ; j++)
			{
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
	
	/// <summary>
	/// With padding on, the value is padded to the column count; 42 in 4 columns is "0042".
	/// </summary>
	private string GetDispString()
	{
		string format = "{0:D" + valColumn + "}";
		string scoreValue = paddingForZero ? string.Format(format, valValue) : valValue.ToString();
		return scoreValue;
	}
	
	public void Disp()
	{
		string scoreValue = GetDispString();
		
		for (int i = 0; i < scoreValue.Length; i ++)
		{
			// With showEmpty on, a negative value shows the hyphen sprite, index 10, in every
			// position.
			int val = (valValue < 0 && flgShowEmpty) ? 10 : int.Parse(scoreValue.Substring(i,1));
			DispUnit(i, valColumn, val);
		}
		ResetInit();
	}
	
	public void DispUnit(int location, int column, int number)
	{
		// Each character moves one digit width to the right of the previous one, starting at the
		// adjusted frame's left edge.
		float buf = valWidth * location;
		
		// Neither the column nor the sprite index is checked here, so Disp must pass a location
		// below the column count and an index within the set.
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
	
	
	/// <summary>
	/// Resets every sprite in every column, drawn or not.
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
