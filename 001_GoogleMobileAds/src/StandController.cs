/*
 * Spawns the stand, pusher, pusher start marker and shutter, then animates them every frame. The
 * pusher's z moves between a rear stop and a front stop at a speed scaled by global values. When
 * Global.levelUpFlag is set while the pusher moves near the back, it switches to a level-up stroke
 * that is twice as fast and reaches further, and it drops coins when the level-up ends. The
 * shutter slides in or out following Global.sutterMove, and StartAnimeForBaseShake starts a short
 * dip of the stand.
 */
using UnityEngine;

public class StandController : MonoBehaviour{

	public AudioClip audioSutter;


	GameObject objStandBaseBack;			//水平器
	GameObject objStandBase;				//土台
	GameObject objStandBaseGuard;			//土台の金具
	GameObject objSutter;					//遮断機
	Vector3 sutterPos = Vector3.zero;		//遮断機ポジション
	
	float valStandAnimeCnt;					//足場のアニメーションカウンタ
	STAND_ANIME_TYPE standAnimeType = STAND_ANIME_TYPE.NONE;		//足場のアニメーションタイプ
	float valWaitTime;
	float valOfsY;
	int valProc;
	
	//押しだし機の最大座標
	const float MAX_PUSHER_POS = -0.58f;

	//押しだし機の最小座標
	const float MIN_PUSHER_POS_DEF = 8.513942f;

	//レベルアップ時の最大座標
	const float MAX_PUSHER_LEVELUP = -16f;
	
	//押しだしスピード
	const float PUSHER_SPEED = 5.0f;
	
	//押出しが止まっている時間
	float mWaitPusher = 0f;
	
	//押出しが移動状態
	bool mPusherMoveState = false;
	
	//レベルアップ時の押出し位置判定
	bool posFlag = false;
	
	
	void Start (){
		GameObject pf = (GameObject)Resources.Load("Prefabs/Stand");
		// The prefab asset's own position is set before Instantiate, so the clone spawns there;
		// the GameObject.Find calls below rely on the "(Clone)" names Unity gives these copies.
		pf.transform.position = new Vector3(100f, -17.1012f , 6.149292f);
		Instantiate(pf);
		
		pf = (GameObject)Resources.Load("Prefabs/StandPusher");
		pf.transform.position = new Vector3(100f, -17.1012f, 6.149292f);
		Instantiate(pf);

		pf = (GameObject)Resources.Load("Prefabs/PusherInitPos");
		pf.transform.position = new Vector3(100f, -17.1012f, 6.149292f);
		Instantiate(pf);

		pf = (GameObject)Resources.Load("Prefabs/Sutter");
		pf.transform.position = new Vector3(103.3567f, -7.13924f, -8.15062f);
		objSutter =(GameObject)Instantiate(pf);
		sutterPos = objSutter.transform.position;

		
		objStandBaseBack = GameObject.Find("StandPusher(Clone)");
		objStandBase = GameObject.Find("Stand(Clone)");
		objStandBaseGuard = GameObject.Find("StandBaseGuard");
		
		valStandAnimeCnt = MIN_PUSHER_POS_DEF;
		
		Global.mLevelPusherMax = false;
	}
	
	void Update (){
		if(posFlag)
		{
			UpdateForLevelUpPusher();
		}
		else
		{
			UpdateForPusher();
		}
		UpdateForSutter();

		UpdateForAnime();
	}
	
