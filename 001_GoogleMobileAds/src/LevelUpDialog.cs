/*
 * Builds a level-up dialog from one background image plus up to two overlay images picked from the
 * bonus arguments, all placed inside a given frame. The constructor starts every sprite one screen
 * width to the right. Disp then copies the dialog's inherited offset, animation fineness, alpha
 * and depth onto each child every call, so moving or fading the dialog moves and fades all its
 * parts together. Press checks use either the frame rectangle or a caller-supplied one.
 */
using UnityEngine;
using System.Collections;

// LevelUPダイアログクラス
public class LevelUpDialog: CommonBase
{
    /// <summary>
    /// Disp draws this only when it is non-null, and it is layered above the images.
    /// </summary>
    NumberString numberString;
    public float ratioWidth;
    public float ratioHeight;

    public Sprite spriteMain;
    public Sprite spriteReference;

	Rect rectFrame=new Rect();
	ArrayList arraySprite=new ArrayList();

    public LevelUpDialog(Rect frame,int addHaveCoinMax=0,int delRecCoinTick=0,int addSlotChargeCnt=0,int addCollection=0)
    {
        // These ratios scale the layout sizes below to the current screen.
        ratioWidth  =Global.GetWidthOfScreenRatio(true);
        ratioHeight =Global.GetHeightOfScreenRatio(true);

		rectFrame=frame;

		Sprite		sprite		=null;

		float		frameX		=0;
		float		frameY		=0;


		float		offsetX		=0;
		float		offsetY		=0;


		float		frameWidth	=0;
		float		frameHeight	=0;


		// メイン
		sprite					=new Sprite(null);
		sprite.rect				=new Rect(rectFrame.x,rectFrame.y,rectFrame.width,rectFrame.height);
		sprite.scaleMode		=ScaleMode.StretchToFill;
		sprite.animeFineness	=20;
		sprite.animeFinenessForAlpha=20;
		// The dialog starts shifted right by a full screen width, and every overlay copies this
		// offset so all images share the same starting point.
		sprite.offsetPosX		=Screen.width;
		sprite.ResetAnimeForPos();
		sprite.text				=string.Empty;
		
		spriteMain				=sprite;

		// ダミー
		sprite					=new Sprite("Texture/MainGame/01main_levelup_nerv");
		sprite.rect				=new Rect(rectFrame.x,rectFrame.y,rectFrame.width,rectFrame.height);
		sprite.scaleMode		=ScaleMode.StretchToFill;
		sprite.offsetPosX		=spriteMain.offsetPosX;
		sprite.ResetAnimeForPos();
		arraySprite.Add(sprite);

		// This is the full-frame background image. spriteMain has no texture and only carries the
		// shared animation state.
		spriteReference			=sprite;	// 基準とする画像

		// At most one of the first three bonuses gets an image, checked in this order:
		// addHaveCoinMax, then delRecCoinTick, then addSlotChargeCnt. addCollection is checked on
		// its own below.
		if(addHaveCoinMax>0 )
		{
			frameWidth			=524*ratioWidth;
			frameHeight			=50*ratioHeight;
			
			// The strip is centred in the frame. For example, with a 1000-wide frame at x=0 and
			// ratioWidth 1, frameWidth is 524 and frameX is (1000-524)/2 = 238.
			frameX				=(rectFrame.width-frameWidth)/2+rectFrame.x;
			frameY				=(rectFrame.height-frameHeight)/2+rectFrame.y;
			
			offsetX				=0*ratioWidth;
			// The strip sits 80 scaled units above the frame's centre line.
			offsetY				=-80*ratioHeight;
			
			sprite				=new Sprite("Texture/MainGame/01main_levelup_01");
			sprite.rect			=new Rect(frameX+offsetX,frameY+offsetY,frameWidth,frameHeight);
			sprite.scaleMode	=ScaleMode.StretchToFill;
			sprite.offsetPosX	=spriteMain.offsetPosX;
			sprite.ResetAnimeForPos();
			arraySprite.Add(sprite);
		}
		else if(delRecCoinTick>0 )
		{
			frameWidth			=524*ratioWidth;
			frameHeight			=50*ratioHeight;
			
			frameX				=(rectFrame.width-frameWidth)/2+rectFrame.x;
			frameY				=(rectFrame.height-frameHeight)/2+rectFrame.y;
			
			offsetX				=0*ratioWidth;
			offsetY				=-80*ratioHeight;
			
			string filename="Texture/MainGame/01main_levelup_02";		// コインフィーバー時間延長
			// A value of exactly 1 selects image 03, and any other positive value keeps image 02.
			if(delRecCoinTick==1)
			{
				filename="Texture/MainGame/01main_levelup_03";			// コインフィーバー発動間隔短縮
			}
			sprite				=new Sprite(filename);
			sprite.rect			=new Rect(frameX+offsetX,frameY+offsetY,frameWidth,frameHeight);
			sprite.scaleMode	=ScaleMode.StretchToFill;
			sprite.offsetPosX	=spriteMain.offsetPosX;
			sprite.ResetAnimeForPos();
			arraySprite.Add(sprite);
		}
		else if(addSlotChargeCnt>0 )
		{
			frameWidth			=524*ratioWidth;
			frameHeight			=50*ratioHeight;
			
			frameX				=(rectFrame.width-frameWidth)/2+rectFrame.x;
			frameY				=(rectFrame.height-frameHeight)/2+rectFrame.y;
			
			offsetX				=0*ratioWidth;
			offsetY				=-80*ratioHeight;
			
			sprite				=new Sprite("Texture/MainGame/01main_levelup_04");
			sprite.rect			=new Rect(frameX+offsetX,frameY+offsetY,frameWidth,frameHeight);
			sprite.scaleMode	=ScaleMode.StretchToFill;
			sprite.offsetPosX	=spriteMain.offsetPosX;
			sprite.ResetAnimeForPos();
			arraySprite.Add(sprite);
		}

		if(addCollection>0 )
		{
			frameWidth			=524*ratioWidth;
			frameHeight			=50*ratioHeight;
			
			frameX				=(rectFrame.width-frameWidth)/2+rectFrame.x;
			frameY				=(rectFrame.height-frameHeight)/2+rectFrame.y;
			
			offsetX				=0*ratioWidth;
			// At -30 this strip sits 50 units below the -80 strip, which equals frameHeight, so
			// when both are shown they stack edge to edge.
			offsetY				=-30*ratioHeight;
			
			sprite				=new Sprite("Texture/MainGame/01main_levelup_05");
			sprite.rect			=new Rect(frameX+offsetX,frameY+offsetY,frameWidth,frameHeight);
			sprite.scaleMode	=ScaleMode.StretchToFill;
			sprite.offsetPosX	=spriteMain.offsetPosX;
			sprite.ResetAnimeForPos();
			arraySprite.Add(sprite);
		}
    }

