/*
 * Queues and plays the animated pop-up notices of the main game screen: slot hits, level-up, item
 * cards, item drops, magic use and events. Add builds a TelopUnit with a per-type update delegate
 * and appends it to the TelopGroup for its layer, so units on one layer wait in line while groups
 * on different layers run side by side. Calc adds Time.deltaTime to the tick of each group's front
 * unit. Disp runs that unit's delegate, which moves a state machine from IDLE through INIT and the
 * ACTION stages to FINISH, and draws the unit's sprites and dialog while the delegate returns
 * true. A false return, or a missing delegate, makes Disp unregister the unit so the next one on
 * that layer reaches the front, and tap handling is shared by all units through flgCloseShow,
 * flgCloseShowForStandby, mIsLock and the push-lock flag.
 */
using UnityEngine;
using System.Collections;
using System;

public class TelopManager{

    /// <summary>
    /// Holds TelopGroup objects in creation order, normally one per TELOP_LAYER. RegistForUnitGroup
    /// creates a group only when FindUnitGroup finds none, and UnRegist drops a group once its last
    /// unit leaves, so IsAction reports whether any group is present.
    /// </summary>
    ArrayList arrayTelop = new ArrayList();
	/// <summary>
	/// Both references are resolved once in the constructor. mainGame supplies the screen flash,
	/// tips, story number and game save used by the state machines; soundManager plays the one-shot
	/// sound effects.
	/// </summary>
	private MainGame mainGame;
	private SoundManager soundManager;

	//フラグ関係
	private bool flgCloseShowForPushLock;
	/// <summary>
	/// Raised when the current notice is tapped while a tap is accepted. Callers read it through
	/// IsCloseShow, and the IDLE and FINISH stages of every notice type clear it.
	/// </summary>
	private bool flgCloseShowForStandby;
	/// <summary>
	/// A close request set through the closeShow property. Each state machine resets it in the
	/// stage that reacts to it, and INIT clears any request left over from before the notice
	/// started.
	/// </summary>
	private bool flgCloseShow;
	/// <summary>
	/// Kept on the manager rather than on a unit. A slot-hit ACTION2 sets it to 1.0 when a close
	/// request arrives, and ACTION2_CANCEL lowers it on each call.
	/// </summary>
	private float _alphaForCancel;
	/// <summary>
	/// Screen scale factors read from Global once, at construction. Dialogs multiply their base
	/// pixel sizes by these, and several dialogs scale both width and height by ratioWidth, which
	/// keeps their proportions.
	/// </summary>
	public float ratioWidth;
	public float ratioHeight;
	/// <summary>
	/// Becomes true the first time closeShow is set to true after a notice's IDLE stage has reset
	/// it. Because of this, only the first close request for each notice raises the push lock.
	/// </summary>
	private bool mIsLock;
	
	/// <summary>
	/// Looks up the scene objects named "Main Camera" and "Sound Manager". Both must exist when a
	/// TelopManager is created: GameObject.Find returns null for a missing name, and the
	/// GetComponent call on that null would throw.
	/// </summary>
	public TelopManager()
	{
		ratioWidth = Global.GetWidthOfScreenRatio(true);
		ratioHeight = Global.GetHeightOfScreenRatio(true);
		
		GameObject obj = null;
		obj = GameObject.Find("Main Camera");
		mainGame = (MainGame)obj.GetComponent("MainGame");

		obj = GameObject.Find("Sound Manager");
		soundManager = (SoundManager)obj.GetComponent("SoundManager");
	}
	
	//ユニットグループを登録
	public void RegistForUnitGroup(TELOP_LAYER layer,TelopUnit telopUnit){

		//ユニットの登録元を設定
		telopUnit.layer = layer;

		//指定したグループを探す
		int index = FindUnitGroup(layer);

		//いなければ作る
		if(index == -1){
			// A layer gets its group the first time a unit is registered on it. Later units on the
			// same layer join the end of that group's queue, behind the unit currently showing.
			index = AddUnitGroup(layer);
		}

		//該当グループを取得して登録
		TelopGroup telopGroup = arrayTelop[index] as TelopGroup;
		// Appending here is what queues the unit. Calc and Disp touch only arrayUnit[0], so this
		// unit waits until every earlier unit on the layer has been unregistered.
		telopGroup.arrayUnit.Add(telopUnit);
	}
	
	//スプライトをグループに登録
	public int AddUnitGroup(TELOP_LAYER layer){

		// Appends a new group without checking for an existing one on the same layer. If a
		// duplicate were added, FindUnitGroup would keep returning the earlier group.
		TelopGroup telopGroup = new TelopGroup();
		telopGroup.layer = layer;
		arrayTelop.Add(telopGroup);

		// Returns the index of the group just added, which is the last slot; for example, with two
		// groups already present it returns 2.
		return(arrayTelop.Count -1);
	}
	
	//スプライトグループを削除
	public void RemoveUnitGroup(TELOP_LAYER layer){
		
		//指定したグループを探す
		int index = FindUnitGroup(layer);
		
		//いたら削除
		if(index >= 0){

			// Drops the whole group, queued units included, without the sprite and GameObject
			// cleanup that UnRegist performs for a single unit.
			TelopGroup telopGroup = arrayTelop[index] as TelopGroup;
			arrayTelop.Remove(telopGroup);
		}
	}
	
	//スプライトグループを探す
	public int FindUnitGroup(TELOP_LAYER layer){
		
		int cnt = 0;
		// Scans the list in order and returns the position of the first group whose layer matches.
		// It returns -1 when no group matches, which includes an empty list.
		foreach (TelopGroup telopGroup in arrayTelop)
		{
			if(telopGroup.layer == layer){
				return cnt;
			}
			cnt++;
		}
		return -1;
	}
	
	//登録
	public TelopUnit Regist(TELOP_TYPE type,TELOP_LAYER layer,TelopUnit.CallBackFunc callbackUpdateFunc,TelopUnit.CallBackFunc callbackFinishFunc,Hashtable hashParam)
	{
		// Builds a fresh unit. The update delegate drives its state machine from Disp, and the
		// finish delegate runs only on request through SetFinish.
		TelopUnit telopUnit = new TelopUnit();

		telopUnit.type = type;
		telopUnit.delegateUpdate = callbackUpdateFunc;
		telopUnit.delegateFinish = callbackFinishFunc;
		telopUnit.hashParam = hashParam;

		//スプライトをグループに登録
		RegistForUnitGroup(layer,telopUnit);

		// Callers keep the returned unit as the handle they pass to SetFinish or UnRegist.
		return(telopUnit);
	}
	
	//登録解除
	public void UnRegist(TelopUnit telopUnit){
		
		//指定したグループを探す
		int groupIndex = FindUnitGroup(telopUnit.layer);
		
		//いたら削除
		if(groupIndex >= 0){
			
			// Finds the group through the layer stored on the unit at registration. If that group
			// no longer exists, for example after RemoveUnitGroup, nothing is cleaned up.
			TelopGroup telopGroup = arrayTelop[groupIndex] as TelopGroup;
			
			//スプライトも削除
			ArrayList arraySpriteWork = new ArrayList();
			// Copies the list before removing from it, because removing items from an ArrayList
			// while a foreach enumerates it makes the enumerator throw.
			foreach (Sprite spriteWork in telopUnit.arraySprite)
			{
				arraySpriteWork.Add(spriteWork);
			}
			
			foreach (Sprite spriteWork in arraySpriteWork)
			{
				telopUnit.arraySprite.Remove(spriteWork);
			}
			
			//ゲームオブジェクトも削除
			ArrayList arrayGameObjectWork = new ArrayList();
			foreach (GameObject objectWork in telopUnit.arrayGameObject)
			{
				arrayGameObjectWork.Add(objectWork);
			}
			
			foreach (GameObject objectWork in arrayGameObjectWork)
			{
				// Each GameObject the unit owns is destroyed and then dropped from the unit's
				// list. Unity carries out the destruction after the current update rather than
				// immediately.
				GameObject.Destroy(objectWork);
				telopUnit.arrayGameObject.Remove(objectWork);
			}
			
			//ユニットを削除
			telopGroup.arrayUnit.Remove(telopUnit);
			
			// An emptied group is removed so the layer no longer counts toward IsAction. The next
			// Regist on that layer creates a new group at the end of arrayTelop.
			if(telopGroup.arrayUnit.Count == 0){
				arrayTelop.Remove(telopGroup);
			}
			
		}
	}
	