	//足場のアニメーションカウンタ更新通常時
	private void UpdateForPusher()
	{
		
		//押しだし待機状態
		if(			mWaitPusher	>	0)
		{
			mWaitPusher -= Time.deltaTime;
			return;
		}
		
		//押しだし
		if(mPusherMoveState	==	false )
		{
			//押しだし動作中
			valStandAnimeCnt -= PUSHER_SPEED * (Global.pusherSpeedTime + Global.mSpPusherSpeedAdd)* Time.deltaTime;

			// When the two speed globals sum to 1, the pusher moves 5 units a second, so the
			// 9.09-unit stroke takes about 1.8 s each way, followed by a 0.5 s pause at the back.
			if(valStandAnimeCnt	<=	MAX_PUSHER_POS)
			{
				//押しだし移動状態
				valStandAnimeCnt = MAX_PUSHER_POS;
				mPusherMoveState = true;
			}
		}
		//押しだし引き戻し
		else
		{
			//引き戻し動作中
			valStandAnimeCnt += PUSHER_SPEED * (Global.pusherSpeedTime + Global.mSpPusherSpeedAdd) * Time.deltaTime;
			
			if(valStandAnimeCnt	>=	MIN_PUSHER_POS_DEF)
			{
				//押出止まり状態
				valStandAnimeCnt = MIN_PUSHER_POS_DEF;
				
				mPusherMoveState = false;
				mWaitPusher = 0.5f;
			}
		}
		
		Vector3 pos = new Vector3(100f, -17.15f + valOfsY, valStandAnimeCnt);
		objStandBaseBack.transform.position = pos;
		
		//全ての分岐子が無くなるまでレベルアップ中とする
		if(objStandBaseBack.transform.position.z	>	5.5f 
			&& Global.levelUpFlag)
		{
			// Level-up mode can begin only in a frame where the pusher moves, not during the
			// pause, and only while it is behind z 5.5.
			posFlag = true;
		}
		
	}
	//足場のアニメーションカウンタ更新特定ステージ(レベルアップ)
	private void UpdateForLevelUpPusher()
	{
			//押しだし
			if(mPusherMoveState	==	false )
			{
				//押しだし動作中
				valStandAnimeCnt -= PUSHER_SPEED * (Global.pusherSpeedTime + Global.mSpPusherSpeedAdd)* 2  * Time.deltaTime;

				// The stroke runs at twice the normal speed and reaches -16 instead of -0.58;
				// Global.mLevelPusherMax stays true from the front stop until the pusher is back
				// at the rear.
				if(valStandAnimeCnt	<=	MAX_PUSHER_LEVELUP)
				{
					//押しだし移動状態
					valStandAnimeCnt = MAX_PUSHER_LEVELUP;
					mPusherMoveState = true;
					Global.mLevelPusherMax = true;
				}
			}
			//押しだし引き戻し
			else
			{
				//引き戻し動作中
				valStandAnimeCnt += PUSHER_SPEED * (Global.pusherSpeedTime + Global.mSpPusherSpeedAdd) * 2 * Time.deltaTime;
				
				if(valStandAnimeCnt	>=	MIN_PUSHER_POS_DEF)
				{
					//押出止まり状態
					valStandAnimeCnt = MIN_PUSHER_POS_DEF;
					
					mPusherMoveState = false;
					Global.mLevelPusherMax = false;
					
					// The end of the level-up is decided here, before the decrement below: with
					// countLevelUp at 1 and no other change, the first return only lowers it to 0,
					// and the next return clears levelUpFlag.
					if(Global.countLevelUp == 0 )
					{
						Global.levelUpFlag = false;
					}
				}
			}
			

			Vector3 pos = new Vector3(100f, -17.15f + valOfsY, valStandAnimeCnt);
			objStandBaseBack.transform.position = pos;
			
			// This holds in the frame the pusher snaps back, so it runs once per stroke; the coins
			// drop in the same frame that levelUpFlag is cleared.
			if(valStandAnimeCnt	>=	MIN_PUSHER_POS_DEF	)
			{
				//全てのレベルアップ図柄が消滅、且つ押し出し位置が固定された場合レベルコイン付与
				//元の位置に戻りきってないと正しくレベルコインが渡されない(ラストの時スキップ出来るようになったため)
				if(!Global.levelUpFlag	&&	posFlag)
				{
					posFlag = false;
					Global.dropItem.DropCoinNormal(15);
				}
				else if(Global.levelUpFlag)
				{
					posFlag = true;
				}
				Global.countLevelUp--;	
				if(Global.countLevelUp < 0)
				{
					Global.countLevelUp = 0;
				}
			}
	}
	
	//足場のアニメーション
	private void UpdateForAnime() {
		
		switch  (standAnimeType) {
			
		case STAND_ANIME_TYPE.BASE_SHAKE:
			{
				switch  (valProc)  {
				
				// Step 0 lowers the stand by 0.2 for 0.1 s; valOfsY also lowers the pusher through
				// its y.
				case 0:
					valOfsY = -0.2f;
					valWaitTime = 0.1f;
					++valProc;
					break;
				
				case 1:
					valWaitTime -= Time.deltaTime;
					if  (valWaitTime <= 0)  {
						valWaitTime = 0;
						valOfsY = 0.0f;
						objStandBaseGuard.transform.position = new Vector3(100f, -12.42f, -14.5f );
						++valProc;
					}
					break;
				
				// Runs in the frame after the wait; it moves the guard to x 0 and ends the shake
				// so it can be started again.
				default:
					objStandBaseGuard.transform.position = new Vector3(0f, -20.89f, -14.5f );
					standAnimeType = STAND_ANIME_TYPE.NONE;
					valProc = 0;
					break;
				}
				
				objStandBase.transform.position = new Vector3(100f, -17.1012f + valOfsY, 6.149292f);
			}
			break;
		}
	}
	
	//遮断機の位置更新
	private void UpdateForSutter()
	{
		//出ている
		if(Global.sutterMove == false)
		{
			// Moves 0.1 per frame, not scaled by Time.deltaTime, so the 1.87-unit travel between
			// -8.15062 (out) and -10.01688 (stowed) takes about 19 frames.
			sutterPos.z += 0.1f;
			if(sutterPos.z > -8.15062f )
			{
				sutterPos.z = -8.15062f;
			}
		}
		//格納されている
		else
		{
			sutterPos.z -= 0.1f;
			if(sutterPos.z < -10.01688f )
			{
				sutterPos.z = -10.01688f;
			}
		}
		objSutter.transform.position = sutterPos;
	}
	
	//足場のアニメーション開始(土台振動だけ行う)
	public void StartAnimeForBaseShake() {
		standAnimeType = STAND_ANIME_TYPE.BASE_SHAKE;
		valProc = 0;
	}
	
	//図柄押出し位置の保存
	public void SaveStateForPusher()
	{
		// Stores the pusher's z for the current stage under "pusherState".
		SaveManager.SetValueFromStage(Global.stage, "pusherState", valStandAnimeCnt);
	}
}
