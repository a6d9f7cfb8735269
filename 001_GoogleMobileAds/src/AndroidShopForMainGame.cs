/*
 * Runs one in-app purchase on Android through the IABAndroid plugin and turns its asynchronous
 * callbacks into a status that the game reads through getCurrentStatus. buyItem first checks
 * market support and network reachability. It then sets the status to IN_PURCHASING, subscribes
 * the nine IABAndroidManager result handlers and sends a purchase tagged with a timestamp payload.
 * Each result callback goes through recvBoughtEvent, which drops results whose payload is neither
 * the last one sent nor the timeout marker, and then through endBoughtItem, which maps the result
 * to a final status and credits the items on success. A Timer created on notifyApplicationFocus
 * and advanced by timerUpdate forces a timeout result if no accepted callback arrives before it
 * expires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AndroidShopForMainGame : ShopForMainGame
{
    //--[フィールド宣言]--
    private const string PAYLOAD_TIMEOUT = "TIMEOUT";				// タイムアウト
    /// <summary>
    /// Seconds given to the Timer built in notifyApplicationFocus; once it fires, timeoutEvent ends
    /// a still-open purchase with a network error status.
    /// </summary>
    private const float REQ_TIME = 15;									// タイムアウト時間

    /// <summary>
    /// Set by each buyItem that reaches the store; recvBoughtEvent ignores any callback whose
    /// payload differs from it, so a result of an earlier purchase cannot change the status of the
    /// current one.
    /// </summary>
    private string lastPayload;											// ラストペイロード。
    /// <summary>
    /// Stays IN_PURCHASING from a started buyItem until endBoughtItem records the first accepted
    /// result; after that, endBoughtItem ignores any further results.
    /// </summary>
    private GL_PAYMENT_RESULT_FOR_MAINGAME _currentStatus;				// 処理結果。
    private SHOP_PAYMENT_PROC enumProc;									//処理状態

    /// <summary>
    /// Remembered by buyItem so that endBoughtItem can credit this type and count through
    /// SaveManager when the success callback arrives later.
    /// </summary>
    private GL_ITEM_TYPE _itemType;
    private int _itemCount;
    /// <summary>
    /// Null while no timeout is pending; notifyApplicationFocus creates it only when null, and
    /// recvBoughtEvent and timeoutEvent reset it and set it back to null.
    /// </summary>
    private Timer timebought;											// グーグルウォレットからのレシートタイマー

    /// <summary>
    /// True only after startStore has subscribed the handlers, so stopStore does not unsubscribe or
    /// clear pending purchases when buyItem returned early.
    /// </summary>
    private bool _startBuying;											// 購入できたか判定フラグ。資産の認識じゃなくてこのアイテムを買ったのか？
    /// <summary>
    /// Set by the first purchaseSucceededEvent; while it is true, later success callbacks on this
    /// instance return before reaching recvBoughtEvent.
    /// </summary>
    private bool _isPurchsedFin = false;                                // 購入結果が終了しているか判定。
    //----[フィールド宣言]----

    //--[コンストラクタ]--
    public AndroidShopForMainGame()
    {
    }
    //----[コンストラクタ]----

    //--[デストラクタ]--
    ~AndroidShopForMainGame()
    {
        // On finalization, drops any pending timeout timer and calls finBuyItem, which undoes the
        // store setup only if a purchase had reached startStore.
        if (timebought != null)
        {
            timebought.Reset();
            timebought = null;
        }

        finBuyItem();

        Debug.Log("-----------~AndroidShopForMainGame: destructor is called.");
    }
    //----[デストラクタ]----


    //--[メソッド定義]--
    /// <summary>
    /// 現在のステータスを取得します。
    /// </summary>
    /// <returns>現在のステータスを戻します。</returns>
    public override GL_PAYMENT_RESULT_FOR_MAINGAME getCurrentStatus()
    {
        return _currentStatus;
    }

    /// <summary>
    /// 動作環境がサポートしている場合にtrueを戻します。
    /// </summary>
    /// <returns>サポートしている場合にtrueを戻します。</returns>
    public override bool isSupported()
    {
        // Besides returning false, this check overwrites the status with ERROR_NOT_SUPPORTED, so
        // calling it has a side effect.
        if (IABAndroidManager.flgMarketNotSupport)
        {
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.ERROR_NOT_SUPPORTED;
            return false;
        }

        return true;
    }

    /// <summary>
    /// アイテムを購入します。
    /// </summary>
    /// <param name="itemType">アイテムタイプ。</param>
    public override void buyItem(GL_ITEM_TYPE itemType, int cnt)
    {
        // Cleared first so that an early return below leaves nothing for stopStore to undo.
        _startBuying = false;

        if (IABAndroidManager.flgMarketNotSupport)
        {
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.ERROR_NOT_SUPPORTED;
            return;
        }

        // NotReachable means Unity sees neither a carrier nor a local network connection, so the
        // purchase is refused before any store call is made.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.ERROR_NETWORK;
            return;
        }

        // Must be set before any callback can arrive, because endBoughtItem ignores every result
        // unless the status is IN_PURCHASING.
        _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.IN_PURCHASING;
        _itemType = itemType;
        _itemCount = cnt;

        // The handlers are subscribed here, before purchaseProduct is called, so that results for
        // this purchase have a listener.
        startStore();

        _startBuying = true;

        // 今の時間でpayloadを作る
        System.DateTime now = System.DateTime.Now;
        // The 17-digit yyyyMMddHHmmssfff local-time string tags this purchase; recvBoughtEvent
        // compares each callback's payload with it.
        lastPayload = now.ToString("yyyyMMddHHmmssfff");


        // 購入開始
        buyItem(lastPayload, itemType, cnt);
        Debug.Log("-----------buyItem: " + itemType + ", payload: " + lastPayload);
    }

    /// <summary>
    /// アイテムを購入します。
    /// </summary>
    /// <param name="lastPayload">ラストペイロード。</param>
    /// <param name="itemType">アイテムタイプ。</param>
    public void buyItem(string lastPayload, GL_ITEM_TYPE itemType, int cnt)
    {
        // Global.GetItemID turns the item type and count into the product id; that id is then sent
        // together with the payload.
        string itemId = Global.GetItemID(itemType, cnt);
        buyItem(itemId, lastPayload);
    }

    /// <summary>
    /// アイテムを購入します。
    /// </summary>
    /// <param name="itemId">アイテムID。</param>
    /// <param name="payload">開発ペイロード。</param>
    public void buyItem(string itemId, string payload)
    {
        // The outcome is not returned here; it comes back later through the IABAndroidManager
        // events that startStore subscribed.
        IABAndroid.purchaseProduct(itemId, payload);
    }

    /// <summary>
    /// アイテムを購入を終了します。
    /// </summary>
    private void finBuyItem()
    {
        stopStore();
    }

    /// <summary>
    /// ストアを起動します。
    /// </summary>
    private void startStore()
    {
        // Clears the plugin's pending purchases and then subscribes the result handlers; stopStore
        // later unsubscribes them and clears pending purchases again.
        IABAndroid.removePendingPurchases();

        registBoughtEventForAndroid();
    }

    /// <summary>
    /// 購入イベントを登録します。(Android)
    /// </summary>
    private void registBoughtEventForAndroid()
    {
        // The handlers are added with +=, and unregistBoughtEventForAndroid removes the same nine
        // handlers with matching -=.
        IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSignatureVerificationFailedEvent += purchaseSignatureVerificationFailedEvent;
        IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
        IABAndroidManager.confirmationFailedEvent += confirmationFailedEvent;
        IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
        IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
    }

    /// <summary>
    /// 購入イベントを解除します。(Android)
    /// </summary>
    private void unregistBoughtEventForAndroid()
    {
        IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSignatureVerificationFailedEvent -= purchaseSignatureVerificationFailedEvent;
        IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
        IABAndroidManager.confirmationFailedEvent -= confirmationFailedEvent;
        IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
        IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
    }

    /// <summary>
    /// ストアを終了をします
    /// </summary>
    private void stopStore()
    {
        // Nothing was subscribed unless buyItem got as far as startStore, so the undo is skipped
        // in that case.
        if (!_startBuying)
        {
            return;
        }

        unregistBoughtEventForAndroid();

        IABAndroid.removePendingPurchases();
    }

    #region Android版。購入結果。
    /// <summary>
    /// 検証完了。
    /// </summary>
    /// <param name="payload">課金情報</param>
    public void purchaseSignatureVerifiedEvent(Hashtable payload)
    {
        // Verification success is only logged; the purchase status changes only in the success,
        // cancel, failure and refund handlers.
        string signedData = payload["signedData"].ToString();

        Debug.Log("----------purchaseSignatureVerifiedEvent. signedData: " + signedData);
    }

    /// <summary>
    /// レストア再開時間待機
    /// </summary>
    /// <param name="time">遅延時間（秒）</param>
    private IEnumerator recvFinRestoreForWait(float time, GL_BOUGHT_TYPE type)
    {
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// 検証失敗。
    /// </summary>
    /// <param name="payload">課金情報</param>
    private void purchaseSignatureVerificationFailedEvent(Hashtable payload)
    {
        // Verification failure is only logged; the outcome still comes from the other result
        // events or from the timeout.
        string signedData = payload["signedData"].ToString();
        string signature = payload["signature"].ToString();

        Debug.Log("----------purchaseSignatureVerificationFail" +
                   " edEvent. signedData: " + signedData + ", signature: " + signature);
    }

    /// <summary>
    /// 購入成功。
    /// </summary>
    /// <param name="productId">プロダクト Id。</param>
    /// <param name="developerPayload">開発者ペイロード。</param>
    public void purchaseSucceededEvent(string productId, string developerPayload)
    {

        if (_isPurchsedFin)
        {
            return;
        }

        _isPurchsedFin = true;

        Debug.Log("----------purchaseSucceededEvent: " + productId + ", payload: " + developerPayload);

        // Success is the only result that can credit items, which happens inside endBoughtItem.
        recvBoughtEvent(GL_BOUGHT_TYPE.SUCCESS, developerPayload);
    }

    /// <summary>
    /// 購入キャンセル。
    /// </summary>
    /// <param name="productId">プロダクトId。</param>
    /// <param name="developerPayload">開発者ペイロード。</param>
    public void purchaseCancelledEvent(string productId, string developerPayload)
    {
        Debug.Log("-----------purchaseCancelledEvent: " + productId + ", payload: " + developerPayload);

        // A cancel ends the purchase as ERROR_CANCEL in endBoughtItem.
        recvBoughtEvent(GL_BOUGHT_TYPE.CANCEL, developerPayload);
    }

    public void confirmationFailedEvent(string productId, string developerPayload) {
        Debug.Log("----------confirmationFailedEvent: " + productId + ", payload: " + developerPayload);

        // A confirmation failure is handled the same way as a purchase failure and ends as
        // ERROR_OTHER.
        recvBoughtEvent(GL_BOUGHT_TYPE.FAILED, developerPayload);
    }

    /// <summary>
    /// 購入返金。
    /// </summary>
    /// <param name="productId">プロダクト Id。</param>
    /// <param name="developerPayload">開発者ペイロード。</param>
    public void purchaseRefundedEvent(string productId, string developerPayload)
    {
        Debug.Log("----------purchaseRefundedEvent: " + productId + ", payload: " + developerPayload);

        // A refund is reported as OTHER, which endBoughtItem records as ERROR_OTHER.
        recvBoughtEvent(GL_BOUGHT_TYPE.OTHER, developerPayload);
    }

    /// <summary>
    /// 購入失敗。
    /// </summary>
    /// <param name="productId">プロダクト Id。</param>
    /// <param name="developerPayload">開発者ペイロード。</param>
    public void purchaseFailedEvent(string productId, string developerPayload)
    {
        Debug.Log("------------purchaseFailedEvent: " + productId + ", payload: " + developerPayload);

        // FAILED has no branch of its own in endBoughtItem, so it falls through to ERROR_OTHER.
        recvBoughtEvent(GL_BOUGHT_TYPE.FAILED, developerPayload);
    }

    /// <summary>
    /// トランザクション処理中断のリストア成功。
    /// </summary>
    public void transactionsRestoredEvent()
    {
        // Restore results are only logged and never change the purchase status.
        Debug.Log("--------transactionsRestoredEvent");
    }

    /// <summary>
    /// トランザクション処理中断のリストア失敗。
    /// </summary>
    /// <param name="error">エラー理由。</param>
    public void transactionRestoreFailedEvent(string error)
    {
        Debug.Log("-----------transactionRestoreFailedEvent: " + error);
    }
    #endregion
    
    /// <summary>
    /// 購入結果受け取り
    /// </summary>
    /// <param name="type"></param>
    private void recvBoughtEvent(GL_BOUGHT_TYPE type, string payload)
    {
        Debug.Log("#######----------recvBoughtEvent 1");
        
        Debug.Log("#######----------recvBoughtEvent 2" );

        // Accepts a result only if it carries the current lastPayload or the timeout marker. For
        // example, a callback carrying the payload of an earlier buyItem is dropped here, and the
        // timer keeps running.
        if (payload != PAYLOAD_TIMEOUT && lastPayload != payload)
        {
            return;
        }

        Debug.Log("#######----------recvBoughtEvent 3");

        // 終了時処理にジャンプ
        endBoughtItem(type);

        // Stops a pending timeout once a matching result has arrived. On the timeout path the
        // timer is already null here, because timeoutEvent clears it before calling this method.
        if (timebought != null)
        {
            timebought.Reset();
            timebought = null;
        }

        Debug.Log("#######----------recvBoughtEvent 4");
    }

    /// <summary>
    /// 購入終了処理
    /// </summary>
    public void endBoughtItem(GL_BOUGHT_TYPE boughtType)
    {
        // Only the first accepted result of a purchase counts; once a final status is set, later
        // results, including a late timeout, change nothing.
        if (_currentStatus != GL_PAYMENT_RESULT_FOR_MAINGAME.IN_PURCHASING)
        {
            return;
        }

        // A SUCCESS with a count of 0 or less credits nothing and falls through to ERROR_OTHER.
        if (boughtType == GL_BOUGHT_TYPE.SUCCESS && _itemCount > 0)
        {
            // 資産管理
            SaveManager.BuyItem(_itemType, _itemCount);
            // The items are saved before the status turns SUCCESS, so a caller that sees SUCCESS
            // can count on the credit having been made.
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.SUCCESS;
        }
        else if (boughtType == GL_BOUGHT_TYPE.CANCEL)
        {
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.ERROR_CANCEL;
        }
        else if (boughtType == GL_BOUGHT_TYPE.TIMEOUT)
        {
            // A timeout is reported to the game as a network error.
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.ERROR_NETWORK;
        }
        else
        {
            _currentStatus = GL_PAYMENT_RESULT_FOR_MAINGAME.ERROR_OTHER;
        }
    }


    /// <summary>
    /// 更新処理。
    /// </summary>
    public override void timerUpdate()
    {
        // Advances the pending timeout timer, if there is one, through its Update.
        if (timebought != null)
        {
            timebought.Update();
        }
    }


    /// <summary>
    /// アプリケーションのフォーカス通知。購入結果レシートのタイマーを開始します。
    /// </summary>
    public override void notifyApplicationFocus()
    {
        // Allows at most one timer, so a focus notification while one is pending does not restart
        // the REQ_TIME count.
        if (timebought != null)
        {
            return;
        }

        timebought = new Timer(REQ_TIME, timeoutEvent, null, false, 0f, "No Name");
    }


    /// <summary>
    /// 購入結果レシートのタイマーです。
    /// </summary>
    /// <param name="param">パラメータ。</param>
    /// <param name="timer">タイマー。</param>
    /// <returns>レシートへ通知したらtrueを戻します。</returns>
    public bool timeoutEvent(float param, Timer timer = null)
    {
        Debug.Log("#######----------timeoutEvent");

        // Clears the timer before reporting, so recvBoughtEvent finds it already null; pending
        // purchases at the plugin are cleared afterwards.
        timebought.Reset();
        timebought = null;
        recvBoughtEvent(GL_BOUGHT_TYPE.TIMEOUT, PAYLOAD_TIMEOUT);
        IABAndroid.removePendingPurchases();

        return true;
    }
    //----[メソッド定義]----
}
