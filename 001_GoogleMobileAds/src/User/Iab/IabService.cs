/*
 * Drives an Android in-app purchase one step per frame through a static state machine. All billing
 * work goes through a Java service object that Init gets from the current Unity activity, so Init
 * must run before anything else. A caller sets the product with SetProductId, moves the state to
 * SETUPSTART with SetState (or calls Verify), calls IabUpdate every frame, and reads the outcome
 * with GetResult. The state, product id, retry count and result are shared statics, so only one
 * purchase or verify can be in progress at a time.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using User.Iab;

namespace User.Iab{
public class IabService
{
	/// <summary>
	/// The Unity activity. Init sets it and Release disposes it.
	/// </summary>
	private static AndroidJavaObject mUnityPlayerActivity = null;
	public const string SKU_GAS = "gas";
	
	// request number for purchase flow
	private const int RC_REQUEST = 10001;
	
	public enum IAB_STATE{
		NONE,
		
		SETUPSTART,
		SETUP,

		INVENTORYSTART,
		INVENTORY,
		
		PAYLOADSTART,
		PAYLOAD,
		FLOWSTART,
		FLOW,
		VERIFYSTART,
		VERIFY,
		CONSUMESTART,
		CONSUME,
		
		UPDATESTART,
		UPDATE,
		ERROR,
		CANCEL,
		SETUPSTART_VERIFY,
		SETUP_VERIFY,
		INVENTORYSTART_VERIFY,
		INVENTORY_VERIFY,
		END,
	}
	
	// http.request number for payload
	public const int PAYLOAD_WWW_NO = 0x01000000;
	
	// http.request number for verify
	public const int VERIFY_WWW_NO = 0x01000001;
	
	// http.request number for consume
	public const int CONSUME_WWW_NO = 0x01000002;
	
	// popup management no
	public const int RESULT_POPNO_NO = 0x01000000;
	
	public enum IAP_RESULT{
		IAP_RESULT_NONE,
		IAP_RESULT_OK,
		IAP_RESULT_VERIFY_EXIST,
		IAP_RESULT_VERIFY_NONE,
		IAP_RESULT_VERIFY_ERROR,
		IAP_RESULT_CANCEL,
		IAP_RESULT_ERROR,
	}
	
	/// <summary>
	/// A failed consume is retried until mRetryCnt goes above this value.
	/// </summary>
	private const int IAB_RETRY_MAX = 5; // max number of retry
	
	private static void SaveToLocal_IABData(string data, string orderId){
	}
	
	// 実行結果を返して良いか
	public static IAP_RESULT GetResult(){
		return mIapResult;
	}

	// 実行結果をクリアする
	public static void ClearResult(){
		mIapResult = IAP_RESULT.IAP_RESULT_NONE;
	}

	private static IAB_STATE mIabState;
	
	private static int mRetryCnt;
	// 不正実行チェック
	private static bool mIsFrowCheck;
	// インベントリ更新チェック
	private static bool mIsInvUpdate;
	
	//update用フラグ
	public static void SetInvUpdate(){
		// On the next SETUPSTART after setup has finished, the flow goes through INVENTORYSTART to
		// refresh the inventory before buying.
		mIsInvUpdate = true;
	}

	private static string mProductId;
	
	// app verify用データ
	private static string mSendOrderId;
	private static string mSendData;
	protected static void SetTouchEnable(CommonBase baseObject, bool touch){
	}

	
	public static void SetState(IAB_STATE state){
		mIabState = state;
	}
	
	public static IAB_STATE GetState(){
		return mIabState;
	}
	
	public static void SetSendData(string str, string data ){
		mSendOrderId = str;
		mSendData = data;
	}

	/// <summary>
	/// Asks the Java service four times, in this order, and returns false at the first check that
	/// fails.
	/// </summary>
	public static bool GetIabSupported(){
		if( GetSetupFinished() == false ){
			return false;
		}
		
		if( GetSetupResult() == false ){
			return false;
		}
		
		if( GetInventoryFinished() == false ){
			return false;
		}
		
		if( GetInAppSupported() == false ){
			return false;
		}
		
		return true;
	}

	private static bool mPopupFlag ;
	public static void SetProductId(string id, bool isConsumeItem){
		mProductId = id;
		// 消費型（すぐに消費）を立てる
		mIsConsumeItem = isConsumeItem;
	}


	/// <summary>
	/// Any state other than NONE counts, including ERROR, CANCEL and END until the next IabUpdate
	/// clears them.
	/// </summary>
	public static bool isInPurchasing(){
		if(mIabState == IAB_STATE.NONE)
		{
			return false;
		}
		return true;
	}

	// アプリ起動時に読み込まなかった場合は残骸チェック
	public static void Verify(){
		// Starts the check for an earlier purchase of mProductId. It always restarts setup and
		// ends with VERIFY_EXIST, VERIFY_NONE or VERIFY_ERROR as the result.
		mIabState = IAB_STATE.SETUPSTART_VERIFY;
	}
	
	//IabUpdateはフレーム単位で呼び出す事が必要。
	public static void IabUpdate(){
		// Each call does at most one step. Polling states keep their value until the Java side
		// reports finished.
		switch ( mIabState ){
		case IAB_STATE.NONE:
			break;

		case IAB_STATE.SETUPSTART:
			SetTouchEnable(null, false);
			// When setup already finished on an earlier run, it is skipped and the flow goes to
			// payment or to an inventory refresh.
			if(GetSetupFinished() == true){
				mIabState = IAB_STATE.PAYLOADSTART;
				if(mIsInvUpdate == true){
					mIsFrowCheck = false;
					mIabState = IAB_STATE.INVENTORYSTART;	
				}
			}else{
				StartSetup();
				mIabState = IAB_STATE.SETUP;
			}
			break;
			
		case IAB_STATE.SETUP:
			// After setup it polls the inventory without starting a new inventory query. A failed
			// setup goes to ERROR.
			if(GetSetupFinished() == true){
				mIabState = IAB_STATE.INVENTORY;
				mIsFrowCheck = false;
				if(GetSetupResult() == false){
					mIabState = IAB_STATE.ERROR;
				}
			}
			break;

		case IAB_STATE.INVENTORYSTART:
			bool bRes = true;
			// All three checks must pass. For example, if the inventory has not finished, bRes is
			// false and the state becomes ERROR.
			if(GetSetupFinished() == false){
				bRes = false;
			}
			if(GetSetupResult() == false){
				bRes = false;
			}
			if(GetInventoryFinished() == false){
				bRes = false;
			}
			if(bRes == false){
				mIabState = IAB_STATE.ERROR;
			}else{
				StartInventorySetup();
				mIabState = IAB_STATE.INVENTORY;
			}
			break;
			
		case IAB_STATE.INVENTORY:
			// ERROR is set first and is replaced only when the product is found, so when the check
			// flag is set and nothing is owned, the result is an error.
			if(GetInventoryFinished() == true){
				mIabState = IAB_STATE.PAYLOADSTART;
				mIsInvUpdate = false;
				if(mIsFrowCheck == true){
					mIabState = IAB_STATE.ERROR;
					if(CheckInventoryPurchase(mProductId) == true){
						mIabState = IAB_STATE.VERIFYSTART;
						SetInvUpdate();
					}
				}
			}
			break;
			
		case IAB_STATE.PAYLOADSTART:
			SetTouchEnable(null, false);
			// Clears the retry count and the stored send data before each new purchase.
			mRetryCnt = 0;
			mSendOrderId = null;
			mSendData = null;
		
			if(GetIabSupported() != true){
				// Ends at once with an error result, without going through the ERROR state.
				mIabState = IAB_STATE.NONE;
				mIapResult = IAP_RESULT.IAP_RESULT_ERROR;
				break;
			}
			
			mIabState = IAB_STATE.FLOWSTART;
			break;
			
		case IAB_STATE.PAYLOAD:
			break;
			
		case IAB_STATE.FLOWSTART:
			// 購入ダイアログを開く
			StartPurchaseFlow(mProductId, String.Empty);
			mIabState = IAB_STATE.FLOW;
			break;
			
		case IAB_STATE.FLOW:
			// 金銭の決済が終わったら
			
			if(GetPurchaseFinished() == true){
				// ERROR is only a default: every branch below sets its own state. For example, r =
				// 7 for a consumable goes to CONSUMESTART, and r = -1005 ends with
				// IAP_RESULT_CANCEL.
				mIabState = IAB_STATE.ERROR;
				int r = GetPurchaseResult();
				if(r == (int)BILLING_RESPONSE_RESULT.RESULT_OK)
				{
					if(mIsConsumeItem == true){
						mIabState = IAB_STATE.CONSUMESTART;
					}else{
						mIapResult = IAP_RESULT.IAP_RESULT_OK;
						mIabState = IAB_STATE.NONE;
					}
				}
				else if(r == (int)BILLING_RESPONSE_RESULT.ITEM_ALREADY_OWNED)
				{
					if(mIsConsumeItem != true){
						mIapResult = IAP_RESULT.IAP_RESULT_OK;
						mIabState = IAB_STATE.NONE;
					}else{
						mIabState = IAB_STATE.CONSUMESTART;
					}
				}
				else if(r == (int)IABHELPER_ERROR_CODE.USER_CANCELLED)
				{
					mIapResult = IAP_RESULT.IAP_RESULT_CANCEL;
					mIabState = IAB_STATE.NONE;
				}
				else
				{
					// 理由のわからないError
					{
						mIapResult = IAP_RESULT.IAP_RESULT_ERROR;
						mIabState = IAB_STATE.NONE;
					}
				}
			}
			break;
		
		case IAB_STATE.VERIFYSTART:
			SetTouchEnable(null, false);
			
			// When CheckPurchase returns true, nothing changes here, so the state stays
			// VERIFYSTART and the check runs again each frame until someone calls SetState.
			if(CheckPurchase() != true){
				mIabState = IAB_STATE.NONE;
				mIapResult = IAP_RESULT.IAP_RESULT_ERROR;
			}
			
			break;
			
		case IAB_STATE.VERIFY:
			break;
			
		case IAB_STATE.CONSUMESTART:
			SetTouchEnable(null, false);
			StartConsumeById(mProductId);
			mIabState = IAB_STATE.CONSUME;
			break;
			
		case IAB_STATE.CONSUME:
			if(GetConsumeFinished() == true){
				if(GetConsumeResult() == (int)BILLING_RESPONSE_RESULT.RESULT_OK){
					mIapResult = IAP_RESULT.IAP_RESULT_OK;
					mIabState = IAB_STATE.NONE;
				}else{
					// The count starts at 0 in PAYLOADSTART. Failures 1 through 5 retry. The sixth
					// failure makes mRetryCnt 6, which is greater than 5, so six consume attempts
					// are made in total before the error.
					mIabState = IAB_STATE.CONSUMESTART;
					mRetryCnt ++;
					if(mRetryCnt > IAB_RETRY_MAX){
						mIabState = IAB_STATE.NONE;
						mIapResult = IAP_RESULT.IAP_RESULT_ERROR;
					}
				}
			}
			break;
			
		case IAB_STATE.UPDATESTART:
			break;
			
		case IAB_STATE.UPDATE:
			break;
		
		case IAB_STATE.ERROR:
			// Turns an error state into an error result on the next frame.
			SetTouchEnable(null, true);
			mIabState = IAB_STATE.NONE;
			mIapResult = IAP_RESULT.IAP_RESULT_ERROR;
			break;
		
		case IAB_STATE.CANCEL:
			// No result is set here, so mIapResult keeps its earlier value.
			SetTouchEnable(null, true);
			// キャンセル
			mIabState = IAB_STATE.NONE;
			break;

		case IAB_STATE.END:
			SetTouchEnable(null, true);
			mIabState = IAB_STATE.NONE;
			break;
			#region Verify
		case IAB_STATE.SETUPSTART_VERIFY:
			SetTouchEnable(null, false);
			// Unlike SETUPSTART, the verify path always calls StartSetup, even when setup has
			// already finished.
			StartSetup();
			mIabState = IAB_STATE.SETUP_VERIFY;
			break;
			
		case IAB_STATE.SETUP_VERIFY:
			if(GetSetupFinished() == true){
				mIabState = IAB_STATE.INVENTORY_VERIFY;
				if(GetSetupResult() == false){
					mIabState = IAB_STATE.NONE;
					mIapResult = IAP_RESULT.IAP_RESULT_VERIFY_ERROR;
				}
			}
			break;
			
		case IAB_STATE.INVENTORY_VERIFY:
			// The inventory decides the result. No purchase flow or consume is started on this
			// path.
			if(GetInventoryFinished() == true){
				if(CheckInventoryPurchase(mProductId) == true){
					mIapResult = IAP_RESULT.IAP_RESULT_VERIFY_EXIST;
				}else{
					mIapResult = IAP_RESULT.IAP_RESULT_VERIFY_NONE;
				}
				mIabState = IAB_STATE.NONE;
			}
			break;

			#endregion
		default:
			break;
		}
	}
	
	public static void Init()
	{
		// The order matters. The activity is initialised, the service is taken from it, and then
		// billing is started on the service. Every other billing call dereferences mSvObj.
		mUnityPlayerActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		mUnityPlayerActivity.Call("init");
		mSvObj = mUnityPlayerActivity.Call<AndroidJavaObject>("getService");
		mSvObj.Call("inAppBillingInit",mUnityPlayerActivity,String.Empty);
	}
	
	/// <summary>
	/// The service is released before the activity. Both references are nulled, so a second call
	/// does nothing.
	/// </summary>
	public static void Release(){
		if(mSvObj != null){
			mSvObj.Call("inAppBillingRelease");
			mSvObj.Dispose();
			mSvObj = null;
		}
		
		if(mUnityPlayerActivity != null){
			mUnityPlayerActivity.Call("release");
			mUnityPlayerActivity.Dispose();
			mUnityPlayerActivity = null;
		}
	}
	
	/// <summary>
	/// The Java billing service that every wrapper below calls. It is null before Init and after
	/// Release.
	/// </summary>
	private static AndroidJavaObject mSvObj;
	
	
	protected static void StartPurchaseFlow(string sku,string payload)
	{
		// RC_REQUEST is passed as the request code, together with the activity, the SKU and the
		// payload.
		mSvObj.Call("startPurchaseFlow",mUnityPlayerActivity,sku,RC_REQUEST,payload);
	}
	
	public static bool CheckPurchase()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("checkPurchase");
		return bResult;
	}
	
	protected static void StartConsume()
	{
		mSvObj.Call("startConsume");
	}
	
	protected static void StartConsumeById(string productId)
	{
		mSvObj.Call("startConsumeById",productId);
	}
	
	public static bool CheckInventoryPurchase(string sku)
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("checkInventoryPurchase",sku);
		return bResult;
	}
	
	/// <summary>
	/// The wrappers below each make one Java call. The initial local value is always overwritten by
	/// what the call returns.
	/// </summary>
	protected static string GetPurchaseString()
	{
		string purchaseBase64 = null;
		purchaseBase64 = mSvObj.Call<string>("getPurchaseString");
		return purchaseBase64;
	}
	
	protected static string GetPurchaseOrderId()
	{
		string purchaseBase64 = null;
		purchaseBase64 = mSvObj.Call<string>("getPurchaseOrderId");
		return purchaseBase64;
	}
	
	protected static string GetPurchaseSignature()
	{
		string purchaseBase64 = null;
		purchaseBase64 = mSvObj.Call<string>("getPurchaseSignature");
		return purchaseBase64;
	}
	
	protected static string GetConsumePurchaseString()
	{
		string purchaseBase64 = null;
		purchaseBase64 = mSvObj.Call<string>("getConsumePurchaseString");
		return purchaseBase64;
	}
	
	protected static string GetConsumePurchaseOrderId()
	{
		string purchaseBase64 = null;
		purchaseBase64 = mSvObj.Call<string>("getConsumePurchaseOrderId");
		return purchaseBase64;
	}
	
	protected static bool GetInAppSupported()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getInAppSupported");
		return bResult;
	}
	
	protected static bool GetSubscriptionsSupported()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getSubscriptionsSupported");
		return bResult;
	}
	
	protected static bool GetInventoryFinished()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getInventoryFinished");
		return bResult;
	}
	
	protected static bool GetPurchaseFinished()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getPurchaseFinished");
		return bResult;
	}
	
	/// <summary>
	/// Compared in FLOW against both BILLING_RESPONSE_RESULT and IABHELPER_ERROR_CODE values.
	/// </summary>
	protected static int GetPurchaseResult()
	{
		
		int  iRc = -1;
		iRc = mSvObj.Call<int>("getPurchaseResult");
		return iRc;
	}
	
	protected static bool GetConsumeFinished()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getConsumeFinished");
		return bResult;
	}
	
	protected static int GetConsumeResult()
	{
		int iRc = -1;
		iRc = mSvObj.Call<int>("getConsumeResult");
		return iRc;
	}
	
	protected static bool GetSetupFinished()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getSetupFinished");
		return bResult;
	}
	
	protected static bool GetSetupResult()
	{
		bool bResult = false;
		bResult = mSvObj.Call<bool>("getSetupResult");
		return bResult;
	}

	/// <summary>
	/// Chooses whether a successful or already-owned purchase goes to CONSUMESTART or ends at once
	/// with IAP_RESULT_OK.
	/// </summary>
	private static bool mIsConsumeItem;

	protected static void StartSetup()
	{
		mSvObj.Call("startSetup");
	}
	
	protected static void StartInventorySetup()
	{
		mSvObj.Call("startInventorySetup");
	}

	/// <summary>
	/// The outcome that GetResult returns. It is written only by IabUpdate and ClearResult.
	/// </summary>
	private static IAP_RESULT mIapResult;

	/// <summary>
	/// The values are cast to int and compared with the integers the Java service returns.
	/// </summary>
	public enum BILLING_RESPONSE_RESULT{
		RESULT_OK =0,
		USER_CANCELED = 1,
		BILLING_UNAVAILABLE =3,
		ITEM_UNAVAILABLE =4,
		DEVELOPER_ERROR =5,
		ERROR =6,
		ITEM_ALREADY_OWNED =7,
		ITEM_NOT_OWNED =8,
	}
	
	/// <summary>
	/// These codes are negative, so they cannot clash with the non-negative BILLING_RESPONSE_RESULT
	/// codes when both come back in the same int.
	/// </summary>
	public enum IABHELPER_ERROR_CODE{
		ERROR_BASE =-1000,
		REMOTE_EXCEPTION =-1001,
		BAD_RESPONSE =-1002,
		VERIFICATION_FAILED =-1003,
		SEND_INTENT_FAILED =-1004,
		USER_CANCELLED =-1005,
		UNKNOWN_PURCHASE_RESPONSE =-1006,
		MISSING_TOKEN =-1007,
		UNKNOWN_ERROR =-1008,
		SUBSCRIPTIONS_NOT_AVAILABLE =-1009,
		INVALID_CONSUMPTION =-1010,
	}
}
}
