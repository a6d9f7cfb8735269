/*
 * Builds a modal confirmation panel: a board sprite with an optional centred message, plus a row
 * or column of CustomButtons laid out from the board's rectangle. Callers set the offsets and the
 * inherited scale fields, call AddButton once per button, and then call Disp (board and buttons)
 * or DispBoard (board alone) every frame. The board sprite is created on the first draw and reused
 * after that. Per-frame state such as offsets, the lock flag and the disabled flag is copied down
 * to the sprite and buttons on each draw. pushedForButton reports whether any button was pushed
 * during the latest Disp.
 */
using UnityEngine;
using System;
using System.Collections;

public class ConfirmMenu : CommonBase
{
	private Sprite sprMainBoard;
	private string strResNameMainBoard;
	/// <summary>
	/// rectButton's x and y are relative to rectMain; its width and height are both the size of
	/// each button and the step between consecutive buttons.
	/// </summary>
	private Rect rectMain = new Rect(0, 0, 0, 0);
	private Rect rectButton = new Rect(0, 0, 0, 0);
	private bool flgHorizontal;
	private GUIStyle styleText;

	/// <summary>
	/// These start as the larger of the board and button sizes; AddButton later replaces the height
	/// with one that grows with the button count.
	/// </summary>
	private float valBoundingBoxW;
	private float valBoundingBoxH;

	private bool flgPushedButton;

	private ArrayList arrayButtons = new ArrayList();

	/// <summary>
	/// Called with 0 when a release of mouse button 0 lands outside the drawn board; only
	/// DispMainBoard checks for this, so DispBoard never fires it.
	/// </summary>
	public CommonBase.CallBackFunc delegatePushOutFrameFunc;
	public Vector2 offsetPosForText = new Vector2(0,0);
	public float offsetPosForHeight;
	public float offsetPosForWidth;

	public bool disabled;

