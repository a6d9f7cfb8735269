/*
 * Builds a dialog of stacked sprites for an item drop. The constructor makes an untextured main
 * sprite covering the frame. It then adds to arraySprite a background, a fixed drop banner and the
 * item image named by resName, each starting at offsetPosY = −Screen.height with ResetAnimeForPos
 * applied. Disp copies the offsets, animation speeds and alpha inherited from CommonBase to every
 * sprite, and the depth to the arraySprite ones, then draws them. The two IsPush methods test for
 * a press on the frame or on a given area.
 */
using UnityEngine;
using System.Collections;

public class DropItemDialog : CommonBase {
    /// <summary>
    /// These screen ratios scale the pixel sizes and offsets of the banner and the item image.
    /// </summary>
    public float ratioWidth = 0;
    public float ratioHeight = 0;

    public Sprite spriteMain;
    public Sprite spriteReference;

    private Rect rectFrame;

    private ArrayList arraySprite = new ArrayList();
 	//---------------------------------------------
	public Rect rect {
		get { return rectFrame; }
        set { rectFrame = value; }
	}
    //==============================================
    public DropItemDialog(Rect frame, string resName, bool isJem = false) {

        ratioWidth = Global.GetWidthOfScreenRatio();
        ratioHeight = Global.GetHeightOfScreenRatio();

        Sprite sprite = null;

        float x = 0;
        float y = 0;
        float ofsX = 0;
        float ofsY = 0;


        float imgWidth = 0;
        float imgHeight = 0;


        // The frame is kept for rect, which IsPushForParent uses as its hit area.
        rectFrame = frame;

        //==============================================
        //--------------
        sprite = new Sprite();
        sprite.rect = new Rect(rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height);
		sprite.scaleMode = ScaleMode.StretchToFill;
		
		sprite.animeFineness = 20;
		sprite.animeFinenessForAlpha = 20;
		
		// The later sprites copy this offset, so all of them start from the same place.
		sprite.offsetPosY = -Screen.height;
		sprite.ResetAnimeForPos();

		sprite.text = "";
        spriteMain = sprite;
		//--------------
        sprite = new Sprite("Texture/MainGame/DropItem/01main_sloitem_back");
        sprite.rect = new Rect(rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height);
		sprite.scaleMode = ScaleMode.StretchToFill;
		sprite.offsetPosY = spriteMain.offsetPosY;
		sprite.ResetAnimeForPos();
		
		arraySprite.Add(sprite);
        // The background is stored both here and in arraySprite, so Disp draws it in the loop.
        spriteReference = sprite;
		//----------
        //--------------
        imgWidth = (300 * ratioWidth);
        imgHeight = (90 * ratioHeight);

        // This centres the image in the frame. For a frame 600 wide at x = 20 with ratio 1, x =
        // (600 − 300) / 2 + 20 = 170.
        x = ((rectFrame.width - imgWidth) / 2) + rectFrame.x;
        y = ((rectFrame.height - imgHeight) / 2) + rectFrame.y;
        ofsX = 0;
        // The banner is drawn 30 × ratioHeight above the frame's centre.
        ofsY = -30 * ratioHeight;

        string imgPath = "Texture/MainGame/DropItem/01main_sloitem_drop";
        sprite = new Sprite(imgPath);
        //----------
        sprite.rect = new Rect(x + ofsX, y + ofsY, imgWidth, imgHeight);
        sprite.scaleMode = ScaleMode.StretchToFill;
        sprite.offsetPosY = spriteMain.offsetPosY;
        sprite.ResetAnimeForPos();

        arraySprite.Add(sprite);
        //--------------
        if (isJem) {
            imgWidth = (300 * ratioWidth);
            imgHeight = (74 * ratioHeight);

            x = ((rectFrame.width - imgWidth) / 2) + rectFrame.x;
            y = ((rectFrame.height - imgHeight) / 2) + rectFrame.y - 25 * ratioWidth;
        }
        else {
            imgWidth = (300 * ratioWidth);
            imgHeight = (42 * ratioHeight);

            x = ((rectFrame.width - imgWidth) / 2) + rectFrame.x;
            y = ((rectFrame.height - imgHeight) / 2) + rectFrame.y - 40 * ratioWidth;
        }
        ofsX = 0 * ratioWidth;
        ofsY = 65 * ratioHeight;



        sprite = new Sprite(resName);
        //----------
        sprite.rect = new Rect(x + ofsX, y + ofsY, imgWidth, imgHeight);
        sprite.scaleMode = ScaleMode.StretchToFill;
        sprite.offsetPosY = spriteMain.offsetPosY;
        sprite.ResetAnimeForPos();

        arraySprite.Add(sprite);
    }
    //==============================================
    public void Disp() {
        // These values are pushed on every call, so changes made to the dialog reach all sprites
        // the next time Disp runs.
        spriteMain.offsetPosX = offsetPosX;
        spriteMain.offsetPosY = offsetPosY;
        spriteMain.animeFineness = animeFineness;
        spriteMain.animeFinenessForAlpha = animeFinenessForAlpha;
        spriteMain.alphaColor = alphaColor;
		spriteMain.Disp();

        // The sprites are drawn after the main one in insertion order: background, banner, item.
        // Only these receive the dialog's depth.
        foreach (Sprite sObj in arraySprite) {
            sObj.offsetPosX = offsetPosX;
            sObj.offsetPosY = offsetPosY;
            sObj.animeFineness = animeFineness;
            sObj.animeFinenessForAlpha = animeFinenessForAlpha;
            sObj.alphaColor = alphaColor;
            sObj.depth = depth;
            sObj.Disp();
        }
    }
	//==============================================
	public bool	IsPushForParent	()
	{
		// Tests for a press against the stored frame.
		UpdatePush( rect, 1 );
		return	IsPush	()	;
	}
    //==============================================
    public bool IsPushForParentWithRect(Rect aRect) {
        // Applies the same press test to an area the caller supplies.
        UpdatePush(aRect, 1);
        return IsPush();
    }
    //==============================================
}