	//計算
	public void Calc(){
		
		// Only the front unit of each group ages, so the tick of a queued unit does not advance
		// until it reaches the front. The state machines compare tick with seconds, for example
		// more than 2.0 seconds of display.
		foreach (TelopGroup telopGroup in arrayTelop)
		{
			//最初のユニットを計算
			if(telopGroup.arrayUnit.Count > 0){
				TelopUnit telopUnit = telopGroup.arrayUnit[0] as TelopUnit;
				telopUnit.tick += Time.deltaTime;
			}
		}
	}
	
	//表示
	public void Disp(){

		//一旦スプライトグループを取得
		ArrayList arrayWork = new ArrayList();
		// Draws and advances the notices in one pass. The update delegate of each group's front
		// unit runs once here, and its sprites and any dialog it owns are drawn only when that
		// delegate returns true.
		foreach (TelopGroup telopGroup in arrayTelop)
		{
			//最初のユニットを表示
			if(telopGroup.arrayUnit.Count > 0){
				TelopUnit telopUnit = telopGroup.arrayUnit[0] as TelopUnit;

				// A unit counts as done when its delegate returns false, which every Calc* method
				// does in its FINISH case, or when it has no update delegate.
				if(telopUnit.delegateUpdate != null && telopUnit.delegateUpdate(telopUnit)==true){

					foreach (Sprite spriteWork in telopUnit.arraySprite)
					{
						spriteWork.Disp();
					}

					if (telopUnit.levelUpDialog != null)
					{
						telopUnit.levelUpDialog.Disp();
					}

					if (telopUnit.itemCardDialog != null)
					{
						telopUnit.itemCardDialog.Disp();
					}

					if (telopUnit.dropItemDialog != null)
					{
						telopUnit.dropItemDialog.Disp();
					}

					if (telopUnit.useMagicTelop != null)
					{
						telopUnit.useMagicTelop.Disp();
					}

					if (telopUnit.eventDialog != null)
					{
						telopUnit.eventDialog.Disp();
					}

				}else{
					// Finished units are collected rather than unregistered on the spot, because
					// UnRegist can remove a group from arrayTelop while this foreach is
					// enumerating it.
					arrayWork.Add(telopUnit);
				}
			}
		}
		
		//削除予定スプライトも削除
		foreach (TelopUnit telopUnitWork in arrayWork)
		{
			// Unregistering after the loop frees the unit's sprites and destroys its GameObjects.
			// The next queued unit on that layer then becomes the front for the following Calc and
			// Disp.
			UnRegist(telopUnitWork);
		}
	}

	//登録済みアクションが存在するかのチェック
	public bool CheckAction(TELOP_TYPE type)
	{
		// Returns early for an empty list; the loops below would return false in that case anyway.
		if (arrayTelop.Count == 0)
		{
			return false;
		}

		foreach (TelopGroup telopGroup in arrayTelop)
		{
			// Checks every unit, queued ones included, so a type counts as present from Add until
			// UnRegist removes it.
			foreach (TelopUnit telopUnit in telopGroup.arrayUnit)
			{
				if (telopUnit.type == type)
				{
					return true;
				}
			}
		}

		return false;
	}

	//テロップ追加
	public TelopUnit Add(TELOP_TYPE type, Hashtable hashParam, TELOP_LAYER layer = TELOP_LAYER.MIDDLE)
	{


		// Maps a notice type to its update and finish delegates; a type not listed here registers
		// nothing and returns null. The layer defaults to MIDDLE, and its integer value becomes
		// the depth of every sprite and dialog the unit creates.
		TelopUnit telopUnit = null;
		switch(type)
		{
			//777
			case TELOP_TYPE.THREE_SEVEN:
				telopUnit = Regist(TELOP_TYPE.THREE_SEVEN, layer, CalcForThreeSeven, FinishForThreeSeven, hashParam);
				// The Global running flags are raised at registration, while the unit may still be
				// queued behind another. FINISH of the matching state machine lowers them again.
				Global.runningForTelopThreeSeven = true;
				break;

			//BAR
			case TELOP_TYPE.THREE_BAR:
				telopUnit = Regist(TELOP_TYPE.THREE_BAR, layer, CalcForThreeBar, FinishForThreeBar, hashParam);
				Global.runningForTelopThreeBAR = true;
				break;

			//レベルアップ
			case TELOP_TYPE.LEVEL_UP:
				// Types other than the two slot hits register a null finish delegate.
				telopUnit = Regist(TELOP_TYPE.LEVEL_UP, layer, CalcForLevelUp, null, hashParam);
				break;

			case TELOP_TYPE.ITEM_CARD:
				telopUnit = Regist(TELOP_TYPE.ITEM_CARD, layer, CalcForItemCard, null, hashParam);
				break;

			case TELOP_TYPE.DROP_ITEM:
				telopUnit = Regist(TELOP_TYPE.DROP_ITEM, layer, CalcForDropItem, null, hashParam);
				break;

			case TELOP_TYPE.USE_MAGIC:
				telopUnit = Regist(TELOP_TYPE.USE_MAGIC, layer, CalcForUseMagic, null, hashParam);
				break;

			case TELOP_TYPE.EVENT:
				telopUnit = Regist(TELOP_TYPE.EVENT, layer, CalcForEvent, null, hashParam);
				break;
		}
		
		return telopUnit;

	}

	//Finishを動かす〜
	public void SetFinish(TelopUnit telopUnit)
	{
		// A null unit, such as the null that Add returns for an unlisted type, is logged and
		// ignored.
		if (telopUnit == null)
		{
			Debug.Log("TelopManager::SetFinish - empty.");
			return;
		}
		// Invokes the finish delegate directly. Only THREE_SEVEN and THREE_BAR units have one, so
		// callers pass one of those.
		telopUnit.delegateFinish(telopUnit);
	}

	//アクション中かどうか
	public bool IsAction()
	{
		// Returns true while any group exists; UnRegist removes a group as soon as its last unit
		// leaves.
		return arrayTelop.Count > 0 ? true : false ;
	}

