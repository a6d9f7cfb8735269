/*
 * Shows a speech board above the character. A requested TALK_STATE becomes a prefab path and an X
 * offset; CreateTalk instantiates it, and Update fades it in by 0.05 per frame, holds it until 2
 * seconds after creation, then fades it out and destroys it. Each frame ChanegTalkPos runs first
 * and checks whether the character has left the spot the current board was made for. If so, it
 * destroys the board and requests the matching state for the new spot, which CreateTalk builds in
 * the same frame. The reference positions come from a KyubeController on the same GameObject.
 */
using UnityEngine;

public class KyubeTalkController : MonoBehaviour 
{
	private GameObject mObjTalk = null;
	//------------------------
	private float		UP_POSY = 0f;
	private float		RIGHT_POSX = 0f;
	private float		LEFT_POSX = 0f;
	//------------------------
	private float		mNowPosY = 0f;
	private float		mNowPosX = 0f;
	//------------------------
	private float		mOffsetPosX		= 0f;
	private Transform	mTransform;
	//------------------------
	private bool		mAlphaChange	= false;
	private float		mAlpha			= 0f;
	private float		mTime			= 0f;
	//------------------------
	private TALK_STATE	mTalkState		= TALK_STATE.TALK_NONE;
	private TALK_STATE	mOldTalkState	= TALK_STATE.TALK_NONE;

	void Start () 
	{
		mTransform = this.transform;

		KyubeController	cont;
		cont				=(KyubeController)this.gameObject.GetComponent("KyubeController");
		UP_POSY				= cont.GetConstantPos( 0 );
		RIGHT_POSX			= cont.GetConstantPos( 1 );
		LEFT_POSX			= cont.GetConstantPos( 2 );
	}
	
