/*
 * Shows a sign sprite centered on a target rectangle. It starts lower down and fully transparent,
 * then blinks between alpha 0 and 1 once its position animation ends. Fadeout stops the blinking,
 * recenters the sign and fades it out. Disp drops the sprite once that fade is done, which makes
 * IsFinished true. When waitSec is positive, the constructor schedules Fadeout through
 * TimerManager.
 */
using UnityEngine;
using Rectangle = UnityEngine.Rect;

public class BlinkSign:CommonBase
{
	private Sprite sprite;
	private Rectangle frameRect = new Rectangle(0,0,0,0);
	private float ratioWidth;
	private float ratioHeight;
	private float valSizeWidth;
	private float valSizeHeight;
	private bool	flgAnimeDir = false;
	private bool	flgBlinking = false;
	private float valAlphaAdd = 0;

	public BlinkSign(string resName,float sizeWidth,float sizeHeight,Rectangle targetRect,float alphaAdd=0.2f,float waitSec=0){
		frameRect =targetRect;
		ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);

		valSizeWidth = sizeWidth;
		valSizeHeight = sizeHeight;
		valAlphaAdd = alphaAdd;

		float sizeWidth2 = sizeWidth*ratioWidth;
		float sizeHeight2 = sizeHeight*ratioHeight;
		// Centers the scaled sign on targetRect. The start is 90 and the resting point 40
		// screen-scaled units below center.
		float posX = frameRect.x+(frameRect.width/2) - (sizeWidth2/2);
		float posY = frameRect.y+(frameRect.height/2) - (sizeHeight2/2) + 40.0f*ratioHeight;
		float posY2 = frameRect.y+(frameRect.height/2) - (sizeHeight2/2) + 90.0f*ratioHeight;

		// サイン出現
		sprite = new Sprite(resName);
		sprite.rect = new Rectangle(
			posX,
			posY2,
			sizeWidth2,
			sizeHeight2
		);
		sprite.scaleMode = ScaleMode.StretchToFill;
		sprite.alphaColor = 0;
		sprite.animeFineness = 10;
		sprite.animeFinenessForAlpha = 10;
		sprite.ResetAnimeForPos();
		sprite.ResetAnimeForAlpha();
		// This first Disp sees the start rect and alpha 0. The rect and alpha set below are what
		// the later Disp calls receive, and blinking waits until IsAnimeForPos reports the
		// position animation is over.
		sprite.Disp();

		sprite.alphaColor = 1;
		sprite.rect = new Rectangle(
			posX,
			posY,
			sizeWidth2,
			sizeHeight2
		);
		flgBlinking = true;

		if(waitSec>0){
			TimerManager.Add(new Timer(waitSec,this.Fadeout,null,false,0,"No Name"));
		}
	}

	public void Disp(){
		if(sprite != null){
			sprite.Disp();
			if(sprite.IsAnimeForPos() == false && flgBlinking == true){
				if(flgAnimeDir == false){
					// The blinking sets alpha directly, with fineness 0. With the default 0.2,
					// alpha steps down from 1 until it reaches or passes 0, is clamped there, and
					// then climbs back the same way.
					sprite.animeFinenessForAlpha = 0;
					sprite.alphaColor -= valAlphaAdd;
					if(sprite.alphaColor <= 0){
						sprite.alphaColor = 0;
						flgAnimeDir = true;
					}
				}else{
					sprite.animeFinenessForAlpha = 0;
					sprite.alphaColor += valAlphaAdd;
					if(sprite.alphaColor >= 1){
						sprite.alphaColor = 1;
						flgAnimeDir = false;
					}
				}
			}

			// A nonzero fineness means Fadeout has run, because blinking keeps it at 0. So the
			// sprite is released only after the fade out has fully ended.
			if(sprite.animeFinenessForAlpha != 0 && sprite.alphaColor == 0 && sprite.IsAnimeForAlpha()==false){
				sprite = null;
			}
		}
	}
	public bool Fadeout(float param=0,Timer timer=null){
		// Calling it again after the sprite is gone does nothing.
		if(sprite == null){
			return true;
		}
		flgBlinking = false;

		float sizeWidth = valSizeWidth*ratioWidth;
		float sizeHeight = valSizeHeight*ratioHeight;
		float posX = frameRect.x+(frameRect.width/2) - (sizeWidth/2);
		// Unlike the constructor, the fade position adds no vertical offset, so the sign moves to
		// the exact center of targetRect.
		float posY = frameRect.y+(frameRect.height/2) - (sizeHeight/2);
		// Fadeout処理
		sprite.alphaColor = 1.0f;
		sprite.ResetAnimeForAlpha();
		sprite.animeFinenessForAlpha = 10;
		sprite.alphaColor = 0.0f;
		sprite.rect = new Rectangle(
			posX,
			posY,
			sizeWidth,
			sizeHeight
		);
		return true;
	}
	public bool IsFinished(){
		return (sprite== null) ? true : false;
	}
}
