/*==========================================================================================*/
/*シーン種類	Global.GetSceneName / GetSceneType の並び順（値がそのままインデックス）			*/
/*==========================================================================================*/
public enum GL_SCENE_TYPE {
	LOGO = 0,				// LogoTalbeLia
	TITLE,					// タイトル
	HELP,					// ヘルプ
	MAIN_GAME,				// メインゲーム
	SHOP,					// ショップ
	PRIVILEGE,				// 特典
	STORY_BOARD,			// ストーリー
	EXIT,					// 終了確認
	EXIT_BODY,				// 終了
	AD_SPLASH,				// 広告
	DOWNLOAD,				// ダウンロード
	STORY_BOARD_CHARACTER,	// ストーリー（キャラクター）
	REALIZATION,			// 具現化
	LOGIN_BONUS,			// ログインボーナス
	JACK_POT,				// ジャックポット
	DOWNLOAD_BONUS,			// ダウンロードボーナス
	INHERITING,				// データ引き継ぎ
	VOICE_QUEST,			// ボイス
};
