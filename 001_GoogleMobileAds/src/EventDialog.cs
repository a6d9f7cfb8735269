/*
 * Builds a framed dialog from up to three sprites and draws them as one unit. The constructor
 * makes a main sprite with no resource that holds the slide-in animation settings, a sprite from
 * resName covering the whole frame, and, when resNameSub is given, a smaller content sprite inside
 * it. All of them start one screen height above their rest position. Each Disp call copies the
 * offset, animation and alpha state inherited from CommonBase onto every sprite before drawing,
 * and IsPushForParent hit-tests the frame.
 */
using UnityEngine;
using System.Collections;

public class EventDialog : CommonBase {

	public float ratioWidth;															//拡縮用定数(横)
	public float ratioHeight;															//拡縮用定数(縦)
	
	private Rect rectFrame = new Rect();												//枠の位置とサイズ
	private ArrayList arraySprite = new ArrayList();									//スプライトの配列
	public Sprite spriteMain;															//他所で値を変更したいので保持
	public Sprite spriteReference;														//他所で値を変更したいので保持

	public EventDialog(Rect frame, string resName, string resNameSub) {
		ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);
		
		rectFrame = frame;
		Sprite sprite = null;
		
		float x = 0;
		float y = 0;
		float marginX = 0;
		float marginY = 0;
		float imgWidth = 0;
		float imgHeight = 0;
		
		//メインスプライト生成
		sprite = new Sprite(null);
		sprite.rect = new Rect(rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height);
		sprite.scaleMode = ScaleMode.StretchToFill;
		sprite.animeFineness = 20f;
		sprite.animeFinenessForAlpha = 20f;
		//画面外の位置からアニメーションに設定
		sprite.offsetPosY = -Screen.height;
		sprite.ResetAnimeForPos();
		sprite.text = string.Empty;
		spriteMain = sprite;
		
		//影スプライト生成
		sprite = new Sprite(resName);
		sprite.rect = new Rect(rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height);
		sprite.scaleMode = ScaleMode.StretchToFill;
		// Copying the main sprite's start offset makes every layer begin the slide from the same
		// place, so they arrive together.
		sprite.offsetPosY = spriteMain.offsetPosY;
		sprite.ResetAnimeForPos();
		arraySprite.Add(sprite);
		spriteReference = sprite;
		
		if (!string.IsNullOrEmpty(resNameSub)) {
			//中身スプライト生成
			imgWidth = 250f*ratioWidth;
			imgHeight = 260f*ratioHeight;
			
			// Centres a scaled 250x260 box in the frame and moves it 30 down; with both ratios at
			// 1 and a frame of (0,0,400,400), x is 75, y is 70 and the final rect is
			// (75,100,250,260).
			x = (rectFrame.width -imgWidth)/2f + rectFrame.x;
			y = (rectFrame.height -imgHeight)/2f + rectFrame.y;
			marginX = 0f;
			marginY = 30f*ratioHeight;
			sprite = new Sprite(resNameSub);
			sprite.rect = new Rect(x+marginX, y+marginY, imgWidth, imgHeight);
			sprite.scaleMode = ScaleMode.StretchToFill;
			sprite.offsetPosY = spriteMain.offsetPosY;
			sprite.ResetAnimeForPos();
			arraySprite.Add(sprite);
		}
	}
	
	public void Disp() {
		spriteMain.offsetPosX = offsetPosX;
		spriteMain.offsetPosY = offsetPosY;
		spriteMain.animeFineness = animeFineness;
		spriteMain.animeFinenessForAlpha = animeFinenessForAlpha;
		spriteMain.alphaColor = alphaColor;
		spriteMain.Disp();
		foreach (Sprite sprite in arraySprite) {
			sprite.offsetPosX = offsetPosX;
			sprite.offsetPosY = offsetPosY;
			sprite.animeFineness = animeFineness;
			sprite.animeFinenessForAlpha = animeFinenessForAlpha;
			sprite.alphaColor = alphaColor;
			// The list sprites also take the inherited depth.
			sprite.depth = depth;
			sprite.Disp();
		}
	}
	
	public bool IsPushForParent() {
		// The hit area is the whole frame, read through the rect property.
		UpdatePush(rect, 1);
		return IsPush();
	}
	
	public Rect rect {
		get {
			return rectFrame;
		}
		set {
			// A new value moves only the push area; the sprite rects set in the constructor stay
			// where they were.
			rectFrame = value;
		}
	}
}
