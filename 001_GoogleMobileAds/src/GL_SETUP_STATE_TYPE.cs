/*==========================================================================================*/
/*設定項目	SaveManager.Get/SetSetupState のキー（SetupInfo の itemTypeNo もこの値）			*/
/*	SetupSelect は一覧の2行目をVOICE、3行目をPUSH_NOTIFICATIONに読み替え、0,1行目はそのまま値	*/
/*==========================================================================================*/
public enum GL_SETUP_STATE_TYPE {
	SE = 0,							// 効果音
	AUTO_SAVE,						// 自動保存
	PUSH_NOTIFICATION,				// プッシュ通知
	VOICE,							// ボイス
	CHARACTER_FOR_NOTIFICATION,		// 通知キャラクター（GL_CHARACTER_FOR_NOTIFICATION）
};
