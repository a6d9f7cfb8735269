/*
 * Builds and draws one page of story cast buttons. Init must run after rect is set, because
 * RegistCastButtonForGroupId derives the page centre from it. That method reads the rows for a
 * group from StoryCastInfo and parses their string fields, scaling them by screen ratios. It also
 * updates saved episode release state, then creates a CustomButton and an optional "new" or
 * "complete" badge for each row. Disp then draws badges, pulsing the "new" badge, and the buttons
 * each frame with the offsets the list supplies.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pairs a button with its optional badge. rotAngle is the pulse phase and rotAngleAdd its speed in
/// radians per second; zero leaves the badge alpha untouched.
/// </summary>
public class StoryCastCardInfo {
    public CustomButton button;
    public Sprite	spriteState;
    public float	rotAngle;
    public float rotAngleAdd;
}

public class StoryCastCard : CommonBase {
	private int valIndex;
	private CallBackFunc delegateExecuteFunc;
	private Rect rectFrame = new Rect(0,0,0,0);
	private Rect rectBody = new Rect(0,0,0,0);
	private float ratioWidth;
	private float ratioHeight;
	
	private Vector2 vecCenter = new Vector2(0,0);
	private ArrayList arrayCast;
	
	public string resNameMain;
	public int		groupId;
	public float	collection;
	
	public StoryCastCard(string _resNameMain,Rect _rectMain,int _groupId,float _collection)
	{
		// Screen ratios are read once here, and every later layout uses these values.
		ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);
		
		resNameMain = _resNameMain;
		rectBody = _rectMain;
		groupId = _groupId;
		collection = _collection;
	}
	
	public void Init()
	{
		// Needs rectFrame already set, because registration takes the page centre from it.
		RegistCastButtonForGroupId(groupId);
	}

	
	public void RegistCastButtonForGroupId(int _groupId)
	{
		ArrayList arrayInfo = StoryCastInfo.GetInfoFromPageGroup(_groupId);
		// A new list replaces the old one, so calling this again rebuilds all buttons.
		arrayCast = new ArrayList();
		vecCenter = new Vector2(rectFrame.x + rectFrame.width/2,rectFrame.y + rectFrame.height/2);
		
		foreach (Hashtable info in arrayInfo) {
			string type = info["dataType"] as string;
			// Fields arrive as strings. A missing key yields null, and float.Parse then throws
			// ArgumentNullException; malformed text throws FormatException.
			float x = float.Parse(info["rectX"] as string) * ratioWidth;
			float y = float.Parse(info["rectY"] as string) * ratioHeight;
			float w = float.Parse(info["rectWidth"] as string) * ratioWidth;
			float h = float.Parse(info["rectHeight"] as string) * ratioHeight;
			string resName = info["resName"] as string;
			int	   itemGroup = int.Parse(info["itemGroup"] as string);
			int    index = int.Parse(info["subIndex"] as string);
			int    episodeGroup = int.Parse(info["episodeGroup"] as string);
			string message = info["message"] as string;
			float	_collection = float.Parse(info["collection"] as string);
			
			// Only item groups 1 to 6 read a saved item state; all others start at 0.
			int itemState = itemGroup > 0 && itemGroup <= 6 ? SaveManager.GetItemGetState(1,(ITEM_OBJ_TYPE)itemGroup,index)
									        : 0;
			Debug.Log("itemGroup " + itemGroup + " itemNew " + itemState);
			
			int newFlag = 0;
			// For groups 100 to 102, any episode whose releaseLevel is at or below Global.level
			// and whose state is 0 is set to 1. newFlag counts states of 1, and if every state is
			// -1, newFlag becomes -1. Example: [1,-1,0] gives 1, [-1,-1,-1] gives -1, and an empty
			// episode list gives -1 because 0 == 0.
			if (itemGroup == 100 || itemGroup == 101 || itemGroup == 102) {
				ArrayList arrayEpInfo = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
				int num = arrayEpInfo.Count;
				int i = 0;
				
				
				// エピソード開放状態情報を登録する
				foreach (Hashtable epInfo in arrayEpInfo) {
					int level = int.Parse(epInfo["releaseLevel"] as string);
					
					if (Global.level >= level && SaveManager.GetStoryState(0,(ITEM_OBJ_TYPE)itemGroup,i) == 0) {
						// 開放状態にする
						SaveManager.SetStoryState(0,(ITEM_OBJ_TYPE)itemGroup,i,1);
					}
					i ++;
				}
				
				// 見たことがある情報を調べる
				for (int j = 0;j < num;j++) {
					if (SaveManager.GetStoryState(0,(ITEM_OBJ_TYPE)itemGroup,j) == 1) {
						newFlag ++;
					}
				}
				
				// 見たことがあるかどうか
				int count = 0;
				for (int j = 0;j < num;j++) {
					if (SaveManager.GetStoryState(0,(ITEM_OBJ_TYPE)itemGroup,j) == -1) {
						count ++;
					}
				}
				
				if (count == num) {
					newFlag = -1;
				}
			}
			
			// Rows needing more collection than this card has are skipped, after the save state
			// above has already been updated. Example: card 40 and row 50 is skipped.
			if (collection < _collection) {
				continue;
			}
			// At collection 100, item state is re-read for every positive group except 1000,
			// including groups above 6.
			if (collection == 100) {
				if (itemGroup != 1000) {
					// サブグループを達成
					itemState = itemGroup > 0 ? SaveManager.GetItemGetState(1,(ITEM_OBJ_TYPE)itemGroup,index)
										      : 0;
				}
			}
			
			GUIStyle fontStyle = new GUIStyle();
			GUIStyleState fontState = new GUIStyleState();
			fontState.textColor = new Color(0.2f,0.2f,0.2f,1.0f);
			fontStyle.normal = fontState;
			fontStyle.alignment = TextAnchor.MiddleCenter;
			fontStyle.wordWrap = false;
			fontStyle.font =  Global.fontForSelect;
			
			// Row x is an offset of the button's centre from the page centre, and row y is
			// measured from the top of the body. Example: centre (400,300), body height 200 and
			// row (0,20,100,...) give x 350, y 220.
			x = x + vecCenter.x - w / 2;
			y = y + vecCenter.y - rectBody.height / 2;
			CustomButton button = new CustomButton(new Rect(x,y,w,h));
			
			string resNameN;
			string resNameF;
			
			// Default textures, kept for types other than "label" and "button".
			resNameN = "Texture/Common/Button/03_story_button_n";
			resNameF = "Texture/Common/Button/03_story_button_f";
			
			if (type == "label") {
				resNameN = resName;
				resNameF = resName;
			}
			if (type == "button") {
				resNameN = resName + "_n";
				resNameF = resName + "_f";
			}
			
			StoryCastCardInfo info2 = new StoryCastCardInfo();
			info2.button = button;
			button.LoadRes(resNameN,resNameF,resNameF,resNameN);
			button.textStyle = fontStyle;
			button.scaleWidthForText = ratioWidth;
			button.scaleHeightForText = ratioHeight;
			button.depth = 200;
			// The button's index is the episode group, not its position in the page.
			button.index = episodeGroup;
			
			// Labels get no text, no push callback and no badge.
			if (type != "label") {
				button.text  = message;
				button.pushedCallBackFunc = this.pushedCallBackFunc;
				
				// The "new" badge wins over "complete" when both apply, and only it pulses.
				if (itemState > 0 || newFlag > 0) {
					Sprite spr = new Sprite("Texture/StoryBoard/03_story_new");
					spr.rect = new Rect(button.rect.x,button.rect.y - 10 * ratioHeight,56 * ratioWidth,56 * ratioHeight);
					spr.depth = 210;
					info2.spriteState = spr;
					info2.rotAngleAdd = 2.0f;
				} else if (itemState == -1 || newFlag == -1) {
					Sprite spr = new Sprite("Texture/StoryBoard/03_story_comp");
					spr.rect = new Rect(button.rect.x,button.rect.y - 10 * ratioHeight,56 * ratioWidth,56 * ratioHeight);
					spr.depth = 210;
					info2.spriteState = spr;
				}
			}
			
			arrayCast.Add(info2);
		}
	}

	//　表示
	public void Disp()
	{
		vecCenter = new Vector2(rectFrame.x + rectFrame.width/2 ,rectFrame.y + rectFrame.height/2 + 15 * ratioHeight);
		DispBody();
		DispCastButton();
			
		UpdatePush(rectFrame,0);		// 台紙のタップはキャストではない (0 は無視される)
		
		ResetInit();
	}
	
	//　グループ・ボディ
	private void DispBody()
	{
	}
	
	private void DispCastButton()
	{
		foreach (StoryCastCardInfo info in arrayCast) {
			Sprite sprState = info.spriteState;
			
			if (sprState != null) {
				sprState.animeFineness = animeFineness;
				sprState.animeFinenessForScale = animeFinenessForScale;
				sprState.offsetPosX = offsetPosX;
				sprState.offsetPosY = offsetPosY;
				
				if (info.rotAngleAdd > 0) {
					// The phase advances 2 rad/s and wraps at 2π, so the alpha goes from 1 to 0
					// and back about every 3.14 s.
					info.rotAngle += info.rotAngleAdd * Time.deltaTime;
					
					if (info.rotAngle > Mathf.PI * 2) {
						info.rotAngle -= Mathf.PI * 2;
					}
					
					sprState.alphaColor = Mathf.Cos(info.rotAngle) * 0.5f + 0.5f;
				}
				
				sprState.Disp();
			}
			
			CustomButton button = info.button;
			button.animeFineness = animeFineness;
			button.animeFinenessForAlpha = animeFinenessForAlpha;
			button.animeFinenessForScale = animeFinenessForScale;
			button.offsetPosX = offsetPosX;
			button.offsetPosY = offsetPosY;
			button.selectLocked = selectLocked;
			button.Disp();
		}
	}
	
	public bool IsMoving()
	{
		// Always false; cast pages report no movement of their own.
		return false;
	}

	public CommonBase.CallBackFunc executeCallBackFunc {
		get {
			return delegateExecuteFunc;
		}
		set {
			delegateExecuteFunc = value;
		}
	}
	
	public Rect rect {
		get {
			return rectFrame;
		}
		set {
			rectFrame = value;
		}
			
		
	}
	
	public int index {
		get {
			return valIndex;
		}
		set {
			valIndex = value;
		}	
	}
	
	
}
