using UnityEngine;

/// <summary>
/// メインゲームで使用するショップにアクセスする
/// </summary>
public abstract class ShopForMainGame
{
    //--[メソッド定義]--
    /// <summary>
    /// 現在のステータスを取得します。
    /// </summary>
    /// <returns>現在のステータスを戻します。</returns>
    public abstract GL_PAYMENT_RESULT_FOR_MAINGAME getCurrentStatus();

    /// <summary>
    /// 動作環境がサポートしている場合にtrueを戻します。
    /// </summary>
    /// <returns>サポートしている場合にtrueを戻します。</returns>
    public abstract bool isSupported();

    /// <summary>
    /// アイテムを購入します。
    /// </summary>
    /// <param name="itemType">アイテムタイプ。</param>
    public abstract void buyItem(GL_ITEM_TYPE itemType, int cnt);

    /// <summary>
    /// 更新処理。
    /// </summary>
    public abstract void timerUpdate();

    /// <summary>
    /// Called when the application regains focus. The Android implementation starts its receipt
    /// timeout here.
    /// </summary>
    public abstract void notifyApplicationFocus ();
    //----[メソッド定義]----
}
