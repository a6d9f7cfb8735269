/*
 * Scene that opens a wall ad once and then waits for the AdBannerObserver to report it is no
 * longer shown. After that it counts OnGUI calls and switches to the "Title" scene when the count
 * passes 60.
 */
using Rectangle = UnityEngine.Rect;
using UnityEngine;

public class AdWall : CommonObject
{
	private Sprite		sprBG;
	private bool		_moveToNextScene;
	private	int				_loadCount;
	private	bool			_showAd;

	public AdWall()
	{
	}
	void Start()
	{

		_loadCount =   0;
		_showAd    =   false;
	}
	void Update()
	{
	}
	void OnGUI()
	{

		if(Global.IsInit(true)){
			Global.SetupForInit();
		}

		if(IsInit(true)){
			GC_Memory();
			SetScreenRatioForShare();
			SetFontForShare();
		}
		SpriteRender.Clear();
		SpriteRender.Render();


		// 広告Wallを消した時、次のシーンへ移動する準備
		if( _moveToNextScene == false ){
			// _showAd keeps the check from passing before ShowWallAd has been called.
			if( _showAd && !AdBannerObserver.IsShownWallAd() ){
				_moveToNextScene =  true;
			}
		}
		else{
			// The count is compared before it is increased, so the switch happens on the 62nd call
			// after the move flag is set.
			if( _loadCount++ > 60 ){
				NextScreen( "Title",GL_FADE_TYPE.NORMAL,Global.fadeDuration,false);
				_loadCount =   -1000000000; // ｵｰﾊﾞｰﾌﾛｰしないように指定しているだけ
			}
		}

		// Wallを表示
		if( !_showAd ){
			AdBannerObserver.ShowWallAd();
			_showAd =   true;
		}
	}
	private void DispBG()
	{
		// 背景
		if(sprBG == null){
			// Centers the background on the screen, scaled by the reverse screen ratio.
			float widthA = Global.GetWidthOfScreenRatioRev(true);
			float heightA = Global.GetHeightOfScreenRatioRev(true);

			float sizeWidth = ResList_Title.Path_Bg_w*widthA;
			float sizeHeight = ResList_Title.Path_Bg_h*heightA;

			sprBG = new Sprite(ResList_Title.Path_Bg);
			sprBG.rect = new Rectangle((Screen.width-sizeWidth)/2,(Screen.height-sizeHeight)/2,sizeWidth,sizeHeight);
			sprBG.scaleMode = ScaleMode.StretchToFill;
		}
		if(sprBG !=null){sprBG.Disp();}

	}
}