	public ConfirmMenu(string resName, Rect rectM, Rect rectB, bool horizontal, string textMsg = null, GUIStyle textStyle = null)
	{
		strResNameMainBoard = resName;

		rectMain = rectM;
		rectButton = rectB;
		flgHorizontal = horizontal;
		text = textMsg;
		// Example: a 300x200 board and an 80x60 button give a box that starts 300 wide and 200
		// high.
		valBoundingBoxW = rectM.width > rectB.width ? rectM.width : rectB.width;
		valBoundingBoxH = rectM.height > rectB.height ? rectM.height : rectB.height;

		// Without a supplied style, the text is white and centred and uses the global message
		// font, or size 12 when that font is not set.
		if(textStyle == null)
		{
			styleText = new GUIStyle();
			GUIStyleState normal = new GUIStyleState();
			normal.textColor = new Color(1.0f,1.0f,1.0f,1.0f);
			styleText.normal = normal;
			styleText.alignment = TextAnchor.MiddleCenter;
			if(Global.fontForMessage != null)
			{
				styleText.font = Global.fontForMessage;
			}
			else
			{
				styleText.fontSize = 12;
			}
		}
		else
		{
			styleText = textStyle;
		}
	
	}
	
	
	// ボタン追加
	public void AddButton(int index, 
	                      string normalRes, string highlightRes, string selectRes, string disableRes,
	                      Vector2 ofsPos,
	                      string textMsg = null, GUIStyle textStyle = null,
	                      CommonBase.delegateUpdateForButton callbackUpdate = null)
	{
		// ボタン生成
		Rect recttmp = new Rect(0,0,0,0);
		// The real position is assigned further down, once the slot has been computed from the
		// current button count.
		CustomButton button = new CustomButton(recttmp);
		button.LoadRes(normalRes, highlightRes, selectRes, disableRes);
		button.index = index;
		// Pushes on every button go to the menu's inherited pushedCallBackFunc, and the button's
		// index tells them apart.
		button.pushedCallBackFunc = pushedCallBackFunc;
		button.text = textMsg;
		
		// The button is drawn once at alpha 0, its alpha animation is reset, and alpha is then set
		// to 1; DispMainBoard uses the same sequence for the board.
		button.animeFinenessForAlpha = 5.0f;
		button.alphaColor = 0.0f;
		
		button.Disp();
		button.ResetAnimeForAlpha();
		button.alphaColor = 1.0f;
		
		// アスペクト比
		button.scaleWidth = scaleWidth;
		// Scale values are copied at this point, so they must be set on the menu before AddButton;
		// later changes do not reach buttons already added.
		button.scaleHeight = scaleHeight;
		button.scaleWidthForText = scaleWidthForText;
		button.scaleHeightForText = scaleHeightForText;
		
		// The height set in the constructor is discarded here and recomputed from the button count
		// below.
		valBoundingBoxH = 0;
		
		// テキスト情報
		if(textStyle == null)
		{
			GUIStyle textstyle = new GUIStyle();
			GUIStyleState normal = new GUIStyleState();
			normal.textColor = new Color(1.0f,1.0f,1.0f,1.0f);
			textstyle.normal = normal;
			textstyle.alignment = TextAnchor.MiddleCenter;
			button.textStyle = textstyle;
			if(Global.fontForMessage != null)
			{
				textstyle.font = Global.fontForSelect;
			}
			else
			{
				textstyle.fontSize = 12;
			}
		}
		else
		{
			button.textStyle = textStyle;
		}
		// リストの段を決定
		float width = arrayButtons.Count;
		// Horizontal menus step each button right by one button width, and vertical menus step it
		// down by one button height; offsetPosForWidth, offsetPosForHeight and ofsPos are read
		// now, so they must be set before the call. Example: board x 100, button x 20, width 80,
		// second button (slot 1) and zero offsets give x = 200.
		if(flgHorizontal)
		{
			recttmp = new Rect(	rectMain.x + rectButton.x + (rectButton.width * width) + offsetPosForWidth + ofsPos.x,
			                   rectMain.y + rectButton.y + offsetPosForHeight + ofsPos.y,
			                   rectButton.width, rectButton.height);
		}
		else
		{
			recttmp = new Rect(rectMain.x + rectButton.x + offsetPosForWidth + ofsPos.x,
			                   rectMain.y + rectButton.y + (rectButton.height * width) + offsetPosForHeight + ofsPos.y,
			                   rectButton.width, rectButton.height);
		}
		button.rect = recttmp;
		
		ConfirmMenuForButton infoTmp = new ConfirmMenuForButton();
		infoTmp.button = button;
		infoTmp.callbackUpdate = callbackUpdate;
		// Each entry pairs the button with its optional per-frame update callback, which
		// DispButtons runs after drawing the button.
		arrayButtons.Add(infoTmp);
		
		// ボタンの数から全体の大きさを決定
		float ratioH = rectMain.height + (rectButton.height * arrayButtons.Count) + offsetPosForHeight;		
		if(valBoundingBoxH < ratioH)
		{
			valBoundingBoxH = ratioH;
		}
	}

	public void DispBoard()
	{
		// 枠のみ表示
		DisopOnlyBoard();
	}

	public void Disp()
	{
		DispMainBoard();
		DispButtons();
	}

	/// <summary>
	/// Draws the board without the fade setup, without the out-of-frame touch check and without the
	/// buttons, and copies alphaColor to the sprite on every call. Because sprMainBoard is created
	/// only once, whichever of this method and DispMainBoard runs first decides how the sprite is
	/// set up.
	/// </summary>
	private void DisopOnlyBoard()
	{
		// 枠組み表示
		if(strResNameMainBoard != null)
		{
			if(sprMainBoard == null)
			{
				sprMainBoard = new Sprite(strResNameMainBoard);
				
				sprMainBoard.scaleMode = ScaleMode.ScaleToFit;
				
				// アスペクト比
				sprMainBoard.scaleWidth = scaleWidth;
				sprMainBoard.scaleHeight = scaleHeight;
				sprMainBoard.scaleWidthForText = scaleWidthForText;
				sprMainBoard.scaleHeightForText = scaleHeightForText;
				
				// Rect, text style and text offset are fixed when the sprite is created; only the
				// offsets, the text and the alpha are refreshed on each frame.
				sprMainBoard.rect = rectMain;
				sprMainBoard.text = text;
				sprMainBoard.textStyle = styleText;
				sprMainBoard.scaleMode = ScaleMode.ScaleToFit;

				sprMainBoard.textOffsetPosition = textOffsetPosition;

				sprMainBoard.alphaColor = alphaColor;
			}

			if(sprMainBoard != null)
			{
				sprMainBoard.depth = 15000;
				
				sprMainBoard.offsetPosX = offsetPosX;
				sprMainBoard.offsetPosY = offsetPosY;

				sprMainBoard.text = text;

				sprMainBoard.alphaColor = alphaColor;

				sprMainBoard.Disp();
			}
		}
	}

