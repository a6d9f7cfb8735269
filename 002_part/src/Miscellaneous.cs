/// <summary>
/// アプリ内課金結果
/// </summary>
public enum ASP_BOUGHT_TYPE
{
	/// <summary>
	/// Purchase outcomes. The order sets the numeric values (SUCCESS is 0), so any native or stored
	/// codes depend on it.
	/// </summary>
	SUCCESS , //!<成功
	CANCEL , //!<キャンセル
	FAILED , //!<失敗
	OFFLINE , //!<オフライン
	TIMEOUT , //!<タイムアウト
	OTHER , //!<その他
	NO_ITEM_ID , //!<購入アイテムＩＤ無し
	/// <summary>
	/// MAX is a count sentinel, not an outcome.
	/// </summary>
	MAX
};

/// <summary>
/// アプリ内課金要求結果
/// </summary>
public enum ASP_REQUEST_TYPE
{
	/// <summary>
	/// NONE is 0, the default value of an unset field.
	/// </summary>
	NONE , //!<無し
	BUY , //!<購入
	RESTORE , //!<リストア
	GET_ITEM_INFO , //!<アイテム情報
};
