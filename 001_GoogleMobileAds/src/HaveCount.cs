/*
 * Draws a coin count as a rolling three-digit number over a coin label sprite. The constructor
 * scales every size by the screen ratios from Global and places the number strip inside the frame.
 * Disp copies the current offsets, value and depth into both parts, then draws the number before
 * the label.
 */
using UnityEngine;

public class HaveCount : CommonBase {
	
	private RollNumberString numberString;
	private Sprite sprLabel;

	// 可変引数
	
	private	long valNumber = 888;
	
	// 定数
	
	private float	ratioWidth = 1f;
	private float	ratioHeight = 1f;

	// 各種変数
	
	private	Rect	rectFrame = new Rect();
	
	public HaveCount(Rect frame) {

		ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);
		
		rectFrame = frame;

		float		width = 0f;
		float		height = 0f;
		float		posX = 0f;
		float		posY = 0f;
		
		// numberString
		
		float		marginNumStrW = 10f * ratioWidth;
		// Each digit is 90% of a 36×50 base, scaled per axis. With ratios of 1, a digit is 32.4
		// wide and the three-digit strip is (32.4+10)×3 = 127.2 wide.
		width = 36f * ratioWidth * 0.9f;
		height = 50f * ratioHeight * 0.9f;
		posX = 06f * ratioWidth;
		posY = 35f * ratioHeight;
		

		// 何利きに

		int		disLen = 3;
		float		totalW = (width + marginNumStrW) * disLen;
		
		Rect		rectNS = new Rect(
		rectFrame.x + posX,
		rectFrame.y - 3f * ratioHeight + posY,
		totalW,
		height);

		numberString = new RollNumberString(
			"01main_coin_no_",
			disLen, 
			width, 
			height,
			rectNS,
			false);
			
		numberString.paddingForZero = true;
		numberString.animeFinenessForScroll = 50f;
		
		// sprLabel
		
		width = rectFrame.width;
		height = rectFrame.height;
		posX = 0f;
		posY = 0f;
		
		sprLabel = new Sprite("Texture/MainGame/01main_coin");
		sprLabel.rect = new Rect(
			rectFrame.x + posX, 
			rectFrame.y + posY, 
			width, 
			height);
		sprLabel.scaleMode = ScaleMode.StretchToFill;
	}
	
	public void Disp()
	{
		numberString.offsetPosX = offsetPosX;
		numberString.offsetPosY = offsetPosY;
		numberString.number = valNumber;
		// Keeps the number's depth 100 above the label's.
		numberString.depth = depth + 100;
		
		numberString.Disp();
		
		sprLabel.offsetPosX = offsetPosX;
		sprLabel.offsetPosY = offsetPosY;
		sprLabel.depth = depth;
		
		sprLabel.Disp();
	}
	

	/// <summary>
	/// The value is only stored here; the rolling display takes it up on the next Disp.
	/// </summary>
	public	long number {
		get {return (valNumber);}
		set {valNumber = value;}
	}

	public	Rect rect {
		get {return (rectFrame);}
		set {rectFrame = value;}
	}
}
