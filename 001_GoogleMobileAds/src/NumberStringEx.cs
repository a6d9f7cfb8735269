/*
 * Keeps a row of NumberEx digit objects, spawned by InitNumber, in step with a non-negative value.
 * InitNumber must run first: it creates and spaces the digits and sets stringMax, and Update does
 * nothing while stringMax is 0. Update acts only when the value differs from the one last handled.
 * It then formats the value, flags zeros whose left neighbour changed with the wrap value 10, and
 * passes each digit and the whole value to the matching NumberEx, which animates the roll.
 */
using UnityEngine;
using System.Collections;


public class NumberStringEx : MonoBehaviour
{
	public ArrayList arrayNumber = new ArrayList();
	
	private long valNumber = 0;
	private bool flgShowHyphen = false;

	public int stringMax = 0;
	public float animeFinenessForScroll = 0;
	public string resName;
    public bool paddingForZero = true;
    public bool show = true;


	private string scoreValueForBack = string.Empty;
	/// <summary>
	/// Starts at -1, so the first Update after InitNumber always pushes the digits, even for 0.
	/// </summary>
	private long valNumberBack = -1;

	void Start () 
	{
	}

	void Update () 
	{
		if(stringMax == 0)
		{
			return;
		}

		if(valNumber == valNumberBack)
		{
			return;
		}
		valNumberBack = valNumber;

		string format = "{0:D" + stringMax + "}";// D4 ... D99
		string scoreValue = paddingForZero ? string.Format(format, number) : number.ToString();
		
		for (int i = 0; i < scoreValue.Length; i ++)
		{
			int val = (number < 0) ? 10 : int.Parse(scoreValue.Substring(i,1));
			// Example: from 19 to 20, position 1 is 0 and its left neighbour went from 1 to 2, so
			// it gets 10 and rolls forward through the wrap cell rather than back to 0.
			if(val == 0 && i > 0)
			{
				int numCurrent = int.Parse(scoreValue.Substring(i - 1, 1));
				// On the first update there is no earlier string, so the left neighbour is
				// compared with 0.
				int numBack = (scoreValueForBack.Length > 0) ? int.Parse(scoreValueForBack.Substring(i - 1, 1)) : 0;
				if(numCurrent != numBack)
				{
					val = 10;
				}
			}

			NumberEx numberEx;
			// The ArrayList indexer throws when the string has more characters than spawned
			// digits, as an unpadded value longer than max would; the error is logged and the rest
			// of this update is dropped.
			try
			{
				numberEx = arrayNumber[i] as NumberEx;
			}
			catch (System.Exception e)
			{
				Debug.LogError("NumberStringEx:"+e.Message+":"+i);
				return;
			}
			// While Global.fadeInLock is set the fineness is 0, so every digit jumps straight to
			// its target.
			numberEx.animeFinenessForScroll = (Global.fadeInLock) ? 0 : animeFinenessForScroll;
			numberEx.SetNumber(val, number);
		}
		scoreValueForBack = scoreValue;
	}

	public void InitNumber(Vector3 pos, Vector3 scale,  float width = 6, int max = 4 , bool scrollStep = false, bool camLock = false)
	{
		// The width is split into max slots and each digit sits at a slot's centre: width 6 and
		// max 4 give centres 2.25 and 0.75 either side of pos.x.
		float half = width / 2.0f;
		float unit = width / max;
		float startX = pos.x - half;

		for(float i = 0 ; i < max ; i ++)
		{
			float tmp = unit * i + (unit / 2);
			AddNumber((int)i, new Vector3(tmp + startX,pos.y,pos.z), scale, scrollStep, camLock);
		}
		stringMax = max;
	}

	public NumberEx AddNumber(int index, Vector3 pos, Vector3 scale, bool scrollStep, bool camLock = false)
	{
		// resName must name a Resources prefab that has a NumberEx component, or the cast below
		// fails.
		GameObject objUnit = (GameObject)Resources.Load(resName);
		GameObject obj = null;
        NumberEx numberEx = null;
		
		obj = (GameObject)Instantiate(objUnit, pos, Quaternion.identity);
		obj.name = "NumberEx" + index;
		obj.transform.localScale = scale;
		if(camLock)
		{
			// With camLock the digit first faces the object named "Main Camera" and is then turned
			// 180 degrees about Y.
			obj.transform.LookAt(GameObject.Find("Main Camera").gameObject.transform);
			obj.transform.Rotate(new Vector3(0,180,0));
		}
        numberEx = (NumberEx)obj.GetComponent("NumberEx");
        // Index is the count before adding, so digits are numbered from 0 in the order they were
        // added.
        numberEx.index = arrayNumber.Count;
		numberEx.transform.parent = transform;
		numberEx.scrollStep = scrollStep;
		arrayNumber.Add(numberEx);
		return numberEx;
	}

	public bool showHyphen
	{
		set
		{
			if (flgShowHyphen == value) {
				return;
			}
			flgShowHyphen = value;

			foreach (NumberEx innerNum in arrayNumber)
			{
				innerNum.showHyphen = flgShowHyphen;
			}
		}
		get { return flgShowHyphen; }
	}

	public long number
	{
		set
		{
			valNumber = value;
			// Negative values are clamped to 0, so no digit is ever driven by a negative value.
			if (valNumber < 0)
			{
				valNumber = 0;
			}
		}
		get { return valNumber; }
	}
}
