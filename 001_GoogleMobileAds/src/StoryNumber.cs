/*
 * Wraps a three-digit NumberString, with each digit a quarter of the frame width (a 200-wide frame
 * gives 50 per digit).
 */
using UnityEngine;

/// <summary>
/// ストーリー達成率の数字（3桁、ゼロ埋めなし）
/// </summary>
public class StoryNumber : CommonBase
{
	private NumberString numberString;

	public StoryNumber(Rect frame)
	{
		// 枠を4等分して3桁を置く
		numberString = new NumberString("03_story_no_", 3, frame.width / 4.0f, frame.height, frame, false);
		numberString.paddingForZero = false;
	}

	public void Disp()
	{
		// Copied on each call so the digits follow this object's current depth.
		numberString.depth = depth;
		numberString.Disp();
	}

	public int number
	{
		set { numberString.number = value; }
		get { return (int)numberString.number; }
	}
}
