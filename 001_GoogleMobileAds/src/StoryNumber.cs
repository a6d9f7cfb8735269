using UnityEngine;

/// <summary>
/// ストーリー達成率の数字（3桁、ゼロ埋めなし）。初回のDispで作って使い回す
/// </summary>
public class StoryNumber : CommonBase
{
	private NumberString numberString;
	private Rect rectFrame;
	private int valNumber;

	public StoryNumber(Rect frame)
	{
		rectFrame = frame;
	}

	public void Disp()
	{
		if (numberString == null) {
			// 枠を4等分して3桁を置く
			numberString = new NumberString("03_story_no_", 3, rectFrame.width / 4.0f, rectFrame.height, rectFrame, false);
			numberString.paddingForZero = false;
		}
		numberString.offsetPosX = offsetPosX;
		numberString.offsetPosY = offsetPosY;
		numberString.number = valNumber;
		numberString.depth = depth;
		numberString.Disp();
	}

	public int number
	{
		set { valNumber = value; }
		get { return valNumber; }
	}
}