	private void DispMainBoard()
	{
		// 枠組み表示
		if(strResNameMainBoard != null)
		{
			if(sprMainBoard == null)
			{
				sprMainBoard = new Sprite(strResNameMainBoard);
				
				sprMainBoard.scaleMode = ScaleMode.ScaleToFit;
				
				// アスペクト比
				sprMainBoard.scaleWidth = scaleWidth;
				sprMainBoard.scaleHeight = scaleHeight;
				sprMainBoard.scaleWidthForText = scaleWidthForText;
				sprMainBoard.scaleHeightForText = scaleHeightForText;
				
				sprMainBoard.rect = rectMain;
				sprMainBoard.text = text;
				sprMainBoard.textStyle = styleText;
				sprMainBoard.scaleMode = ScaleMode.ScaleToFit;

				sprMainBoard.textOffsetPosition = textOffsetPosition;

				sprMainBoard.animeFinenessForAlpha = 5.0f;
				sprMainBoard.alphaColor = 0.0f;

				sprMainBoard.ResetAnimeForAlpha();
				sprMainBoard.alphaColor = 1.0f;
			}
			
			if(sprMainBoard != null)
			{
				// This is the same depth, 15000, that DispButtons gives the buttons.
				sprMainBoard.depth = 15000;
				
				sprMainBoard.offsetPosX = offsetPosX;
				sprMainBoard.offsetPosY = offsetPosY;

				sprMainBoard.text = text;

				sprMainBoard.Disp();

				// 枠外をタッチ
				if(delegatePushOutFrameFunc != null)
				{
					// Checked on every frame the board is drawn: a left-button release strictly
					// outside rectWork fires the callback, while a release exactly on the edge
					// counts as inside.
					if(Input.GetMouseButtonUp(0))
					{
						Vector2 posTouch = GetTouchPosition();
						
						// 枠外タッチ
						if( posTouch.x < sprMainBoard.rectWork.x ||
						   posTouch.y < sprMainBoard.rectWork.y ||
						   posTouch.x > sprMainBoard.rectWork.x + sprMainBoard.rectWork.width ||
						   posTouch.y > sprMainBoard.rectWork.y + sprMainBoard.rectWork.height)
							
						{
							delegatePushOutFrameFunc(0);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies the menu's offsets, depth, lock flag, disabled flag and first-push delegate into
	/// every button on each call, so changes made on the menu take effect at the next Disp.
	/// </summary>
	private void DispButtons()
	{
		// ボタン表示
		
		int index = 0;
		
		// 押されたかどうかのフラグを下す
		flgPushedButton = false;
		
		
		// The flag is cleared before this loop, so pushedForButton is true only if some button
		// reported IsPush during this call; with no buttons it stays false.
		foreach(ConfirmMenuForButton infoTmp in arrayButtons)
		{
			CustomButton button = infoTmp.button;
			
			button.offsetPosX = offsetPosX;
			button.offsetPosY = offsetPosY;

			button.depth = 15000;

			button.delegateFirstPushedFunc = delegateFirstPushedFunc;
			
			button.selectLocked = selectLocked;
			button.disabled = disabled;
			
			button.Disp();
			
			if(button.IsPush())
			{
				// 押されたかを保存
				flgPushedButton = true;
			}
			
			// The update callback runs after Disp and IsPush, so it sees the button's state for
			// the current frame.
			if(infoTmp.callbackUpdate != null)
			{
				infoTmp.callbackUpdate(button);
			}
			
			index++;
		}
	}

	/// <summary>
	/// Returns false until a first draw has created the board sprite.
	/// </summary>
	public bool IsAnime()
	{
		if(sprMainBoard != null)
		{
			return sprMainBoard.IsAnimeForAlpha();
		}
		
		return false;
	}

	// プロパティ
	public float boundingBoxWidth
	{
		get { return valBoundingBoxW; }
	}
	public float boundingBoxHeight
	{
		get { return valBoundingBoxH; }
	}
	/// <summary>
	/// Updated only by Disp; DispBoard leaves it unchanged.
	/// </summary>
	public bool pushedForButton
	{
		get { return flgPushedButton; }
	}
}
