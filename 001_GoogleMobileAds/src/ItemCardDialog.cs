/*
 * Builds and draws one item card dialog. The constructor lays out a background sprite, a reference
 * sprite and, depending on the jem, special-item and level-up flags, extra caption, icon, level
 * and number pieces. Every piece is positioned relative to the frame rectangle and scaled by the
 * screen ratios, and is stored in spriteMain, arraySprite or arrayNumber. Each Disp call copies
 * the dialog's own offsets, animation fineness, alpha and depth onto every piece before drawing
 * it. Press checks use the frame rectangle exposed through rect, which can be replaced later
 * without moving pieces that were already placed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アイテムカード
/// </summary>
public class ItemCardDialog : CommonBase {	
	/// <summary>
	/// Horizontal scale factor taken once in the constructor; every design-size x width or x offset
	/// is multiplied by it.
	/// </summary>
	public float ratioWidth;						/// 画面比率（横)
	/// <summary>
	/// Vertical counterpart of ratioWidth, applied to every design-size height and y offset.
	/// </summary>
	public float ratioHeight;						/// 画面比率（高さ）

	/// <summary>
	/// Background board created with no resource name; it is drawn first in Disp and is not part of
	/// arraySprite.
	/// </summary>
	public Sprite spriteMain;						/// メインの板
	/// <summary>
	/// Holds the same Sprite that is also added first to arraySprite, so Disp draws it along with
	/// the other pieces.
	/// </summary>
	public Sprite spriteReference;					/// 参照用画像Spriteクラス(参照専用に使用する場合に設定)
	/// <summary>
	/// Frame that every piece is centred in at construction time, and the rectangle used for press
	/// checks through rect.
	/// </summary>
	private Rect rectFrame = new Rect(0, 0, 0, 0);	/// 基準のサイズ情報
	/// <summary>
	/// Pieces are added in creation order, and Disp draws them in that order.
	/// </summary>
	private ArrayList arraySprite = new ArrayList();		/// Spriteクラスリスト
	/// <summary>
	/// Number displays, drawn in Disp before the sprites in arraySprite.
	/// </summary>
	private ArrayList arrayNumber = new ArrayList();	/// NumberStringクラスリスト

    /// <summary>
	/// コンストラクタ
	/// </summary>
    public ItemCardDialog(Rect frame, string resName, float collectionPer, bool isJem, bool isSpItem, bool isSpLevelUp, int level, int itemObjType, int subIndex, int itemValue)
    {
        // The ratios must be read before any layout below, because every size and offset is
        // multiplied by them.
        ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);

		rectFrame = frame;

		// --- ローカル変数 ---
		Sprite   _sprite = null;
		// Scratch values reused by every piece: _x and _y are its size, _offX and _offY centre it
		// in the frame, and _offW and _offH shift it from that centre.
		NumberString _numberString = null;
		float _x = 0, _y = 0;
		float _offW, _offH, _offX, _offY, _width, _heigth;
		int   _digit = 0;
		// Default digit gap; the number branches below replace it before use.
		float _padW = 10f * ratioWidth;
		// Rectangle handed to each NumberString as its area, rebuilt for each number.
		Rect _hitRect = new Rect (0,0,0,0);
		
		// 小ダイアログイメージ
		_sprite = new Sprite(null);
		_sprite.rect			= new Rect(rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height);
		_sprite.scaleMode		= ScaleMode.StretchToFill;
		_sprite.animeFineness 	= 20f;                 
		_sprite.animeFinenessForAlpha = 20f;
		_sprite.offsetPosX 		= 0;	
		// Starts with a vertical offset of one screen height; every later piece copies
		// spriteMain's offsets so all of them start from the same place.
		_sprite.offsetPosY 		= Screen.height;	
		_sprite.ResetAnimeForPos();
		_sprite.text			= string.Empty;
		spriteMain 				= _sprite;
		
		// 小ダイアログイメージ参照用
		_sprite = new Sprite(resName);
		// Uses the full frame, like the background, but is loaded from resName.
		_sprite.rect			= new Rect(rectFrame.x, rectFrame.y, rectFrame.width, rectFrame.height);
		_sprite.scaleMode		= ScaleMode.StretchToFill;
		_sprite.offsetPosX 		= spriteMain.offsetPosX;
		_sprite.offsetPosY 		= spriteMain.offsetPosY;
		_sprite.ResetAnimeForPos();
		arraySprite.Add(_sprite);
		spriteReference = _sprite;

		// ジュエルの場合
		if (isJem) {
			// jem獲得
			_x = 210 * ratioWidth;
			// For a positive collectionPer the count caption is 210 by 96 design units; otherwise
			// the release caption is used and resized below.
			_y = 96 * ratioHeight;
			string _res = (collectionPer > 0)? "Texture/MainGame/ItemCard/terop_cor_count" :
											   "Texture/MainGame/ItemCard/terop_cor_release";
			// jem使用
			if (_res.Equals ("Texture/MainGame/ItemCard/terop_cor_release")) {
				_x = 254 * ratioWidth;
				_y = 100 * ratioHeight;
			}
				
			// Centring formula used for every piece: with frame x 0, width 600, ratio 1 and _x
			// 210, _offX is (600 - 210) / 2 + 0 = 195.
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 0;
			// The jem caption sits 130 design units below the frame centre.
			_offH = 130 * ratioHeight;
			
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

		}

		// 魔法少女アイテムでレベルアップの場合
		if (isSpItem && isSpLevelUp) {
			_x = 400 * ratioWidth;
			_y = 210 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 0;
			_offH = 30 * ratioHeight;
			
			// The texture suffix is itemObjType minus 50, so an itemObjType of 53 selects
			// terop_mpcomp_3.
			string _res = "Texture/MainGame/MagicalPrise/terop_mpcomp_" + (itemObjType - 50);
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			_x = 400 * ratioWidth;
			_y = 50 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 0;
			_offH = 160 * ratioHeight;

			_res = "Texture/Realization/11mp_dialog_" + (itemObjType - 50);
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			_x = 52 * ratioWidth;
			_y = 46 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			// The level label is shifted 45 design units left of centre, and its _offX is kept for
			// the next three pieces.
			_offW = -45 * ratioWidth;
			_offH = 200 * ratioHeight;
			
			_res = "Texture/Realization/mp_level";
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			_x = 30 * ratioWidth;
			_y = 48 * ratioHeight;
			
			// _offX is not recomputed here, so this digit and the arrow and digit after it are
			// placed 0, 30 and 75 design units right of the level label's centred x.
			_offY = (rectFrame.height - _y) / 2 + rectFrame.y;
			_offW = 0 * ratioWidth;
			_offH = 200 * ratioHeight;
			
			// Shows level minus one, then the arrow, then level itself; a level of 3 loads
			// mp_level_no_2 and mp_level_no_3.
			_res = "Texture/Common/Number/mp_level_no_" + (level - 1);
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			_x = 46 * ratioWidth;
			_y = 46 * ratioHeight;
			
			_offY = (rectFrame.height - _y) / 2 + rectFrame.y;
			_offW = 30 * ratioWidth;
			_offH = 200 * ratioHeight;
			
			_res = "Texture/MainGame/MagicalPrise/mp_level_arrow";
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			_x = 30 * ratioWidth;
			_y = 48 * ratioHeight;
			
			_offY = (rectFrame.height - _y) / 2 + rectFrame.y;
			_offW = 75 * ratioWidth;
			_offH = 200 * ratioHeight;
			
			_res = "Texture/Common/Number/mp_level_no_" + (level);
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);
		}
		else if (isSpItem && !isSpLevelUp) {
			// Special item that did not level up: a caption, the item icon and a text caption, all
			// centred and then shifted.
			_x = 400 * ratioWidth;
			_y = 126 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 0;
			_offH = 50 * ratioHeight;

			// テロップ                 
			string _res = "Texture/MainGame/MagicalPrise/terop_mpget_" + (itemObjType - 50);
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			// 魔法少女アイテム
			_x = 126 * ratioWidth;
			_y = 126 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = -120 * ratioWidth;
			_offH = -50 * ratioHeight;

			// subIndex is passed plus one, so a subIndex of 0 gives a path ending in _01.
			_sprite = new Sprite(GetSpItemPath ((ITEM_OBJ_TYPE)itemObjType, subIndex + 1));
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			// 魔法少女アイテムテロップ
			_x = 400 * ratioWidth;
			_y = 40 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 0;
			_offH = 130 * ratioHeight;
			
			_res = "Texture/MainGame/MagicalPrise/terop_mpget_text";
			_sprite = new Sprite(_res);
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);
		}

		// Default digit size; the non-jem, non-special branch sets the same values again.
		_width = 28 * ratioWidth;
		_heigth = 40 * ratioHeight;
		// A digit is shown for a jem only when collectionPer is positive, which is also the case
		// that loaded the count caption.
		if (isJem && collectionPer > 0) {
			_width = 24 * ratioWidth;
			_heigth = 28 * ratioHeight;
			_digit = 1;
			_padW = 16  * ratioWidth;
			 	
			// Total number width is digits times (digit width + gap) minus one gap; for one digit
			// that is just the digit width, 24 design units.
			_x = (_width + _padW) * _digit - _padW;
			_y = _heigth;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = -4 * ratioWidth;
			_offH = 98 * ratioHeight;
			
			_hitRect = new Rect(_offX + _offW, _offY + _offH, _x, _y);

			// Shows one digit, so collectionPer is cast to long and only a single digit is given
			// room.
			_numberString = new NumberString("terop_gs_number_0", _digit, _width, _heigth, _hitRect, false);
			_numberString.paddingForZero	= true;
			_numberString.offsetPosX 		= spriteMain.offsetPosX;	
			_numberString.offsetPosY 		= spriteMain.offsetPosY;	
			_numberString.number			= (long)collectionPer;
				
			_numberString.Disp();
			_numberString.ResetAnimeForPos();
			arrayNumber.Add(_numberString);
		}
		else if (!isJem && !isSpItem) {
			// Plain item: two captions at 60 and 100 design units below centre, each with a number
			// to its right.
			_width = 28 * ratioWidth;
			_heigth = 40 * ratioHeight;

			// 基本枠
			_x = 200 * ratioWidth;
			_y = 34 * ratioHeight;
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = -30 * ratioWidth;
			_offH = 60 * ratioHeight;
			_sprite = new Sprite("Texture/MainGame/ItemCard/terop_gs_mp");
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);
				
			_x = 200 * ratioWidth;
			_y = 34 * ratioHeight;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = -30 * ratioWidth;
			_offH = 100 * ratioHeight;
			_sprite = new Sprite("Texture/MainGame/ItemCard/terop_gs_coin");
			_sprite.rect	     = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.scaleMode    = ScaleMode.StretchToFill;
			_sprite.offsetPosX   = spriteMain.offsetPosX;
			_sprite.offsetPosY   = spriteMain.offsetPosY;
			_sprite.ResetAnimeForPos();
			arraySprite.Add(_sprite);

			// 比率
			_digit = 1;
			// The digit count comes from the length of collectionPer's string form: 7 gives one
			// digit, 12 gives two.
			if (collectionPer.ToString().Length > 1) {
				_digit = 2;
			}
			
			_padW = 16 * ratioWidth;
			// For two digits with width 28 and gap 16 at ratio 1, the width is (28 + 16) * 2 - 16
			// = 72.
			_x = (_width + _padW) * _digit - _padW;
			_y = _heigth;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 100 * ratioWidth;
			_offH = 60 * ratioHeight;
			
			_hitRect = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			
			// Placed 100 design units right of centre on the same row as the first caption, since
			// both use an _offH of 60.
			_numberString = new NumberString("lb_magic_no_", _digit, _width, _heigth, _hitRect, false);
			_numberString.paddingForZero	= true;
			_numberString.offsetPosX 		= spriteMain.offsetPosX;	
			_numberString.offsetPosY 		= spriteMain.offsetPosY;	
			_numberString.number			= (long)collectionPer;
			_numberString.Disp();
			_numberString.ResetAnimeForPos();
			arrayNumber.Add(_numberString);
			
			// アイテムの値
			_digit = 1;
			// Same one-or-two digit rule, applied to itemValue's decimal text.
			if (itemValue.ToString().Length > 1) {
				_digit = 2;
			}
			
			_padW = 16 * ratioWidth;
			_x = (_width + _padW) * _digit - _padW;
			_y = _heigth;
			
			_offX = (rectFrame.width-_x)/2 + rectFrame.x;
			_offY = (rectFrame.height-_y)/2 + rectFrame.y;
			_offW = 100 * ratioWidth;
			_offH = 100 * ratioHeight;
			
			_hitRect = new Rect(_offX + _offW, _offY + _offH, _x, _y);
			
			// Sits on the second caption's row at an _offH of 100.
			_numberString = new NumberString("jack_no_", _digit, _width, _heigth, _hitRect, false);
			_numberString.paddingForZero	= true;
			_numberString.offsetPosX 		= spriteMain.offsetPosX;	
			_numberString.offsetPosY 		= spriteMain.offsetPosY;	
			_numberString.number			= itemValue;
			
			_numberString.Disp();
			_numberString.ResetAnimeForPos();
			arrayNumber.Add (_numberString);

		}
    }

	// 魔法少女(同一人物が2人いるため)
	public string GetSpItemPath(ITEM_OBJ_TYPE type, int subIndex)
	{
		// The default case leaves this empty, so any type that is not one of the ten special items
		// gets an empty path.
		string _path = string.Empty;

		switch (type) {
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_1:
			// subIndex is appended after a literal 0, so 1 gives _01 and 2 gives _02.
			_path = "Texture/Realization/01mp_icon_madoka_sg_0" + subIndex;
			break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_2:                                               
			_path = "Texture/Realization/02mp_icon_madoka_wp_0" + subIndex;
			break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_3:                                    
			_path = "Texture/Realization/03mp_icon_homura_sg_0" + subIndex;
			break;                                           	                                                  
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_4:                                    
			_path = "Texture/Realization/04mp_icon_homura_wp_0" + subIndex;
			break;                                                           
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_5:                                    
			_path = "Texture/Realization/05mp_icon_sayaka_sg_0" + subIndex;
			break;                                                           
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_6:                                    
			_path = "Texture/Realization/06mp_icon_sayaka_wp_0" + subIndex;
			break;                                                           
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_7:                                    
			_path = "Texture/Realization/07mp_icon_mami_sg_0" + subIndex;
			break;                                                           
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_8:                                    
			_path = "Texture/Realization/08mp_icon_mami_wp_0" + subIndex;
			break;                                                           
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_9:                                    
			_path = "Texture/Realization/09mp_icon_kyoko_sg_0" + subIndex;
			break;                                                           
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_10:                                               
			_path = "Texture/Realization/10mp_icon_kyoko_wp_0" + subIndex;
			break;
		default:
			break;
		}

		return _path;
	}

	/// <summary>
	/// 表示
	/// </summary>
	public void Disp()
	{
		// ダイアログ背景
		spriteMain.offsetPosX 			= this.offsetPosX;
		// Overwrites each piece's offsets, fineness and alpha on every call, so values set in the
		// constructor, such as the fineness of 20, last only until the first Disp; spriteMain's
		// depth is left unchanged.
		spriteMain.offsetPosY 			= this.offsetPosY;
		spriteMain.animeFineness 		= this.animeFineness;
		spriteMain.animeFinenessForAlpha= this.animeFinenessForAlpha;
		spriteMain.alphaColor 			= this.alphaColor;
		spriteMain.Disp();

		// 文字情報
		foreach (NumberString n in arrayNumber) {
			n.offsetPosX 			= this.offsetPosX;
			n.offsetPosY 			= this.offsetPosY;
			n.animeFineness 		= this.animeFineness;
			n.animeFinenessForAlpha	= this.animeFinenessForAlpha;
			n.alphaColor 			= this.alphaColor;
			
			// Numbers get a depth 10 greater than the sprites, so their draw depth differs from
			// the images' on every call.
			n.depth					= this.depth + 10;
			n.Disp();
		}

		// 画像情報
		foreach (Sprite s in arraySprite) {
			s.offsetPosX 			= this.offsetPosX;
			s.offsetPosY 			= this.offsetPosY;
			s.animeFineness 		= this.animeFineness;
			s.animeFinenessForAlpha	= this.animeFinenessForAlpha;
			s.alphaColor 			= this.alphaColor;
			// Every image in arraySprite, including spriteReference, gets the dialog's own depth.
			s.depth 				= this.depth;
			s.Disp();
		}

	}
		
	/// <summary>
	/// 押下チェック処理(独自基準のサイズ)
	/// </summary>
	public bool IsPushForParentWithRect(Rect aRect)
	{
		// 押下判定用の矩形を更新
		UpdatePush(aRect, 1);
		
		// 押下しているかチェック
		return IsPush();
	}
	
	/// <summary>
	/// 押下チェック処理(coreの基準のサイズ)
	/// </summary>
	public bool IsPushForParent()
	{
		// Checks against the current frame rectangle; the inherited UpdatePush is called with it
		// before IsPush, so a rect set after construction changes the press area.
		return IsPushForParentWithRect(rect);
	}
	
	/// <summary>
	/// 該当の矩形取得
	/// </summary>
	public Rect rect
    {
        get
        {
			return rectFrame;
        }
		set
		{
			// Only the stored frame changes; sprite and number rectangles were fixed in the
			// constructor and do not follow.
			rectFrame = value;
		}
	}
}
