/*
 * Shows one digit of a 3D counter by sliding the texture offset of its "Number" child over a strip
 * of eleven equal cells. Cell n is at offset 1 - (n + 1) / 11, and cell 10 sits at offset 0.
 * SetNumber picks the target cell and can move the current position so that the roll continues in
 * the direction the whole value moved. Update then eases the current offset toward the target a
 * fraction at a time on each frame. The hyphen child replaces the digit when showHyphen is set.
 */
using UnityEngine;


public class NumberEx : MonoBehaviour 
{
	public GameObject objNumber;
	public GameObject objHyphen;

	/// <summary>
	/// One cell is a digit's share of the texture: the strip is split into eleven cells, ten digits
	/// plus a wrap cell.
	/// </summary>
	private float valUnitHeight = 1.0f / 11.0f;
	private float valWorkCoordsY = 0.0f;
	private int valNumber = 0;
	private float valBackNumber = 0;
	private float valBackNumberForAll = 0;
	private bool flgShowHyphen = false;
	public int index;
	public float animeFinenessForScroll = 0;
	public bool scrollStep = false;

	void Start () 
	{
		// The prefab must have children named "Number" and "Hyphen"; both are found here before
		// any rendering is switched.
		objNumber = transform.FindChild("Number").gameObject;
		objHyphen = transform.FindChild("Hyphen").gameObject;
		// A showHyphen set before Start returns early because the children are still null, so it
		// is applied here instead.
		if (flgShowHyphen)
		{
			objNumber.renderer.enabled = false;
			objHyphen.renderer.enabled = true;
		}
		ResetForScroll();
	}

	void Update () 
	{
		// Target offset for the current cell; for digit 3 it is 1 - 4/11, about 0.636.
		float nextCoordsY = 1.0f - valUnitHeight * (valNumber + 1);
		// The divider is the fineness divided by Global.frameRateForAddCnt, floored at 1; with a
		// divider of 4, each frame covers a quarter of the remaining distance, and 1 jumps
		// straight to the target.
		float divider = animeFinenessForScroll == 0 ? 1 : (animeFinenessForScroll / Global.frameRateForAddCnt);
		if(divider <= 1)
		{
			divider = 1;
		}
		float calc = (nextCoordsY - valWorkCoordsY) / divider;
		valWorkCoordsY += calc;
		
        //ずれてくるので対応
        float valCoordsY = valWorkCoordsY;
        if(scrollStep)
        {
            // Snapping to whole cells keeps a partly moved offset from showing two half digits.
            valCoordsY = Mathf.Round((valWorkCoordsY / valUnitHeight)) * valUnitHeight;
        }
		objNumber.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, valCoordsY));
	}

	public void ResetForScroll()
	{
		float nextCoordsY = 1.0f - valUnitHeight * (valNumber + 1);
		valWorkCoordsY = nextCoordsY;
	}

	public void SetNumber(int numberUnit, long numberAll)
	{
		if(valNumber == numberUnit)
		{
			return;
		}

		valNumber = numberUnit;
		// Example of the wrap: going from 9 to 0 while the total rises stores 10, so the roll
		// moves one cell forward into cell 10. A following 1 is lower than 10, so the position
		// first jumps to cell 0 and then rolls to cell 1.
		if(numberAll >= valBackNumberForAll)
		{
			if (valNumber == 0 && valBackNumber > 0)
			{
					valNumber = 10;
			}
			if (valBackNumber > valNumber)
			{
				valWorkCoordsY = 1.0f - valUnitHeight;//0に行くのと逆方向に回転させる
			}
		}
		else if(numberAll < valBackNumberForAll)
		{
			// When the total falls but this digit rises, as in 0 becoming 9, the position jumps to
			// offset 0, cell 10, so the roll runs from that end.
			if(valNumber > valBackNumber)
			{
				valWorkCoordsY = 1.0f - valUnitHeight * 11;
			}
		}
		valBackNumber = valNumber;
		valBackNumberForAll = numberAll;
	}


	public bool showHyphen
	{
		set
		{
			if (flgShowHyphen == value) {
				return;
			}
			flgShowHyphen = value;
			if(objNumber == null || objHyphen == null)
			{
				return;
			}
			
			if (flgShowHyphen)
			{
				objNumber.renderer.enabled = false;
				objHyphen.renderer.enabled = true;
			}
			else
			{
				objNumber.renderer.enabled = true;
				objHyphen.renderer.enabled = false;
			}
		}
		get { return flgShowHyphen; }
	}
}
