/*
 * Builds a layered telop from several sprites sized by a frame rect and the screen ratios, then
 * draws them as one unit. The constructor creates an untextured base sprite, then a background, a
 * shape and a caller-named logo sprite, and every one starts at a vertical offset of minus the
 * screen height. Disp copies this object's own offset, fineness and alpha onto each sprite before
 * drawing it, so the telop animates by changing only the inherited fields. Touch checks run
 * UpdatePush over a rect and then read IsPush.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 魔法使用
/// 演出の土台(クラス)
///
/// </summary>
public class UseMagicTelop : CommonBase {

	public float ratioWidth;			// 拡大率
	public float ratioHeight;

	public Sprite spriteMain;
	/// <summary>
	/// Points at the same background object that arraySprite holds, not a copy, so both see the
	/// same rect.
	/// </summary>
	public Sprite spriteReference;		// タッチイベント用に参照にする、一番枠の大きいSprite

	private Rect rectFrame = new Rect();					// 演出の枠

	/// <summary>
	/// Holds the background, shape and logo in that order, and Disp draws them in this order after
	/// spriteMain.
	/// </summary>
	private ArrayList arraySprite = new ArrayList();
	
	// コンストラクタ
	public UseMagicTelop( Rect frame, string resName )
	{
		// 画面の拡大率セット
		ratioWidth  = Global.GetWidthOfScreenRatio( true );
		ratioHeight = Global.GetHeightOfScreenRatio( true );
		
		// 受け取った枠をセット
		rectFrame = frame;

		// バックになる演出枠
		Sprite spriteTemp;
		float x;
		float y;
		float w;
		float h;
		float width ;
		float height;
		
		// 下地フレームの作成
		spriteTemp = new Sprite();
		// The base sprite has no texture path and empty text; it only carries the frame and the
		// starting animation settings that the other layers copy.
		spriteTemp.rect = new Rect( rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height );
		spriteTemp.scaleMode = ScaleMode.StretchToFill;
		spriteTemp.animeFineness = 20;
		spriteTemp.animeFinenessForAlpha = 20;
		spriteTemp.offsetPosY = -Screen.height;
		spriteTemp.ResetAnimeForPos();
		spriteTemp.text = string.Empty;
		spriteMain = spriteTemp;
		
		spriteTemp = new Sprite( "Texture/MainGame/UseMagic/terop_mg_bg" );
		spriteTemp.rect = new Rect( rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height );
		spriteTemp.scaleMode = ScaleMode.StretchToFill;
		// Each layer takes spriteMain's offset, so all of them start from the same
		// minus-screen-height position.
		spriteTemp.offsetPosY = spriteMain.offsetPosY;
		spriteTemp.ResetAnimeForPos();
		arraySprite.Add( spriteTemp );
		spriteReference = spriteTemp;
		
		// サメの形
		width  = 300 * ratioWidth;
		height = 90 * ratioHeight;
		
		// Centres the shape inside the frame. Example: frame x 20, width 600 and ratioWidth 1 give
		// width 300 and x = (600 - 300) / 2 + 20 = 170.
		x = ( rectFrame.width - width ) / 2 + rectFrame.x;
		y = ( rectFrame.height - height ) / 2 + rectFrame.y;
		
		w = 0;
		h = ( 0 ) * ratioHeight;
		
		spriteTemp = new Sprite( "Texture/MainGame/UseMagic/terop_mg_sm" );
		spriteTemp.rect = new Rect( x + w, y + h, width, height );
		spriteTemp.scaleMode = ScaleMode.StretchToFill;
		spriteTemp.offsetPosY = spriteMain.offsetPosY;
		spriteTemp.ResetAnimeForPos();
		arraySprite.Add( spriteTemp );
		
		// 魔法ロゴを上に置いておく
		width  = 300 * ratioWidth;
		height = 50 * ratioHeight;
		
		x = ( rectFrame.width - width ) / 2 + rectFrame.x;
		y = ( rectFrame.height - height ) / 2 + rectFrame.y;
		
		w = ( 0 ) * ratioWidth;
		// The logo uses the same centring, then shifts 65 * ratioHeight on y from that centred
		// position, so it does not overlap the shape's centre.
		h = ( 65 ) * ratioHeight;
		
		spriteTemp = new Sprite( resName );
		spriteTemp.rect = new Rect( x + w, y + h, width, height );
		spriteTemp.scaleMode = ScaleMode.StretchToFill;
		spriteTemp.offsetPosY = spriteMain.offsetPosY;
		spriteTemp.ResetAnimeForPos();
		arraySprite.Add( spriteTemp );
	}

	/// <summary>
	/// description: 描画処理
	/// </summary>
	public void Disp() {

		// 親のアニメーションをコピー
		spriteMain.offsetPosX 			 = offsetPosX;
		spriteMain.offsetPosY 			 = offsetPosY;
		spriteMain.animeFineness		 = animeFineness;
		spriteMain.animeFinenessForAlpha = animeFinenessForAlpha;
		spriteMain.alphaColor			 = alphaColor;
		
		spriteMain.Disp();

		foreach( Sprite tempSprite in arraySprite )
		{
			// 親のアニメーションをコピー
			tempSprite.offsetPosX 			   = offsetPosX;
			tempSprite.offsetPosY 			   = offsetPosY;
			tempSprite.animeFineness		   = animeFineness;
			tempSprite.animeFinenessForAlpha   = animeFinenessForAlpha;
			tempSprite.alphaColor			   = alphaColor;

			// Depth is copied only to the list layers; spriteMain keeps its own depth.
			tempSprite.depth 				   = depth;

			tempSprite.Disp();
		}
	}
	
	
	/// <summary>
	/// 渡された枠でプッシュされたかどうか
	/// 通常の演出枠用
	/// </summary>
	public bool IsPushForParentWithRect( Rect aRect ) {
		// Both push checks pass index 1 to UpdatePush and read the result back through IsPush
		// right after.
		UpdatePush( aRect, 1 );
		return IsPush();
	}
	
	
	/// <summary>
	/// 渡された枠でプッシュされたかどうか
	/// 通常の演出枠用
	/// </summary>
	public bool IsPushForParent() {
		
		// Uses rectFrame through the rect property, which is the constructor's frame unless it was
		// reassigned.
		UpdatePush( rect, 1 );
		return IsPush();
	}
	

	// 枠のプロパティ
	public Rect rect
	{
		set
		{
			// Assigning only replaces rectFrame; sprites already built keep the rects computed in
			// the constructor, so a new frame does not move what Disp draws.
			rectFrame = value;
		}
		get
		{
			return( rectFrame );
		}
	}


}
