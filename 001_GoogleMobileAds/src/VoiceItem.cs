// 声項目（ボイス１つ分）
public class VoiceItem
{
	// キャラクター（ボイスクエストのタブ順）
	public enum Character
	{
		Madoka,
		Homura,
		Sayaka,
		Mami,
		Kyoko,
		Cube,
	};

	//--------------------------------------------------------
	// フィールド
	//--------------------------------------------------------
	public string	_explain;		// 達成条件の説明
	public string	_title;			// タイトル
	public string	_fileName;		// サウンドファイルのリソースパス
	public int		_id;			// 声ID（セーブデータのキー）
	/// <summary>
	/// Compared with (int)Character, so 0 to 5 match Madoka through Cube, and any other value
	/// matches no character.
	/// </summary>
	public int		_character;		// (int)Character
	public int		_priority;		// 一覧の表示優先度
	/// <summary>
	/// The constructor does not set this, so every item starts unplayed.
	/// </summary>
	public bool		_isPlayed;		// 再生済み（聞いた、または購入した）

	//--------------------------------------------------------
	// コンストラクタ
	//--------------------------------------------------------
	public VoiceItem( string explain, string title, string fileName, int id, int character, int priority )
	{
		_explain = explain;
		_title = title;
		_fileName = fileName;
		_id = id;
		_character = character;
		_priority = priority;
	}
}
