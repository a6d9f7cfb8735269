/*
 * Holds the state of one telop entry: callbacks that receive the unit itself, several dialog
 * object fields, type and motion, the sprites and game objects it uses, timing and rotation
 * counters, its layer, and an untyped parameter table. The defaults are type NONE, action IDLE,
 * layer MIDDLE and waitingSet true.
 */
using UnityEngine;
using System.Collections;

public class TelopUnit {
	public delegate bool CallBackFunc(TelopUnit telopUnit);							//テロップ中の処理定義用のデリゲート


	
	//先に処理したいもの達の定義 --->
	public TelopUnit.CallBackFunc delegateUpdate;									//アップデート用コールバック
	public TelopUnit.CallBackFunc delegateFinish;									//終了時用コールバック
	//先に処理したいもの達の定義 ---<
	
	public LevelUpDialog levelUpDialog;												//スロットレベルアップテロップ
	public ItemCardDialog itemCardDialog;											//ジェムカードテロップ
	public DropItemDialog dropItemDialog;											//ドロップアイテムなど
	public UseMagicTelop useMagicTelop;												//魔法発動
	public EventDialog eventDialog;													//イベント通知
	
	//他
	public TELOP_TYPE type = TELOP_TYPE.NONE;										//テロップ種類
	public TELOP_ACTION_TYPE actionType = TELOP_ACTION_TYPE.IDLE;					//テロップモーション
	
	public ArrayList arraySprite = new ArrayList();									//スプライト配列
	public ArrayList arrayGameObject = new ArrayList();								//GameObject配列
	
	public float tick;																//タイムカウンタ保持用
	public bool waiting;															//待機状態
	public bool waitingSet = true;													//上記がセット状態を認識できるように用意

	public float rotCnt;															//回転量/開始状態と工程を区分する
	public float rotCntAdd;															//回転量/開始状態と工程を区分する
	public TELOP_LAYER layer = TELOP_LAYER.MIDDLE;									//テロップレイヤー
	
	/// <summary>
	/// Stays null until assigned; values come back as object and must be cast by the reader.
	/// </summary>
	public Hashtable hashParam;														//追加パラメタ
}