	//777
	bool CalcForThreeSeven(TelopUnit telopUnit)
	{
		// Runs the 777 notice one stage per call. IDLE resets the unit and shared flags, INIT
		// starts a screen flash, ACTION1 waits for the flash to end and plays the hit sound, and
		// ACTION2 stacks three logo sprites. ACTION3 holds the logo, ACTION5 waits for its
		// fade-out, and FINISH clears the Global flags and returns false. A close request during
		// ACTION2 branches to ACTION2_CANCEL, which fades the sprites by hand.
		ArrayList arraySprite = telopUnit.arraySprite;
		switch(telopUnit.actionType){

		case TELOP_ACTION_TYPE.IDLE:
		//初期化
			telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
			telopUnit.waiting = false;
			telopUnit.waitingSet = true;
			telopUnit.rotCnt = 0;				//回転位置
			// The spin step is 2π/180 radians per call, so rotCnt completes one turn in 180 calls;
			// it advances only in ACTION3 to ACTION5.
			telopUnit.rotCntAdd = 2 * Mathf.PI / 180;		//回転速度
			// Resetting the tap flag and the lock here lets the first close request for this
			// notice raise the push lock again through closeShow.
			flgCloseShowForStandby = false;
			mIsLock = false;
			break;
			
		case TELOP_ACTION_TYPE.INIT:
			telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
			flgCloseShow = false;
			// ACTION1 polls screenFlash.IsFlash until this flash has ended.
			mainGame.screenFlash.Add(20.0f);
			break;

		case TELOP_ACTION_TYPE.ACTION1:
			if(mainGame.screenFlash.IsFlash() == false){
				telopUnit.tick = 0;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;
				soundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_HIT_THREE_SEVEN);
			}
			break;

		case TELOP_ACTION_TYPE.ACTION2:
			// Adds one logo sprite per call once more than 0.5 seconds have passed since the last
			// one, until there are three. Tick restarts at each addition, and ACTION1 set it to 0,
			// so the sprites appear at roughly 0.5, 1.0 and 1.5 seconds.
			if(arraySprite.Count < 3 && telopUnit.tick > 0.5f){
				telopUnit.tick = 0;
				Sprite telop_success = new Sprite("Texture/MainGame/01main_777logo");
				float w = 550f * ratioWidth;
				float h = 436f * ratioHeight;
				telop_success.rect = new Rect((Screen.width - w) / 2, (Screen.height - h) / 2, w, h);
				telop_success.scaleMode = ScaleMode.StretchToFill;
				// The order of steps matters. The start values (transparent, scale 20) are set
				// before ResetAnimeForAlpha and ResetAnimeForScale, and the end values (opaque,
				// scale 1) are set after them.
				telop_success.alphaColor = 0.0f;
				telop_success.animeFinenessForAlpha = 20.0f;
				telop_success.scaleWidth = 20.0f;
				telop_success.scaleHeight =20.0f;
				telop_success.animeFinenessForScale = 20.0f;
				telop_success.depth = (int)telopUnit.layer;
				telop_success.pushedCallBackFunc = dummyCallback;
				telop_success.ResetAnimeForAlpha();
				telop_success.ResetAnimeForScale();
				
				//表示
				telop_success.alphaColor = 1.0f;
				telop_success.scaleWidth = 1.0f;
				telop_success.scaleHeight = 1.0f;
				telop_success.Disp();
				
				arraySprite.Add(telop_success);
				
			}
			
			//アニメ待ち
			if(arraySprite.Count == 3){
				// Once all three sprites exist, this stage waits on the newest sprite's scale
				// animation. When it ends, the older copies at indices 0 to Count-2 (0 and 1) are
				// made transparent so only the last logo stays visible, and the hit voice plays.
				Sprite telopSprite = arraySprite[(arraySprite.Count - 1)] as Sprite;

				if(telopSprite.IsAnimeForScale() == false){
					for(int cnt2 = 0 ; cnt2 <= arraySprite.Count - 2 ; cnt2++){
						Sprite telopSprite2 = arraySprite[cnt2] as Sprite;
						telopSprite2.alphaColor = 0.0f;
					}
					telopUnit.tick = 0;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
					VoiceMan.GetInstance().PlaySound(VoiceData.Situation.Hit777,true);
				}
			}

			// This check runs after the additions, so a close request in the same call overrides
			// the move to ACTION3 made above.
			if (flgCloseShow) {
				flgCloseShow = false;
				_alphaForCancel = 1.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2_CANCEL;
			}
			break;

		
		//閉じる
		case TELOP_ACTION_TYPE.ACTION2_CANCEL:
			if(arraySprite != null){
				// Fades by hand: _alphaForCancel goes 1.0, 0.5 and then 0.0 over two calls.
				// ACTION5 then waits for the last sprite's alpha animation before FINISH.
				_alphaForCancel -= 0.5f;
				foreach (Sprite spriteWork in arraySprite)
				{
					spriteWork.alphaColor = _alphaForCancel;
				}
				if(_alphaForCancel <= 0.0f){
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
				}
			} else {
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
			}
			break;
			
		//カードを次第に見えなくする
		case TELOP_ACTION_TYPE.ACTION3:
			Sprite telop_card1 = arraySprite[0] as Sprite;
			// Leaves once the first sprite's alpha animation has settled and more than 5 seconds
			// have passed, or at once on a close request. The last sprite then fades out with a
			// fineness of 40, and ACTION5 waits for that fade.
			if((telop_card1.IsAnimeForAlpha() == false && telopUnit.tick > 5.0f) || flgCloseShow){
				flgCloseShow = false;
				Sprite telop_success = arraySprite[(arraySprite.Count - 1)] as Sprite;
				telop_success.animeFinenessForAlpha = 40f;
				telop_success.alphaColor = 0.0f;
				// waitingSet starts true in IDLE and is cleared by FinishForThreeSeven, so waiting
				// ends up false here if SetFinish was called earlier.
				telopUnit.waiting = telopUnit.waitingSet;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
			}
			
			break;
			
		case TELOP_ACTION_TYPE.ACTION4:
			if(telopUnit.waiting == false){
				telopUnit.tick = 0;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
				
				foreach (GameObject objectWork in telopUnit.arrayGameObject)
				{
					objectWork.transform.position = new Vector3(100,-10,-30);
				}
			}
			break;
			
		case TELOP_ACTION_TYPE.ACTION5:
			Sprite telop_success2 = arraySprite[(arraySprite.Count - 1)] as Sprite;
			if(telop_success2.IsAnimeForAlpha() == false){
				telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
			}
			
			break;

		case TELOP_ACTION_TYPE.FINISH:
			// Lowers the running flag raised in Add and clears the shared close flags, then
			// returns false so that Disp unregisters the unit.
			Global.runningForTelopThreeSeven = false;
			Global.nextButtonUse = false;
			flgCloseShowForStandby = false;
			flgCloseShow = false;
			mainGame.TipsStart(12);
			return false;
		}

		switch(telopUnit.actionType){
			
		case TELOP_ACTION_TYPE.ACTION3:
		case TELOP_ACTION_TYPE.ACTION4:
		case TELOP_ACTION_TYPE.ACTION5:
			// The spin counter wraps at 2π; for example, 180 steps of 2π/180 reach about 2π and
			// wrap. In ACTION5 the first wrap also zeroes the step, so the spin stops at 0 and
			// rotCnt stays 0 afterwards.
			telopUnit.rotCnt += telopUnit.rotCntAdd;
			if(telopUnit.rotCnt >= 2 * Mathf.PI){
				telopUnit.rotCnt -= 2 * Mathf.PI;
				if(telopUnit.actionType == TELOP_ACTION_TYPE.ACTION5){
					telopUnit.rotCnt = 0;
					telopUnit.rotCntAdd = 0;
				}
			}
			break;
		}
		