	void Update () 
	{
		//------------------------------
		// ビルボード 座標変更チェック
		// キューブが移動した場合の対応
		//------------------------------
		ChanegTalkPos();

		CreateTalk();

		if( null != mObjTalk )
		{
			// The board follows the character every frame, 3.5 units above it at the stored X
			// offset.
			mObjTalk.transform.position = new Vector3( mTransform.position.x + mOffsetPosX, 
													   mTransform.position.y + 3.5f, 
													   mTransform.position.z
													 );
			if( false == mAlphaChange )
			{
				// Fading in takes 20 frames from 0 to 1; the board is then held until 2 seconds
				// after it was created.
				if( 1f > mAlpha )
				{
					mAlpha += 0.05f;
					mObjTalk.renderer.material.color = new Color( 1f, 1f, 1f, mAlpha );
				}
				else if( 2f <= ( Time.time - mTime ) )
				{
					mAlphaChange = true;
				}
			}
			else
			{
				if( 0f < mAlpha )
				{
					mAlpha -= 0.05f;
					mObjTalk.renderer.material.color	= new Color( 1f, 1f, 1f, mAlpha );
				}
				else
				{
					// After the fade-out both states return to NONE, so no position-based
					// replacement fires until a new request arrives.
					mAlphaChange	= false;
					Destroy(		mObjTalk );
					mObjTalk		= null;
					mAlpha			= 0f;
					mTime			= 0f;
					mTalkState		= TALK_STATE.TALK_NONE;
					mOldTalkState   = TALK_STATE.TALK_NONE;
				}
			}
		}
	}
	/// <summary>
	/// Only stores the request, replacing any pending one; it takes effect at the next CreateTalk.
	/// </summary>
	public void SetTalkState( TALK_STATE state )
	{
		mTalkState = state;
	}
	public bool IsTalk()
	{
		return ( null == mObjTalk ) ? false : true;
	}
	//-----------------
	// ビルボード生成
	//-----------------
	private void CreateTalk()
	{
		if( mTalkState == TALK_STATE.TALK_NONE )
		{
			return;
		}

		string path;
		// The path ends with the enum's numeric value; for example, a state whose value is 3 loads
		// TalkBoad03.
		path = "Prefabs/KyubeTalk/TalkBoad0" + (int)mTalkState;

		mOffsetPosX = GetTalkPos( mTalkState );

		GameObject	TalkObj;
		TalkObj		= (GameObject)Resources.Load( path );
		mObjTalk	= (GameObject)GameObject.Instantiate( TalkObj, new Vector3( mTransform.position.x + mOffsetPosX, 
																			   mTransform.position.y + 3.5f,
																			   mTransform.position.z
																			), 
																		Quaternion.AngleAxis( 77, Vector3.left )
														  );

		mObjTalk.renderer.material.color = new Color( 1f, 1f, 1f, mAlpha );
		mTime = Time.time;

		// The request moves into mOldTalkState and is cleared, so each request builds exactly one
		// board.
		mOldTalkState = mTalkState;
		mTalkState = TALK_STATE.TALK_NONE;
	}
	//----------------------------------------
	// 座標置換が必要なため一旦初期化
	//----------------------------------------
	private void ChangeInit()
	{
		if( null != mObjTalk )
		{
			GameObject.Destroy( mObjTalk );
		}
		mObjTalk	= null;
	}
	//----------------------------------------
	// キューブが移動した時の位置調整
	//----------------------------------------
	private void ChanegTalkPos()
	{
		mNowPosY = mTransform.position.y;
		mNowPosX = mTransform.position.x;

		switch( mOldTalkState )
		{
			// 待機メッセージ、勝利横回転
		case TALK_STATE.TALK_WITCH_RIGHT:
		case TALK_STATE.TALK_STAND_SWING_RIGHT:
			if( mNowPosY < UP_POSY )
			{
				ChangeInit();
				SetTalkState( mOldTalkState == TALK_STATE.TALK_STAND_SWING_RIGHT ? TALK_STATE.TALK_STAND_SWING_RIGHT_AIR : TALK_STATE.TALK_WITCH_RIGHT_AIR );
			}
			else if( mNowPosX == LEFT_POSX )
			{
				ChangeInit();
				SetTalkState( mOldTalkState == TALK_STATE.TALK_STAND_SWING_RIGHT ? TALK_STATE.TALK_STAND_SWING_CENTER : TALK_STATE.TALK_WITCH_CENTER );
			}
			break;
			// 勝利横回転と待機メッセージ
		case TALK_STATE.TALK_WITCH_LEFT:
		case TALK_STATE.TALK_STAMD_SWING_LEFT:
			if( mNowPosY < UP_POSY )
			{
				ChangeInit();
				SetTalkState( mOldTalkState == TALK_STATE.TALK_STAMD_SWING_LEFT ? TALK_STATE.TALK_STAND_SWING_RIGHT_AIR : TALK_STATE.TALK_WITCH_RIGHT_AIR );
			}
			else if( mNowPosX == RIGHT_POSX )
			{
				ChangeInit();
				SetTalkState( mOldTalkState == TALK_STATE.TALK_STAMD_SWING_LEFT ? TALK_STATE.TALK_STAND_SWING_RIGHT : TALK_STATE.TALK_WITCH_RIGHT );
			}
			break;
			// ジャンプ
		case TALK_STATE.TALK_WITCH_CENTER:
		case TALK_STATE.TALK_STAND_SWING_CENTER:
			if( mNowPosY >= UP_POSY )
			{
				ChangeInit();
				SetTalkState( mOldTalkState == TALK_STATE.TALK_STAND_SWING_CENTER ? TALK_STATE.TALK_STAND_SWING_RIGHT : TALK_STATE.TALK_WITCH_RIGHT );
			}
			break;
		default:
			break;
		}
	}

	// オフセット値の取得
	private float GetTalkPos( TALK_STATE state )
	{
		float val = 0f;
		switch( state )
		{
		case TALK_STATE.TALK_777:
		case TALK_STATE.TALK_BAR:
		case TALK_STATE.TALK_WITCH_CENTER:
		case TALK_STATE.TALK_STAND_SWING_CENTER:
			val = 0f;
			break;
		case TALK_STATE.TALK_WITCH_RIGHT:
		case TALK_STATE.TALK_STAND_SWING_RIGHT:
			val = -6f;
			break;
		case TALK_STATE.TALK_WITCH_LEFT:
		case TALK_STATE.TALK_STAMD_SWING_LEFT:
			val = 6f;
			break;
		}
		return val;
	}
}
