// Stand-in for the game's Java in-app billing service (UnityPlayerActivity.getService()), written from
// User/Iab/IabService.cs, which calls these methods by their Java names and polls the get* ones each frame.
// It answers as a store where nothing is paid: setup and the inventory query succeed (the inventory is
// queried with the setup), a purchase flow ends cancelled by the user (IabHelper's -1005), a restore finds
// nothing bought. Only a test may make the next purchase succeed, by setting NextPurchaseSucceeds; nothing
// in the game or the player sets it.
using System.Collections.Generic;

public class BillingService
{
	private const int RESULT_OK = 0;				// BILLING_RESPONSE_RESULT.RESULT_OK
	private const int ITEM_NOT_OWNED = 8;			// BILLING_RESPONSE_RESULT.ITEM_NOT_OWNED
	private const int USER_CANCELLED = -1005;		// IABHELPER_ERROR_CODE.USER_CANCELLED

	// テスト専用: 次の購入を成功させる (一度で戻る)
	public static bool NextPurchaseSucceeds;

	// 購入済みで未消費のアイテム (アカウント側の所持)
	private static List<string> listOwned = new List<string>();
	private static int valOrderCnt;

	private bool flgSetupFinished;
	private bool flgInventoryFinished;
	private bool flgPurchaseFinished;
	private int valPurchaseResult;
	private string strPurchaseSku;
	private string strPurchaseOrderId;
	private bool flgConsumeFinished;
	private int valConsumeResult;

	//------------------------------------------------------------------
	// 初期化・セットアップ
	//------------------------------------------------------------------
	public void inAppBillingInit(object activity, string publicKey) { }
	public void inAppBillingRelease() { }

	public void startSetup()
	{
		flgSetupFinished = true;
		flgInventoryFinished = true;
	}
	public void startInventorySetup() { flgInventoryFinished = true; }

	public bool getSetupFinished() { return flgSetupFinished; }
	public bool getSetupResult() { return flgSetupFinished; }
	public bool getInventoryFinished() { return flgInventoryFinished; }
	public bool getInAppSupported() { return true; }
	public bool getSubscriptionsSupported() { return false; }

	//------------------------------------------------------------------
	// 購入
	//------------------------------------------------------------------
	public void startPurchaseFlow(object activity, string sku, int requestCode, string payload)
	{
		strPurchaseSku = sku;
		strPurchaseOrderId = null;
		valPurchaseResult = USER_CANCELLED;
		if (NextPurchaseSucceeds) {
			NextPurchaseSucceeds = false;
			valPurchaseResult = RESULT_OK;
			strPurchaseOrderId = "order." + (++valOrderCnt);
			listOwned.Add(sku);
		}
		flgPurchaseFinished = true;
	}

	public bool getPurchaseFinished() { return flgPurchaseFinished; }
	public int getPurchaseResult() { return valPurchaseResult; }
	public string getPurchaseOrderId() { return strPurchaseOrderId; }
	public string getPurchaseString() { return strPurchaseOrderId == null ? null : "{\"orderId\":\"" + strPurchaseOrderId + "\",\"productId\":\"" + strPurchaseSku + "\"}"; }
	public string getPurchaseSignature() { return strPurchaseOrderId == null ? null : string.Empty; }

	// 未検証の購入があるか
	public bool checkPurchase() { return strPurchaseOrderId != null; }
	public bool checkInventoryPurchase(string sku) { return listOwned.Contains(sku); }

	//------------------------------------------------------------------
	// 消費
	//------------------------------------------------------------------
	public void startConsume() { startConsumeById(strPurchaseSku); }
	public void startConsumeById(string sku)
	{
		valConsumeResult = listOwned.Remove(sku) ? RESULT_OK : ITEM_NOT_OWNED;
		flgConsumeFinished = true;
	}

	public bool getConsumeFinished() { return flgConsumeFinished; }
	public int getConsumeResult() { return valConsumeResult; }
	public string getConsumePurchaseOrderId() { return valConsumeResult == RESULT_OK ? strPurchaseOrderId : null; }
	public string getConsumePurchaseString() { return valConsumeResult == RESULT_OK ? getPurchaseString() : null; }
}