		// Tap detection runs after the stage change and uses the newest sprite. The comparisons
		// rely on the declared order of TELOP_ACTION_TYPE: from ACTION3 on any tap on the sprite
		// raises flgCloseShowForStandby, and in the ACTION2 range a tap counts only once all three
		// sprites exist.
		if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION3){
			if(arraySprite != null){
				Sprite telop_success = arraySprite[(arraySprite.Count - 1)] as Sprite;
				telop_success.UpdatePush(telop_success.rect, 1);
		     	if (telop_success.IsPush() == true) {
		         	flgCloseShowForStandby = true;
		     	}
			}
		}else if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2){

			if (arraySprite != null && arraySprite.Count > 2) {
				Sprite telopSprite = arraySprite[(arraySprite.Count - 1)] as Sprite;
				telopSprite.UpdatePush(telopSprite.rect, 1);
				if (telopSprite.IsPush() == true) {
					flgCloseShowForStandby = true;
				}
			}
		}
		return true;
	}

	//BAR
	bool CalcForThreeBar(TelopUnit telopUnit)
	{

		// Runs the same stages as CalcForThreeSeven with different numbers. Sprites come 0.1
		// seconds apart, the logo scales from 0 and turns from 180 degrees to 0, the cancel fade
		// drops by 0.2 per call, the hold lasts more than 6 seconds, and ACTION5 also finishes
		// when there is no sprite.
		ArrayList arraySprite = telopUnit.arraySprite;
		switch(telopUnit.actionType){

		case TELOP_ACTION_TYPE.IDLE:
			//初期化
			telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
			telopUnit.waiting = false;
			telopUnit.waitingSet = true;
			telopUnit.rotCnt = 0;				//回転位置
			telopUnit.rotCntAdd = 2 * Mathf.PI / 180;		//回転速度
			flgCloseShowForStandby = false;
			mIsLock = false;

			break;

		case TELOP_ACTION_TYPE.INIT:
			telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
			flgCloseShow = false;
			mainGame.screenFlash.Add(20.0f);
			break;

		case TELOP_ACTION_TYPE.ACTION1:
			if(mainGame.screenFlash.IsFlash() == false){
				telopUnit.tick = 0;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;
				soundManager.PlayOneShotForSE(SE_PTN_TYPE.SLOT_HIT_THREE_BAR);
			}
			break;
			
		case TELOP_ACTION_TYPE.ACTION2:
			// With tick reset in ACTION1, the three sprites appear at roughly 0.1, 0.2 and 0.3
			// seconds.
			if(arraySprite.Count < 3 && telopUnit.tick > 0.1f){
				telopUnit.tick = 0;
				Sprite telop_success = new Sprite("Texture/MainGame/01main_barlogo");
				float w = 550f * ratioWidth;
				float h = 410f * ratioHeight;
				telop_success.rect = new Rect((Screen.width - w) / 2, (Screen.height - h) / 2, w, h);
				telop_success.scaleMode = ScaleMode.StretchToFill;
				telop_success.alphaColor = 0.0f;
				telop_success.animeFinenessForAlpha = 30.0f;
				// Scale and rotation start at 0 and 180 here, and their end values are set after
				// the reset calls, following the same order as the 777 logo.
				telop_success.scaleWidth = 0.0f;
				telop_success.scaleHeight =0.0f;
				telop_success.animeFinenessForScale = 30.0f;
				telop_success.rotAngle = 180.0f;
				telop_success.animeFinenessForRot = 30.0f;
				telop_success.depth = (int)telopUnit.layer;
				telop_success.pushedCallBackFunc = dummyCallback;
				telop_success.ResetAnimeForAlpha();
				telop_success.ResetAnimeForScale();
				telop_success.ResetAnimeForRot();
				
				//表示
				telop_success.alphaColor = 1.0f;
				telop_success.scaleWidth = 1.0f;
				telop_success.scaleHeight = 1.0f;
				telop_success.rotAngle = 0;
				telop_success.Disp();
				
				arraySprite.Add(telop_success);
				
			}
			
			//アニメ待ち
			if(arraySprite.Count == 3){
				Sprite telopSprite = arraySprite[(arraySprite.Count - 1)] as Sprite;
				
				if(telopSprite.IsAnimeForScale() == false){
					for(int cnt2 = 0 ; cnt2 <= arraySprite.Count - 2 ; cnt2++){
						Sprite telopSprite2 = arraySprite[cnt2] as Sprite;
						telopSprite2.alphaColor = 0.0f;
					}
					telopUnit.tick = 0;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
					VoiceMan.GetInstance().PlaySound(VoiceData.Situation.HitBarMadoke,true);
				}
			}


			if (flgCloseShow) {
				flgCloseShow = false;
				_alphaForCancel = 1.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2_CANCEL;
			}
			break;
			
			//閉じる
		case TELOP_ACTION_TYPE.ACTION2_CANCEL:
			if(arraySprite != null){
				// Lowers the alpha by 0.2 per call: 1.0, 0.8, 0.6, 0.4, 0.2 and then about 0.
				// Float rounding of the repeated subtraction decides whether the fifth or the
				// sixth call reaches 0.
				_alphaForCancel -= 0.2f;
				foreach (Sprite spriteWork in arraySprite)
				{
					spriteWork.alphaColor = _alphaForCancel;
				}
				if(_alphaForCancel <= 0.0f){
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
				}
			} else {
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
			}
			break;

		case TELOP_ACTION_TYPE.ACTION3:
			Sprite telop_card1 = arraySprite[0] as Sprite;
			// Has the same exit rule as the 777 hold, but after more than 6.0 seconds.
			if((telop_card1.IsAnimeForAlpha() == false && telopUnit.tick > 6.0f) || flgCloseShow){
				flgCloseShow = false;
				Sprite telop_success = arraySprite[(arraySprite.Count - 1)] as Sprite;
				telop_success.animeFinenessForAlpha = 40f;
				telop_success.alphaColor = 0.0f;
				telopUnit.waiting = telopUnit.waitingSet;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
			}
			
			break;
			
		case TELOP_ACTION_TYPE.ACTION4:
			if(telopUnit.waiting == false){
				telopUnit.tick = 0;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION5;
				
				foreach (GameObject objectWork in telopUnit.arrayGameObject)
				{
					objectWork.transform.position = new Vector3(100,-10,-30);
				}
			}
			break;
			
		case TELOP_ACTION_TYPE.ACTION5:
			// An empty sprite list goes straight to FINISH instead of indexing the last sprite.
			if(arraySprite == null || arraySprite.Count < 1){
				telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
			}else{

				Sprite telop_success2 = arraySprite[(arraySprite.Count - 1)] as Sprite;
				if(telop_success2.IsAnimeForAlpha() == false){
					telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
				}
			}
			
			break;
			
		case TELOP_ACTION_TYPE.FINISH:
			Global.runningForTelopThreeBAR = false;
			Global.nextButtonUse = false;
			flgCloseShow = false;
			flgCloseShowForStandby = false;
			mainGame.TipsStart(12);
			return false;
		}
		
		switch(telopUnit.actionType){
			
		case TELOP_ACTION_TYPE.ACTION3:
		case TELOP_ACTION_TYPE.ACTION4:
		case TELOP_ACTION_TYPE.ACTION5:
			telopUnit.rotCnt += telopUnit.rotCntAdd;
			if(telopUnit.rotCnt >= 2 * Mathf.PI){
				telopUnit.rotCnt -= 2 * Mathf.PI;
				if(telopUnit.actionType == TELOP_ACTION_TYPE.ACTION5){
					telopUnit.rotCnt = 0;
					telopUnit.rotCntAdd = 0;
				}
			}
			break;
		}
		

		if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION3){
			if(arraySprite != null){
				Sprite telop_success = arraySprite[(arraySprite.Count - 1)] as Sprite;
				telop_success.UpdatePush(telop_success.rect, 1);
		     	if (telop_success.IsPush() == true) {
		         	flgCloseShowForStandby = true;
		     	}
			}
			
		}else if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2){
			
			if (arraySprite != null && arraySprite.Count > 2) {
				Sprite telopSprite = arraySprite[(arraySprite.Count - 1)] as Sprite;
				// During ACTION2 a tap counts only once GetScaleAnimFramePercent reports at least
				// 0.5 for the newest sprite.
				if(telopSprite.GetScaleAnimFramePercent() >= 0.5f){
					telopSprite.UpdatePush(telopSprite.rect, 1);
					if (telopSprite.IsPush() == true) {
						flgCloseShowForStandby = true;
					}
				}
			}
		}
		return true;
	}

	//使用お知らせ
	private bool CalcForUseMagic(TelopUnit telopUnit){

		// Runs the magic-use notice. ACTION1 builds a centred UseMagicTelop from
		// hashParam["resName"] and plays a voice chosen by that name, and ACTION2 waits for the
		// slide-in to end (IsAnimeForPos). ACTION3 holds for 2 seconds, ACTION4 waits for the
		// fade-out, and FINISH also clears Global.nextButtonUse.
		switch(telopUnit.actionType)
		{
			case TELOP_ACTION_TYPE.IDLE:
				telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
				telopUnit.waiting = false;
				flgCloseShowForStandby = false;
				mIsLock = false;
			break;
			
			case TELOP_ACTION_TYPE.INIT:
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
				flgCloseShow = false;
				break;
				
			//中身生成
			case TELOP_ACTION_TYPE.ACTION1:

				const float W_UseMagicTelop = 618f;
				const float H_UseMagicTelop = 450f;
				float dialogWidth = W_UseMagicTelop * ratioWidth;
				// Height is scaled by ratioWidth too, which keeps the 618 by 450 proportions. For
				// example, at a ratioWidth of 0.5 the dialog is 309 by 225, centred by subtracting
				// each size from the screen size and halving the result.
				float dialogHeight = H_UseMagicTelop * ratioWidth;

				// hashParam must carry "resName": a missing key yields null, and the Equals calls
				// below would then throw.
				string resName = telopUnit.hashParam["resName"] as string;
				telopUnit.useMagicTelop = new UseMagicTelop(
					new Rect(
						(Screen.width - dialogWidth) / 2, 
						(Screen.height - dialogHeight) / 2, 
						dialogWidth, dialogHeight
					),
					resName
				);
				telopUnit.useMagicTelop.depth = (int)telopUnit.layer;
				telopUnit.useMagicTelop.animeFineness = 10.0f;
				telopUnit.useMagicTelop.pushedCallBackFunc = dummyCallback;
				telopUnit.useMagicTelop.Disp();
				telopUnit.tick = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;

				// A voice plays only on an exact match with one of these resource names; any other
				// name gets only the sound effect below.
				if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_coin100")){
	                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemCoin100,true);
                }else if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_coin1000")){
	                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemCoin1000,true);
                }else if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_exp2")){
	                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemExperience,true);
                }else if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_pusher")){
	                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemPusherSpeedUp,true);
                }else if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_shake")){
	                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemShake,true);
                }else if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_sidecover")){
	                VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemSideBlock,true);
                }else if(resName.Equals("Texture/MainGame/UseMagic/terop_mg_auto")){
					VoiceMan.GetInstance().PlaySound(VoiceData.Situation.UseItemAuto,true);
				}

				soundManager.PlayOneShotForSE(SE_PTN_TYPE.LEVEL_UP);
				break;

			//アップからの表示
			case TELOP_ACTION_TYPE.ACTION2:
				Sprite useMagicXX = telopUnit.useMagicTelop.spriteMain;
				if(useMagicXX.IsAnimeForPos() == false){
					telopUnit.tick = 0;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
				}
				// A close request during the slide-in fades the dialog out quickly with a fineness
				// of 3, instead of the 20 used after the hold.
				if (flgCloseShow) {
					flgCloseShow = false;
					telopUnit.useMagicTelop.animeFinenessForAlpha = 3.0f;
					telopUnit.useMagicTelop.alphaColor = 0.0f;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
				}
				break;

			//静かにさせる
			case TELOP_ACTION_TYPE.ACTION3:
				// Fades out after more than 2 seconds of display or on a close request, whichever
				// comes first.
				if (telopUnit.tick > 2.0f || flgCloseShow){
					flgCloseShow = false;
					telopUnit.useMagicTelop.animeFinenessForAlpha = 20f;
					telopUnit.useMagicTelop.alphaColor = 0.0f;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
				}
				
				break;
				
			case TELOP_ACTION_TYPE.ACTION4:
				
				Sprite useMagicXX2 = telopUnit.useMagicTelop.spriteMain;
				if (useMagicXX2.IsAnimeForAlpha() == false){
					telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
				}
				
				break;

			case TELOP_ACTION_TYPE.FINISH:
				flgCloseShow = false;
				flgCloseShowForStandby = false;
				Global.nextButtonUse = false;
				return false;
		}

		
		// From ACTION3 on, this notice raises flgCloseShowForStandby on every call without
		// checking for a tap. During ACTION2 a tap counts only when it hits the sliding dialog
		// near its resting place.
		if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION3){
			flgCloseShowForStandby = true;
		}else if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2){
			Sprite useMagicXX = telopUnit.useMagicTelop.spriteMain;
			// The hit rectangle follows the slide: it copies the dialog rect and replaces its y
			// with the sprite's current workPosY.
			Rect targetRect1 = new Rect(telopUnit.useMagicTelop.rect);
			targetRect1.y = useMagicXX.workPosY;
			
			if (telopUnit.useMagicTelop.IsPushForParentWithRect(targetRect1)) {
				// Near means within 35 percent of the sprite height of its resting y, which is
				// rect.y plus offsetPosY. For example, a sprite 400 pixels high accepts the tap
				// once it is within 140 pixels.
				if(Mathf.Abs(useMagicXX.workPosY - (useMagicXX.rect.y + useMagicXX.offsetPosY)) < useMagicXX.rect.height * 0.35f){
	             	flgCloseShowForStandby = true;
				}
			}
		}


		return true;
	}

	//イベント通知
	private bool CalcForEvent(TelopUnit telopUnit) 
	{
		// Runs the event notice, built from "resName" and "resNameSub". It follows the magic-use
		// stage layout but has no voice and no close branch during the slide-in.
		switch (telopUnit.actionType)
		{
			case TELOP_ACTION_TYPE.IDLE:
				telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
				telopUnit.waiting = false;
				flgCloseShowForStandby = false;
				mIsLock = false;
				break;

			case TELOP_ACTION_TYPE.INIT:
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
				flgCloseShow = false;
				break;

			//中身生成
			case TELOP_ACTION_TYPE.ACTION1:
				const float W_Dialog = 320f;
				const float H_Dialog = 400f;
				float dialogWidth = W_Dialog * ratioWidth;
				// Base size 320 by 400, both scaled by ratioWidth; for example, a ratioWidth of
				// 1.5 gives 480 by 600.
				float dialogHeight = H_Dialog * ratioWidth;

				string resName = telopUnit.hashParam["resName"] as string;
				string resNameSub = telopUnit.hashParam["resNameSub"] as string;
				telopUnit.eventDialog = new EventDialog(
				new Rect(
					(Screen.width - dialogWidth) / 2,
					(Screen.height - dialogHeight) / 2,
					dialogWidth, dialogHeight
				),
				resName,
				resNameSub
			);
				telopUnit.eventDialog.depth = (int)telopUnit.layer;
				telopUnit.eventDialog.animeFineness = 10.0f;
				telopUnit.eventDialog.pushedCallBackFunc = dummyCallback;
				telopUnit.eventDialog.Disp();
				telopUnit.tick = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;
				
				soundManager.PlayOneShotForSE(SE_PTN_TYPE.LEVEL_UP);
				break;

			//アップからの表示
			case TELOP_ACTION_TYPE.ACTION2:
				// ACTION2 does not read flgCloseShow, so a close request made during the slide-in
				// stays set and ends the hold as soon as ACTION3 runs.
				Sprite eventSprite = telopUnit.eventDialog.spriteMain;
				if (eventSprite.IsAnimeForPos() == false)
				{
					telopUnit.tick = 0;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
				}
				break;

			//静かにさせる
			case TELOP_ACTION_TYPE.ACTION3:
				if (telopUnit.tick > 2.0f || flgCloseShow) {
					flgCloseShow = false;
					telopUnit.eventDialog.animeFinenessForAlpha = 20f;
					telopUnit.eventDialog.alphaColor = 0.0f;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
				}
				break;

			case TELOP_ACTION_TYPE.ACTION4:

				Sprite eventSprite2 = telopUnit.eventDialog.spriteMain;
				if (eventSprite2.IsAnimeForAlpha() == false)
				{
					telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
				}

				break;

			case TELOP_ACTION_TYPE.FINISH:
				flgCloseShow = false;
				flgCloseShowForStandby = false;
				Global.nextButtonUse = false;
				return false;
		}


		if (telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2)
		{
			// From ACTION2 on, any tap on the dialog is accepted, whatever point the slide has
			// reached.
			if (telopUnit.eventDialog.IsPushForParent())
			{
				flgCloseShowForStandby = true;
			}
		}


		return true;
	}
	
	//ドロップアイテム（レアでない、グリフシードなど）取得お知らせ
	private bool CalcForDropItem(TelopUnit telopUnit){

		// Runs the drop-item notice with the magic-use stage layout. It uses a 424 by 266 dialog,
		// an optional "isJem" flag and a voice chosen by resource name.
		switch(telopUnit.actionType)
		{
		case TELOP_ACTION_TYPE.IDLE:
			telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
			telopUnit.waiting = false;
			flgCloseShowForStandby = false;
			mIsLock = false;
			break;
			
		case TELOP_ACTION_TYPE.INIT:
			telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
			flgCloseShow = false;
			break;
			
			//中身生成
		case TELOP_ACTION_TYPE.ACTION1:
			
			const float W_DropItemTelop = 424f;
			const float H_DropItemTelop = 266f;
			float dialogWidth = W_DropItemTelop * ratioWidth;
			float dialogHeight = H_DropItemTelop * ratioWidth;
			
			// "resName" is required. The optional flags are stored as strings and read with
			// bool.Parse, which accepts "True" or "False" in any letter case and throws
			// FormatException for other text; an absent key gives false.
			string resName = telopUnit.hashParam["resName"] as string;
			
			//ジェム扱いか
			bool isJem = telopUnit.hashParam.ContainsKey("isJem") == true ? bool.Parse(telopUnit.hashParam["isJem"] as string) : false;
			telopUnit.dropItemDialog = new DropItemDialog(
				new Rect(
					(Screen.width - dialogWidth) / 2, 
					(Screen.height - dialogHeight) / 2, 
					dialogWidth, dialogHeight
				), resName, isJem);
			telopUnit.dropItemDialog.depth = (int)telopUnit.layer;
			telopUnit.dropItemDialog.animeFineness = 10.0f;
			telopUnit.dropItemDialog.pushedCallBackFunc = dummyCallback;
			telopUnit.dropItemDialog.Disp();
			telopUnit.tick = 0.0f;
			telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;
				
			bool isSpecial = telopUnit.hashParam.ContainsKey("isSpecial") == true ? bool.Parse(telopUnit.hashParam["isSpecial"] as string) : false;
			bool isWeapon = telopUnit.hashParam.ContainsKey("isWeapon") == true ? bool.Parse(telopUnit.hashParam["isWeapon"] as string) : false;

			//取得ボイス流す。
			if(resName.Equals("Texture/MainGame/DropItem/terop_id_gs")){
				
				// The grief-seed branch passes the result of WitchController.isCompleteWinWitch as
				// the second PlaySound argument, where the other branches pass true.
				bool compForVoice = WitchController.isCompleteWinWitch();
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemGrifSeed,compForVoice);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_10coin")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItem10Coin,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_sg_kyoko")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemEggSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_sg_sayaka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemEggSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_sg_mami")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemEggSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_sg_homura")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemEggSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_sg_madoka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemEggSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/03_terop_id_sg_kyoko")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpeicalItemSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/03_terop_id_sg_sayaka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpeicalItemSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/03_terop_id_sg_mami")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpeicalItemSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/03_terop_id_sg_homura")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpeicalItemSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/03_terop_id_sg_madoka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpeicalItemSoulGem,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/02_terop_id_arms_kyoko")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemMagicalPrize,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/02_terop_id_arms_sayaka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemMagicalPrize,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/02_terop_id_arms_mami")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemMagicalPrize,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/02_terop_id_arms_homura")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemMagicalPrize,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/02_terop_id_arms_madoka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItemMagicalPrize,true);
			}

			soundManager.PlayOneShotForSE(SE_PTN_TYPE.LEVEL_UP);
			break;
			
			//アップからの表示
		case TELOP_ACTION_TYPE.ACTION2:
			Sprite itemTelopSprite = telopUnit.dropItemDialog.spriteMain;
			if(itemTelopSprite.IsAnimeForPos() == false){
				telopUnit.tick = 0;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
			}
			if (flgCloseShow) {
				flgCloseShow = false;
				telopUnit.dropItemDialog.animeFinenessForAlpha = 20.0f;
				telopUnit.dropItemDialog.alphaColor = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
			}
			break;
			
			//静かにさせる
		case TELOP_ACTION_TYPE.ACTION3:
			if (telopUnit.tick > 2.0f || flgCloseShow){
				flgCloseShow = false;
				telopUnit.dropItemDialog.animeFinenessForAlpha = 20f;
				telopUnit.dropItemDialog.alphaColor = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
			}
			
			break;
			
		case TELOP_ACTION_TYPE.ACTION4:
			
			Sprite itemTelopSprite2 = telopUnit.dropItemDialog.spriteMain;
			if (itemTelopSprite2.IsAnimeForAlpha() == false){
				telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
			}
			
			break;
			
		case TELOP_ACTION_TYPE.FINISH:
			flgCloseShow = false;
			flgCloseShowForStandby = false;
			Global.nextButtonUse = false;
			return false;
		}
		
		
		// From ACTION3 on, a tap must hit the dialog (IsPushForParent) to raise
		// flgCloseShowForStandby. During ACTION2 the moving-rectangle rule below applies instead.
		if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION3){
			if (telopUnit.dropItemDialog.IsPushForParent())
			{
				flgCloseShowForStandby = true;
			}
		}else if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2){
			Sprite itemTelopSprite = telopUnit.dropItemDialog.spriteMain;
			Rect targetRect1 = new Rect(telopUnit.dropItemDialog.rect);
			targetRect1.y = itemTelopSprite.workPosY;
			
			if (telopUnit.dropItemDialog.IsPushForParentWithRect(targetRect1)) {
				// Uses the same slide-in window as the magic-use notice: 35 percent of the sprite
				// height.
				if(Mathf.Abs(itemTelopSprite.workPosY - (itemTelopSprite.rect.y + itemTelopSprite.offsetPosY)) < itemTelopSprite.rect.height * 0.35f){
		         	flgCloseShowForStandby = true;
				}
		     }
			
		}
		
		
		return true;
		
	}


	//アイテムゲットお知らせ
	private bool CalcForItemCard(TelopUnit telopUnit){

		// Runs the item-get card. ACTION1 sizes and builds an ItemCardDialog from several
		// hashParam entries, picks a voice by resource name or object type, and plays the item
		// sound. The later stages match the drop-item notice, except that the slide-in tap window
		// is 25 percent.
		switch(telopUnit.actionType)
		{
		case TELOP_ACTION_TYPE.IDLE:
			telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
			telopUnit.waiting = false;
			flgCloseShowForStandby = false;
			mIsLock = false;
			break;
			
		case TELOP_ACTION_TYPE.INIT:
			telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
			flgCloseShow = false;
			break;
			
			//中身生成
		case TELOP_ACTION_TYPE.ACTION1:
			// Base size 410 by 344, which the flags below override in order, so a special item's
			// size takes precedence over the jem size. At a ratioWidth of 1, jem alone gives 500
			// by 414, spItem with spLevelUp gives 400 by 510, and spItem alone gives 400 by 400.
			float W_Dialog = 410 * ratioWidth;
			float H_Dialog = 344 * ratioWidth;
			
			bool jem = telopUnit.hashParam.ContainsKey("Jem") == true ? bool.Parse(telopUnit.hashParam["Jem"] as string) : false;
			bool spItem = telopUnit.hashParam.ContainsKey("spItem") == true ? bool.Parse(telopUnit.hashParam["spItem"] as string) : false;
			bool spLevelUp = telopUnit.hashParam.ContainsKey("spLevelUp") == true ? bool.Parse(telopUnit.hashParam["spLevelUp"] as string) : false;
			
			// Numeric entries are optional and default to 0; int.Parse throws on text that is not
			// an integer.
			int level = telopUnit.hashParam.ContainsKey("level" ) == true ? int.Parse(telopUnit.hashParam["level" ] as string) : 0;
			int itemValue = telopUnit.hashParam.ContainsKey("itemValue" ) == true ? int.Parse(telopUnit.hashParam["itemValue" ] as string) : 0;
			int subIndex = telopUnit.hashParam.ContainsKey("subIndex" ) == true ? int.Parse(telopUnit.hashParam["subIndex" ] as string) : 0;
			int objType = -1;

			if(jem == true){
				W_Dialog = 500 * ratioWidth;
				H_Dialog = 414 * ratioWidth;
			}
			
			//特召喚特別アイテムの場合は大きくする
			if(spItem == true && spLevelUp == true){
				W_Dialog = 400 * ratioWidth;
				H_Dialog = 510 * ratioWidth;
				
				// "itemObjType" is required for special items and read only for them. Otherwise
				// objType stays -1, which matches none of the object-type checks in the voice
				// chain.
				objType = int.Parse(telopUnit.hashParam["itemObjType"] as string);
			}else if(spItem == true && spLevelUp == false){
				W_Dialog = 400 * ratioWidth;
				H_Dialog = 400 * ratioWidth;

				objType = int.Parse(telopUnit.hashParam["itemObjType"] as string);
			}
			
			string resName = telopUnit.hashParam["resName"] as string;
			// "resName" and "collectionPer" are required; a missing key passes null to int.Parse,
			// which throws ArgumentNullException.
			int collecPer = int.Parse(telopUnit.hashParam["collectionPer"] as string);
			
			telopUnit.itemCardDialog = new ItemCardDialog(
				new Rect(
					(Screen.width - W_Dialog) / 2, 
					(Screen.height - H_Dialog) / 2, 
					W_Dialog, H_Dialog
				),resName,
				collecPer,jem,spItem,spLevelUp,
				level,objType,subIndex,itemValue
			);
			// Unlike the other dialogs, this one is not drawn at creation. Disp draws
			// itemCardDialog once this update returns true.
			telopUnit.itemCardDialog.depth = (int)telopUnit.layer;
			telopUnit.itemCardDialog.animeFineness = 10.0f;
			telopUnit.itemCardDialog.pushedCallBackFunc = dummyCallback;
			telopUnit.tick = 0.0f;
			telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;
			
			// The voice chain checks resource names first, then object types, then further names,
			// and the first match wins.
			if(resName.Equals("Texture/MainGame/ItemCard/terop_gs")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemGrifSeed,true);
			}else if(resName.Equals("Texture/MainGame/DropItem/terop_id_10coin")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItem10Coin,true);
			}else if(objType == 50){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeMadoka,true);
			}else if(objType == 52){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeHomura,true);
			}else if(objType == 54){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeSayaka,true);
			}else if(objType == 56){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpeicalItemMagicalPrizeMami,true);
			}else if(objType == 58){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeKyoko,true);
			}else if(objType == 51){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponMadoka,true);
			}else if(objType == 53){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponHomura,true);
			}else if(objType == 55){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpeicalItemMagicalPrizeWeaponSayaka,true);
			}else if(objType == 57){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponMami,true);
			}else if(objType == 59){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeWeaponKyoko,true);
			}else if(resName.Equals("Texture/MainGame/ItemCard/sg_kyoko")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeEggKyoko,true);
			}else if(resName.Equals("Texture/MainGame/ItemCard/sg_sayaka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeEggSayaka,true);
			}else if(resName.Equals("Texture/MainGame/ItemCard/sg_mami")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpeicalItemMagicalPrizeEggMami,true);
			}else if(resName.Equals("Texture/MainGame/ItemCard/sg_homura")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeEggHomura,true);
			}else if(resName.Equals("Texture/MainGame/ItemCard/sg_madoka")){
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItemMagicalPrizeEggMadoka,true);
			}else if(resName.Equals("Texture/MainGame/MagicalPrise/terop_mpcomp_bg_madoka")){
				bool compForVoice = false;
                // For the completion artwork, the voice's second argument is true only when
                // IsCompleteMagicalPrize finds both special-item levels of that character at 5 or
                // more.
                if (this.IsCompleteMagicalPrize(VoiceItem.Character.Madoka)) {
                    compForVoice = true;
                }
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.MagicalPrizeCompleteMadoka,compForVoice);
			}else if(resName.Equals("Texture/MainGame/MagicalPrise/terop_mpcomp_bg_homura")){
				bool compForVoice = false;
                if (this.IsCompleteMagicalPrize(VoiceItem.Character.Homura)) {
                    compForVoice = true;
                }
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.MagicalPrizeCompleteHomura,compForVoice);
			}else if(resName.Equals("Texture/MainGame/MagicalPrise/terop_mpcomp_bg_sayaka")){
				bool compForVoice = false;
                if (this.IsCompleteMagicalPrize(VoiceItem.Character.Sayaka)) {
                    compForVoice = true;
                }
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.MagicalPrizeCompleteSayaka,compForVoice);
			}else if(resName.Equals("Texture/MainGame/MagicalPrise/terop_mpcomp_bg_mami")){
				bool compForVoice = false;
                if (this.IsCompleteMagicalPrize(VoiceItem.Character.Mami)) {
                    compForVoice = true;
                }
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.MagicalPrizeCompleteMami,compForVoice);
			}else if(resName.Equals("Texture/MainGame/MagicalPrise/terop_mpcomp_bg_kyoko")){
				bool compForVoice = false;
                if (this.IsCompleteMagicalPrize(VoiceItem.Character.Kyoko)) {
                    compForVoice = true;
                }
				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.MagicalPrizeCompleteKyoko,compForVoice);
			}

			soundManager.PlayOneShotForSE(SE_PTN_TYPE.ITEM_GET);
			
			Sprite dialog2 = telopUnit.itemCardDialog.spriteMain;
			dialog2.text = string.Empty;
			break;
			
			//アップからの表示
		case TELOP_ACTION_TYPE.ACTION2:
			Sprite itemTelopSprite = telopUnit.itemCardDialog.spriteMain;
			if(itemTelopSprite.IsAnimeForPos() == false){
				telopUnit.tick = 0;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
			}
			if (flgCloseShow) {
				flgCloseShow = false;
				telopUnit.itemCardDialog.animeFinenessForAlpha = 20.0f;
				telopUnit.itemCardDialog.alphaColor = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
			}
			break;
			
			//静かにさせる
		case TELOP_ACTION_TYPE.ACTION3:
			if (telopUnit.tick > 2.0f || flgCloseShow){
				flgCloseShow = false;
				telopUnit.itemCardDialog.animeFinenessForAlpha = 20f;
				telopUnit.itemCardDialog.alphaColor = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
			}
			
			break;
			
		case TELOP_ACTION_TYPE.ACTION4:
			
			Sprite itemTelopSprite2 = telopUnit.itemCardDialog.spriteMain;
			if (itemTelopSprite2.IsAnimeForAlpha() == false){
				telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
			}
			
			break;
			
		case TELOP_ACTION_TYPE.FINISH:
			flgCloseShow = false;
			flgCloseShowForStandby = false;
			
			return false;
		}
		
		
		if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION3){
			if (telopUnit.itemCardDialog.IsPushForParent()){
				flgCloseShowForStandby = true;
			}
		}else if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2){
			Rect targetRect1 = new Rect(telopUnit.itemCardDialog.rect);
			Sprite itemTelopSprite = telopUnit.itemCardDialog.spriteMain;
			targetRect1.y = itemTelopSprite.workPosY;
			
			if (telopUnit.itemCardDialog.IsPushForParentWithRect(targetRect1)) {
				// Here the window is 25 percent of the sprite height; for example, a 344-pixel
				// sprite accepts taps within 86 pixels of its resting y.
				if(Mathf.Abs(itemTelopSprite.workPosY - (itemTelopSprite.rect.y + itemTelopSprite.offsetPosY)) < itemTelopSprite.rect.height * 0.25f){
		         	flgCloseShowForStandby = true;
				}
		     }
			
		}
		
		
		return true;
		
	}

	// ウィッチの魔法少女アイテムを全て集めたか
	bool IsCompleteMagicalPrize(VoiceItem.Character character)
	{
		// Both special-item levels start at 0, so a character without a case below returns false.
		int objType1 = 0;        // 魔法少女アイテム１
		int objType2 = 0;        // 魔法少女アイテム２

		switch (character)
        {
            case VoiceItem.Character.Madoka:
                objType1 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_1);
                objType2 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_2);
                Debug.Log("Madoka");
                break;

            case VoiceItem.Character.Homura:
                objType1 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_3);
                objType2 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_4);
                Debug.Log("Homura");
                break;

            case VoiceItem.Character.Sayaka:
                objType1 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_5);
                objType2 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_6);
                Debug.Log("Mami");
                break;

            case VoiceItem.Character.Mami:
                objType1 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_7);
                objType2 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_8);
                Debug.Log("Sayaka");
                break;

            case VoiceItem.Character.Kyoko:
                objType1 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_9);
                objType2 = Global.GetSpecialAbilityLevel(ITEM_OBJ_TYPE.SPECIAL_ITEM_10);
                Debug.Log("Kyoko");
                break;

            default:
                break;

        }

        Debug.Log(objType1);
        Debug.Log(objType2);

        // Complete means both levels are at 5 or more; for example, levels 5 and 4 give false.
        if (objType1 >= 5 && objType2 >= 5)
        {
            return true;
        }

        return false;
	}
	
	
	/// <summary>
	/// Empty handler given to every sprite's and dialog's pushedCallBackFunc. Taps are read through
	/// IsPush and IsPushForParent instead.
	/// </summary>
	void dummyCallback(int index)
	{
	}
	
	
	//レベルアップ通知　計算部
	bool CalcForLevelUp(TelopUnit telopUnit){

		// Runs the level-up notice. ACTION1 shows the gains of the next level, and ACTION2 applies
		// the level-up once the dialog has slid in or a close request arrives. ACTION3 holds for 2
		// seconds and ACTION4 waits for the fade-out.
		switch(telopUnit.actionType)
		{
			case TELOP_ACTION_TYPE.IDLE:
				telopUnit.actionType = TELOP_ACTION_TYPE.INIT;
				telopUnit.waiting = false;
				flgCloseShowForStandby = false;
				mIsLock = false;
			break;
			
			case TELOP_ACTION_TYPE.INIT:
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION1;
				flgCloseShow = false;
				break;
				
			//中身生成
			case TELOP_ACTION_TYPE.ACTION1:
				float dialogWidth = 558 * ratioWidth;
				float dialogHeight = 388 * ratioWidth;
				
				// Reads the balance row for Global.level + 1, the level about to be reached. For
				// example, at level 4 it shows the gains in row 5, which ACTION2 applies after
				// raising the level to 5; the values are strings parsed with int.Parse.
				Hashtable hashParam2 = GameBalance.GetInfoFromLevel(Global.level + 1, Global.gameBalanceNewVersion);
				int addCoinMax = (int)int.Parse(hashParam2["addHaveCoin"] as string);
				int addRecoveryTime = (int)int.Parse(hashParam2["addRecoveryTime"] as string);
				int addSlotChargeCnt = (int)int.Parse(hashParam2["addChargeCnt"] as string);
				int topPanelFunds = (int)int.Parse(hashParam2["addCollection"] as string);
				
				// A positive addCollection value calls mainGame.UpdateStoryNumber at display time,
				// before the level itself changes.
				if( topPanelFunds > 0 ) {
					mainGame.UpdateStoryNumber();
				}
				
				telopUnit.levelUpDialog = new LevelUpDialog(
					new Rect(
						(Screen.width - dialogWidth) / 2, 
						(Screen.height - dialogHeight) / 2, 
						dialogWidth, dialogHeight
					),
					addCoinMax,
					addRecoveryTime,
					addSlotChargeCnt,
					topPanelFunds
				);
				telopUnit.levelUpDialog.depth = (int)telopUnit.layer;
				telopUnit.levelUpDialog.animeFineness = 10.0f;
				telopUnit.levelUpDialog.pushedCallBackFunc = dummyCallback;
				telopUnit.levelUpDialog.Disp();
				telopUnit.tick = 0.0f;
				telopUnit.actionType = TELOP_ACTION_TYPE.ACTION2;

				VoiceMan.GetInstance().PlaySound(VoiceData.Situation.LevelUpMadoka,true);
				soundManager.PlayOneShotForSE(SE_PTN_TYPE.LEVEL_UP);

				break;

			//アップからの表示
		case TELOP_ACTION_TYPE.ACTION2:
				Sprite levelUpSprite = telopUnit.levelUpDialog.spriteMain;
				if(levelUpSprite.IsAnimeForPos() == false || flgCloseShow){
					// Global.level advances here, once the slide-in ends or a tap skips it; the
					// tap then fades out below in the same frame.
					Global.level++;
					mainGame.TipsStart(10);

					// Reads the same balance row as ACTION1, now addressed by the raised level.
					Hashtable hashParam = GameBalance.GetInfoFromLevel(Global.level, Global.gameBalanceNewVersion);
					int levelAddCoinMax = (int)int.Parse(hashParam["addHaveCoin"] as string);
					int levelAddRecoveryTime = (int)int.Parse(hashParam["addRecoveryTime"] as string);
					int levelAddSlotChargeCnt = (int)int.Parse(hashParam["addChargeCnt"] as string);

					//レベルアップ時に全てのメーターを加算。
					Global.haveCoinMax += levelAddCoinMax;
					// The coin cap grows, and haveCoinAddWait shrinks by the recovery-time value.
					// Slot charge is not added here but later, through a timer.
					Global.haveCoinAddWait -= levelAddRecoveryTime;

					Global.dropItem.GriefSeedStartDrop(ITEM_OBJ_TYPE.GRIEF_SEED_D);

					if (levelAddCoinMax > 0)
					{
						// A coin-cap increase starts the animation on the scene object named
						// "HaveCoin(Clone)". That object must exist at this point, because
						// GetComponent on a null Find result would throw.
						GameObject goWork = UnityEngine.GameObject.Find("HaveCoin(Clone)");
						HaveCoin haveCoinWork = (HaveCoin)goWork.GetComponent("HaveCoin");
						haveCoinWork.StartAnime();
					}

					//スロットチャージ加算　時間差
					if(levelAddSlotChargeCnt > 0){
						SlotChargeAddOfDelay(levelAddSlotChargeCnt);
					}

					// The save comes after every Global change in this branch, so the saved state
					// already holds the new level and coin values.
					mainGame.gameController.SaveGameScene(0);

			
					telopUnit.tick = 0;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION3;
				}
				if (flgCloseShow) {
					flgCloseShow = false;
					telopUnit.levelUpDialog.animeFinenessForAlpha = 20.0f;
					telopUnit.levelUpDialog.alphaColor = 0.0f;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
				}
				break;
				
			//静かにさせる
			case TELOP_ACTION_TYPE.ACTION3:
				if (telopUnit.tick > 2.0f || flgCloseShow){
					flgCloseShow = false;
					telopUnit.levelUpDialog.animeFinenessForAlpha = 20f;
					telopUnit.levelUpDialog.alphaColor = 0.0f;
					telopUnit.actionType = TELOP_ACTION_TYPE.ACTION4;
				}
				
				break;
				
			case TELOP_ACTION_TYPE.ACTION4:

				Sprite levelUpSprite3 = telopUnit.levelUpDialog.spriteMain;
				if (levelUpSprite3.IsAnimeForAlpha() == false){
					telopUnit.actionType = TELOP_ACTION_TYPE.FINISH;
				}

				break;

			case TELOP_ACTION_TYPE.FINISH:
				flgCloseShow = false;
				flgCloseShowForStandby = false;
			return false;
		}
		
		
		// In ACTION3 or later, a tap on the dialog raises flgCloseShowForStandby. Without such a
		// tap, the else branch still runs for those stages and applies the moving-rectangle rule.
		if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION3 && telopUnit.levelUpDialog.IsPushForParent()){
			flgCloseShowForStandby = true;
		}else if(telopUnit.actionType >= TELOP_ACTION_TYPE.ACTION2){
			Rect targetRect1 = new Rect(telopUnit.levelUpDialog.rect);
			Sprite levelUpSprite = telopUnit.levelUpDialog.spriteMain;
			// This dialog slides horizontally, so the hit rectangle takes the sprite's current
			// workPosX.
			targetRect1.x = levelUpSprite.workPosX;
			
			if (telopUnit.levelUpDialog.IsPushForParentWithRect(targetRect1)) {
				// A tap counts within 10 percent of the sprite width of its resting x; for
				// example, a 558-pixel-wide sprite gives a 55.8-pixel window.
				if(Mathf.Abs(levelUpSprite.workPosX - (levelUpSprite.rect.x + levelUpSprite.offsetPosX)) < levelUpSprite.rect.width * 0.1f){
		         	flgCloseShowForStandby = true;
				}
		     }
			
		}
		
		
		return true;
	}
	
	//通常のプッシュで消えるタイプのポップ
	public bool IsCloseShow(){
		// Reports a tap accepted by the front notice. It stays true until that notice's FINISH or
		// the next notice's IDLE clears it.
		return flgCloseShowForStandby;
	}
	
	//プッシュでとじる
	public bool closeShow{
		// Setting true requests a close that the current stage consumes when it checks
		// flgCloseShow.
		get {
			return flgCloseShow;
		}
		set {
			flgCloseShow = value;
			// Only the first true after a notice's IDLE raises the push lock and sets mIsLock.
			// Later requests for the same notice change only flgCloseShow.
			if(value && mIsLock == false){
				flgCloseShowForPushLock = true;
				mIsLock = true;
			}
		}
	}
	
	//closeShowセット時のプッシュロック
	public bool IsPushLockForCloseShow(){
		
		// Returns the lock as it was before this call. The call that sees the left mouse button
		// released (Input.GetMouseButtonUp(0)) still returns true but clears the lock, so the next
		// call returns false.
		bool resWork = flgCloseShowForPushLock;
		
		if(flgCloseShowForPushLock == true && Input.GetMouseButtonUp(0)){
			flgCloseShowForPushLock = false;
		}
		
		return resWork;
	}
	
	/// <summary>
	/// True from the first accepted close request until the next notice's IDLE stage resets it.
	/// </summary>
	public bool IsLock(){
		return mIsLock;
	}



	//777
	bool FinishForThreeSeven(TelopUnit telopUnit)
	{
		// Runs through SetFinish. Clearing waitingSet makes ACTION3 copy false into waiting when
		// it ends the hold.
		telopUnit.waiting = false;
		telopUnit.waitingSet = false;
		return true;
	}


	//BAR
	bool FinishForThreeBar(TelopUnit telopUnit)
	{
		// Does the same as FinishForThreeSeven, for the BAR notice.
		telopUnit.waiting = false;
		telopUnit.waitingSet = false;
		return true;
	}

	
	//レベルアップ　スロットチャージ加算　時間差
	private void SlotChargeAddOfDelay(int addSlotChargeCnt)
	{
		
		// Schedules SlotChargeAdd through TimerManager with a Timer built from 4.0f and the charge
		// count.
		Timer timer = new Timer(
			4.0f,SlotChargeAdd,null,false,addSlotChargeCnt,"No Name"
		);
		TimerManager.Add(timer);
	}
	
	//レベルアップ　スロットチャージ加算　時間差
	private bool SlotChargeAdd(float param,Timer timer)
	{
		// The count arrives as a float and the cast truncates it; for example, 3.0f raises
		// slotChargeMax by 3.
		Global.slotChargeMax += (int)param;
		return true;
	}

}