    // 表示
    public void Disp()
    {
		// メイン
		spriteMain.offsetPosX				=offsetPosX;
		// Children take the dialog's values on every call, so an animation driven on the dialog
		// applies to all parts.
		spriteMain.offsetPosY				=offsetPosY;
		spriteMain.animeFineness			=animeFineness;		
		spriteMain.animeFinenessForAlpha	=animeFinenessForAlpha;
		spriteMain.alphaColor				=alphaColor;
		spriteMain.Disp();
		
		
		// 詳細
		if(numberString!=null ) 
		{
			numberString.offsetPosX				=offsetPosX;
			numberString.offsetPosY				=offsetPosY;
			numberString.animeFineness			=animeFineness;		
			numberString.animeFinenessForAlpha	=animeFinenessForAlpha;
			numberString.alphaColor				=alphaColor;
			numberString.Disp();
			// The depth is set after Disp, so a changed depth only takes effect on the next call.
			numberString.depth					=depth+100;
		}

		foreach(Sprite sprite in arraySprite)
		{
			sprite.offsetPosX				=offsetPosX;
			sprite.offsetPosY				=offsetPosY;
			sprite.animeFineness			=animeFineness;		
			sprite.animeFinenessForAlpha	=animeFinenessForAlpha;
			sprite.alphaColor				=alphaColor;
			// Overlay images draw at the dialog's own depth, below numberString at depth+100.
			sprite.depth					=depth;
			sprite.Disp();
		}
	}
    // 押下チェック
	public bool IsPushForParentWithRect(Rect aRect)
    {
		// This refreshes the inherited press state against the given area, then reports it.
		UpdatePush(aRect,1);

		return	IsPush();
	}
    // 押下チェック
	public bool IsPushForParent()
    {
		// This uses the frame passed to the constructor, unless rect has been reassigned since.
		UpdatePush(rect,1);


		return	IsPush();
	}

	// 座標(RECT)
	public Rect rect
	{
		get { return rectFrame; }
		// Setting this only moves the press area, because the sprite rectangles were fixed in the
		// constructor.
		set { rectFrame = value; }
	}
}
