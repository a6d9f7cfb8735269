/*
 * Drives one pushed prize object on the play field. Start caches shared scene managers in static
 * fields, spawns effects that follow the object, and gives normal coins a high-friction physics
 * material. Each Update keeps the effects on the object and tracks side falls. Once the object
 * drops below y -40, AddCoinCount decides whether it is credited; credited items go through
 * AddItemCountAndSave, which updates SaveManager counts and queues a telop through TimerManager,
 * and TimerForShowTelop then passes it to mainGame.telopManager. OnCollisionEnter shows the drop
 * telop while the drop flags set by ItemObjectManager.Create are still raised. Static counters and
 * materials are shared by every instance.
 */
using UnityEngine;
using System.Collections;


public class ItemObjectController : MonoBehaviour {
	/// <summary>
	/// Manager references are static, so only the first Start to see them null looks them up by
	/// object name, and later instances reuse them; if a named object is missing, Find returns null
	/// and the .gameObject access throws.
	/// </summary>
	private static GetPointManager getPointManager;
	private static SoundManager soundManager;
	public static MainGame mainGame;
	/// <summary>
	/// mChangeMat is the single high-friction material shared by all normal coins; mMaterial holds
	/// the collider's original shared material so Update can restore it.
	/// </summary>
	static PhysicMaterial mChangeMat;
	static PhysicMaterial mMaterial;
	/// <summary>
	/// Counts credited drops across all instances; on every tenth one AddCoinCount adds
	/// Global.mSpExpAdd to totalCoin and resets this to 0.
	/// </summary>
	static int mSpExpCntCoin;			// スペシャルポイント用コインカウント
	/// <summary>
	/// Counts credited normal coins for tips, capped at 20.
	/// </summary>
	static int mTipsCoinCnt;			// チップスコインカウント

	public bool dropTimeWait;								// アイテムが落ちるときに待たせるかどうか
	public string collisionTag;								// 衝突中のタグ名
	private bool valFall;										// 落ち中
	private bool valFallen;									// 落ちた直後
	public int itemObjTypeSubIndex;					// アイテムオブジェクトのサブインデックス
	public int itemValue;										// アイテムの価値
	public int magicPoint;									// アイテムの魔力ポイント
	
	public float alphaColorAdd;								// アルファチャンネル変更値
	public float alphaColor = 1.0f;									// 現在のアルファチャンネル

	public float friction;										// 現在の摩擦係数
	public bool alphaColorZeroAsDestroy;		// アルファカラーが0になった時に、アイテムを削除するかどうか

	public string dropItemResName = string.Empty;	// ドロップした時の画像名

	public string mSpItemEffectPath;				// スペシャルアイテムのエフェクトのパス

	public SE_PTN_TYPE sePtnTypeFall = SE_PTN_TYPE.NONE;		// 落下して消滅した時のサウンド
	public SE_PTN_TYPE sePtnTypeFallen = SE_PTN_TYPE.NONE;	// 着地
	public SE_PTN_TYPE sePtnTypeItemDrop = SE_PTN_TYPE.NONE;										// ドロップ
	public SE_PTN_TYPE sePtnTypeDrop = SE_PTN_TYPE.NONE;												// 落とした
	[System.NonSerialized] public bool hitMat;							// マテリアル切り替えしたかどうか
	[System.NonSerialized] public bool shakeEnd;						// 揺らすのが終了したか
	[System.NonSerialized] public bool isTelopDisp;					// ドロップのテロップ表示が可能か
	[System.NonSerialized] public bool isInitBonus;					// ボーナス用として出現したかどうか
	[System.NonSerialized] public bool isGravity = true;				// 重力
	/// <summary>
	/// Seconds a gem spawned without gravity stays kinematic; Update subtracts Time.deltaTime, so
	/// at about 0.016 s per frame gravity returns after roughly 125 frames.
	/// </summary>
	private float mGravityWait = 2.0f;													// 重力無効のときの待機時間
	[System.NonSerialized] public bool isShotCoin;						// サルード出すか
	private bool soundFlag = false;					// 落ちた音が鳴っているか
	/// <summary>
	/// Holds Hashtables with srcName and dstName; when collisionTag equals srcName and the new
	/// contact's tag equals dstName, OnCollisionEnter returns before updating collisionTag or
	/// clearing the drop flags.
	/// </summary>
	ArrayList arrayChangeLockForCollision = new ArrayList();		// 衝突中にタグ名を変化できなくするためのリスト
	public ITEM_OBJ_TYPE itemObjType;			// アイテムオブジェクトのタイプ
	static ItemObjectManager itemObjectManager = null;		// アイテムオブジェクトのマネージャー
	/// <summary>
	/// Effects listed here are destroyed with the item; the shot effect mObjEffect is kept out of
	/// it and destroyed separately.
	/// </summary>
	ArrayList arrayObject = new ArrayList();							// 使用しているオブジェクトのリスト

	/// <summary>
	/// Set once the item is in the side area (z &gt;= -24.5, y &lt;= -9); when the item is removed
	/// below y -40, a set flag decrements Global.mCountSideFall.
	/// </summary>
	bool mSideFall;					// 横落ち判定

	GameObject mObjEffect;			// 更に出たコインのエフェクト
	GameObject mObjSoulJemEffect;	// ソウルジェムのエフェクト
	GameObject mObjSpItemEffect;	// スペシャルアイテムのエフェクト

	Transform mTransform;

	void Start () {
		// transformを変数に格納
		mTransform = transform;

		GameObject obj = null;
		if (itemObjectManager == null) {
			obj = GameObject.Find("Item Object Manager").gameObject;
			itemObjectManager = (ItemObjectManager)obj.GetComponent("ItemObjectManager");
		}
		if (mainGame == null) {
			obj = GameObject.Find("Main Camera").gameObject;
			mainGame = (MainGame)obj.GetComponent("MainGame");
		}
		if (getPointManager == null) {
			obj = GameObject.Find("Get Point Manager").gameObject;
			getPointManager = (GetPointManager)obj.GetComponent("GetPointManager");
		}
		if (soundManager == null) {
			obj = GameObject.Find("Sound Manager");
			soundManager = (SoundManager)obj.GetComponent("SoundManager");
		}
		// 餌箱なら発射エフェクトを出す
		if (isShotCoin) {
			GameObject shotEffect = (GameObject)Resources.Load("Effect/ShotEffect");
			mObjEffect = (GameObject)Instantiate(shotEffect);
		}
		// ソウルジェムならエフェクトを出す
		if (itemObjType >= ITEM_OBJ_TYPE.MADOKA_JEM && itemObjType <= ITEM_OBJ_TYPE.KYOKO_JEM) {
			GameObject soulJemEff = (GameObject)Resources.Load("Effect/Effect/Simple04");
			mObjSoulJemEffect = (GameObject)Instantiate(soulJemEff, mTransform.position, Quaternion.identity);
			arrayObject.Add(mObjSoulJemEffect);
		}
		// スペシャルアイテムならエフェクトを出す
		if (itemObjType >= ITEM_OBJ_TYPE.SPECIAL_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.SPECIAL_ITEM_10 && !string.IsNullOrEmpty(mSpItemEffectPath)) {
			GameObject spItemEffect = (GameObject)Resources.Load(mSpItemEffectPath);
			mObjSpItemEffect = (GameObject)Instantiate(spItemEffect, mTransform.position, Quaternion.identity);
			arrayObject.Add(mObjSpItemEffect);
		}
		// 白い星（青くスパークする星）ならアイテムのマテリアルを変えて初期化する
		if (itemObjType == ITEM_OBJ_TYPE.COIN_NORMAL || itemObjType == ITEM_OBJ_TYPE.COIN_NORMAL_S) {
			// The first normal coin's collider material becomes the restore value for every later
			// coin.
			if (mMaterial == null) { mMaterial = transform.collider.sharedMaterial; }
			if (mChangeMat == null) {
				mChangeMat = new PhysicMaterial("Init");
				mChangeMat.dynamicFriction = 5.0f;
				mChangeMat.staticFriction = 5.0f;
				mChangeMat.bounciness = 0.05f;
				mChangeMat.bounceCombine = PhysicMaterialCombine.Average;
				mChangeMat.frictionDirection2 = new Vector3(0.0f, 0.0f, 0.0f);
				mChangeMat.dynamicFriction2 = 0.0f;
				mChangeMat.staticFriction2 = 0.0f;
			}
			transform.collider.material = mChangeMat;

			// 落ちる音を消すための処理
			if (mTransform.position.y > -5.8f) { soundFlag = true; }
		}

		// ドロップ時のジングル
		if (!Global.initDrop && !isInitBonus) {
			if (mTransform.position.y > -5.0f) {
				soundManager.PlayOneShotForSE(sePtnTypeItemDrop);
			}
		}

		// 横落ち判定
		if (!mSideFall) {
			Vector3 pos = mTransform.position;
			if (pos.z >= -24.5f && pos.y <= -9.0f) { mSideFall = true; }
		}

		// 重力切り替え
		if (!isGravity) {
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
	}
	
	void Update () {
		switch (itemObjType) {
			case ITEM_OBJ_TYPE.COIN_NORMAL: {		// 白い星（青くスパークする星）の場合
				// マテリアルを変化
				if (!hitMat) {
					if (mTransform.position.y <= -7.0f) {
						transform.collider.sharedMaterial = mMaterial;
						hitMat = true;
					}
				}
				// エフェクトの位置を更新
				if (mObjEffect != null) {
					mObjEffect.transform.position = transform.position;
				}
			} break;

			case ITEM_OBJ_TYPE.MADOKA_JEM:				// ソウルジェムの場合
			case ITEM_OBJ_TYPE.HOMURA_JEM:
			case ITEM_OBJ_TYPE.MAMI_JEM:
			case ITEM_OBJ_TYPE.SAYAKA_JEM:
			case ITEM_OBJ_TYPE.KYOKO_JEM:
			case ITEM_OBJ_TYPE.GRIEF_SEED_A:
			case ITEM_OBJ_TYPE.GRIEF_SEED_B:
			case ITEM_OBJ_TYPE.GRIEF_SEED_C:
			case ITEM_OBJ_TYPE.GRIEF_SEED_D:
			case ITEM_OBJ_TYPE.GRIEF_SEED_E: {
			// エフェクトの位置を更新
			if (mObjSoulJemEffect != null) {
				mObjSoulJemEffect.transform.position
					= new Vector3(mTransform.position.x, mTransform.position.y, mTransform.position.z);
			}
			// 重力がオフの時は待機時間で切り替え
			if (!isGravity) {
				if (mGravityWait > 0.0f) {
					mGravityWait -= Time.deltaTime;
				} else {
					rigidbody.useGravity = true;
					rigidbody.isKinematic = false;
					isGravity = true;
				}
			}
		} break;

		case ITEM_OBJ_TYPE.COIN_NORMAL_S: {	// 白い星（奥の小さい星）の場合
			// マテリアルを変化
			if (!hitMat) {
				if (mTransform.position.y <= -7.0f) {
					transform.collider.sharedMaterial = mMaterial;
					hitMat = false;
				}
			}
		} break;

		case ITEM_OBJ_TYPE.SPECIAL_ITEM_1:			// 各スペシャルアイテムの場合
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_2:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_3:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_4:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_5:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_6:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_7:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_8:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_9:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_10: {
			// エフェクトの位置を更新
			if (mObjSpItemEffect != null) {
				mObjSpItemEffect.transform.position
					= new Vector3(mTransform.position.x, mTransform.position.y, mTransform.position.z);
			}
		} break;
		}

		// 横落ち数を取得
		AddSideCoinCount();

		// 一定の高さになったら削除
		if (mTransform.position.y < -40.0f) {
			if (AddCoinCount()) {
				// 白い星
				switch (itemObjType) {
					// A normal coin's point popup depends on its value: 10 shows COINS_10 with a
					// voice line, 1 shows COIN_1, and other values show none.
					case ITEM_OBJ_TYPE.COIN_NORMAL: {
							if (itemValue == 10) {
								getPointManager.CreateObject(GET_POINT_TYPE.COINS_10, base.transform.position);
								VoiceMan.GetInstance().PlaySound(VoiceData.Situation.GetSpecialItem10Coin, true);
							} else if (itemValue == 1) {
								getPointManager.CreateObject(GET_POINT_TYPE.COIN_1, base.transform.position);
							}

							// チップスの処理
							if (mTipsCoinCnt < 20) { mTipsCoinCnt++; }
							if (mTipsCoinCnt >= 20) { mainGame.TipsStart(GL_TIPS_TYPE.DROP_COIN_09); }
							else if (mTipsCoinCnt >= 5) { mainGame.TipsStart(GL_TIPS_TYPE.DROP_COIN_08); }
						} break;
					case ITEM_OBJ_TYPE.COIN_NORMAL_S: {
						getPointManager.CreateObject(GET_POINT_TYPE.COINS_3, base.transform.position);
					} break;
					default: {
						if (itemValue == 10) {
							getPointManager.CreateObject(GET_POINT_TYPE.COINS_10, base.transform.position);
						}
					} break;
				}
				// AddItemCountAndSave returns at once for the two normal coin types, so only other
				// items update saved counts.
				AddItemCountAndSave(itemObjType, itemObjTypeSubIndex);
				soundManager.PlayOneShotForSE(sePtnTypeFall);

				if (mObjEffect != null) {
					Destroy(mObjEffect);
					mObjEffect = null;
				}
				mainGame.AddGetCoinNum(itemValue);
			} else {
				// && binds tighter than ||, so the lost-item sound and voice play for every
				// non-coin type and for 10-value normal coins, but not for plain coins.
				if (itemObjType != ITEM_OBJ_TYPE.COIN_NORMAL && itemObjType != ITEM_OBJ_TYPE.COIN_NORMAL_S ||
					(itemObjType == ITEM_OBJ_TYPE.COIN_NORMAL && itemValue == 10)) {
					soundManager.PlayOneShotForSE(SE_PTN_TYPE.ITEM_FALL);
					VoiceMan.GetInstance().PlaySound(VoiceData.Situation.DropSpecialItem, true);
				}
			}

			// This runs whether or not the gem was credited.
			if (itemObjType == ITEM_OBJ_TYPE.MADOKA_JEM && Global.initCherCoinCount == 0) {
				Global.initCherCoinCount = GL_INTI_CHERCOIN.DISP;
			}

			// 横落ち処理の終了
			if (Global.mCountSideFall > 0 && mSideFall) { Global.mCountSideFall--; }
			DestoryForItemObject();
		}

		// シーム落とし処理
		if (Global.mLevelPusherMax) {
			Vector3 pos = mTransform.position;
			if (pos.z >= -10.5f) {
				if (pos.y <= -8.5f) {
					// With the pusher at its top level, items low on the front side within the
					// seam are removed without scoring.
					if (pos.x < 105.4f && pos.x > 94.8f) {
						DestoryForItemObject();
					}
				}
			}
		}
	}


	// 横落ち面に落ちた場合のトロールシーム取得判定
	void SideTrollDecision() {
		// Sets Global.mTrollSide once, when the item is at z <= -8.940825 and x lies in either the
		// 93–95 or the 104–106 band.
		if (!Global.mTrollSide) {
			Vector3 pos = mTransform.position;
			if (pos.z <= -8.940825f) {
				if ((pos.x >= 93.0f && pos.x <= 95.0f) || (pos.x >= 104.0f && pos.x <= 106.0f)) {
					Global.mTrollSide = true;
				}
			}
		}
	}

	// 削除する
	public void DestoryForItemObject() {
		// The item is unregistered first so ItemObjectManager's Count and position save leave it
		// out; its listed effects are destroyed with it.
		itemObjectManager.Remove(gameObject);

		Destroy(gameObject);

		foreach (GameObject obj in arrayObject) {
			Destroy(obj);
		}
	}

	// 本タグのカウント、セーブ処理
	public void AddItemCountAndSave(ITEM_OBJ_TYPE itemObjType, int subIndex, int addValue = 1) {
		// A zero addValue and both normal coin types change nothing.
		if (addValue == 0) { return; }
		if (itemObjType == ITEM_OBJ_TYPE.COIN_NORMAL || itemObjType == ITEM_OBJ_TYPE.COIN_NORMAL_S) { return; }

		int cnt = 0;
		bool rateUp = false;
		// Special items keep a separate count; SetSpcialAbilityRate reports whether the ability
		// rate rose, which later selects the level-up telop.
		if (itemObjType >= ITEM_OBJ_TYPE.SPECIAL_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.SPECIAL_ITEM_10) {
			cnt = SaveManager.GetSpecialItemGetState(0, itemObjType, subIndex);
			cnt += addValue;
			SaveManager.SetSpecialItemGetState(0, itemObjType, subIndex, cnt);

			// スペシャルレア度アップさせる
			rateUp = Global.SetSpcialAbilityRate(itemObjType);

		} else {

			// 解放レベル情報を取得
			int releaseLevel = GetNextReleaseLevel(itemObjType);

			// 解放レベル以下なら実行しない
			if (releaseLevel > Global.level) { return; }

			// 現状を取得
			cnt = SaveManager.GetItemGetState(0, itemObjType, subIndex);

			// 今の値が-1なら0に初期化する
			if (cnt < 0) { cnt = 0; }

			cnt += addValue;
			SaveManager.SetItemGetState(0, itemObjType, subIndex, cnt);

			// 最初の取得でコンプリートした時は、2段階目である№表示を出さない
			if (GetCollectionPercent(itemObjType) == 0.0f) {
				SaveManager.SetItemGetState(1, itemObjType, subIndex, cnt);
			}
		}

		Hashtable hashTable = StoryCastInfo.GetInfoFromItemGroupAndSubIndex((int)itemObjType, subIndex);

		// 餌データなら
		if (itemObjType >= ITEM_OBJ_TYPE.BOUNUS_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.BOUNUS_ITEM_5) {
			Hashtable hashTable2 = new Hashtable();
			hashTable2["resName"] = "Texture/MainGame/ItemCard/terop_gs";
			hashTable2["Jem"] = "false";
			hashTable2["collectionPer"] = magicPoint.ToString();
			hashTable2["itemValue"] = itemValue.ToString();
			TimerManager.Add(new Timer(0.0f, TimerForShowTelop, null, false, 3.0f) { hashTable = hashTable2 });
		} else if (hashTable != null && itemObjType <= ITEM_OBJ_TYPE.KYOKO_JEM) {
			// タグ表示
			mainGame.TipsStart(GL_TIPS_TYPE.ITEM_TAG_03);
			// コレクション情報の更新処理
			int episodeGroup = int.Parse(hashTable["episodeGroup"] as string);
			ArrayList obj = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);
			// Example: 4 episodes with Global.fallItemMax 5 gives cntMax 20, so a count of 21 is
			// saved back as 20 and no telop is queued.
			int cntMax = obj.Count * Global.fallItemMax;
			// temp is read after the new count has been saved, so it reflects this pickup.
			float temp = GetCollectionPercent(itemObjType);
			mainGame.UpdateStoryNumber();

			// MaXよりcntの方が大きいなら、上限値を格納する
			if (cnt > cntMax) {
				cnt = cntMax;
				SaveManager.SetItemGetState(0, itemObjType, subIndex, cnt);

				// 初期取得ならコンプリート用の値も格納しておく
				if (temp == 0.0f) { SaveManager.SetItemGetState(1, itemObjType, subIndex, cnt); }

			} else {

				// 各タグ
				Hashtable table = new Hashtable();
				table["resName"] = (hashTable["telopName"] as string);
				table["episodeNo"] = cnt.ToString();
				table["episodeMax"] = cntMax.ToString();
				table["collectionPer"] = temp.ToString();
				table["Jem"] = "true";
				TimerManager.Add(new Timer(0.0f, TimerForShowTelop, null, false, 3.0f) { hashTable = table });
			}
		} else if (itemObjType >= ITEM_OBJ_TYPE.SPECIAL_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.SPECIAL_ITEM_10) {
			// スペシャルアイテム画像を取得
			Debug.LogError("itemObjType:" + itemObjType);

			// チップスの表示
			mainGame.TipsStart(GL_TIPS_TYPE.SPECIAL_ITEM_02);

			Hashtable table2 = new Hashtable();
			table2["spItem"] = "true";
			int val = (int)itemObjType;
			string temp2 = string.Empty + val;
			table2["itemObjType"] = temp2;
			table2["subIndex"] = subIndex.ToString();
			// In the special item branch, collectionPer carries the raw pickup count rather than a
			// shortfall.
			table2["collectionPer"] = cnt.ToString();
			if (rateUp) {
				table2["resName"] = GetSpItemTelop(itemObjType, true);
				table2["spLevelUp"] = "true";
				table2["level"] = Global.GetSpecialAbilityLevel(itemObjType).ToString();
			
			} else {
				table2["resName"] = GetSpItemTelop(itemObjType);
			}
			TimerManager.Add(new Timer(0.0f, TimerForShowTelop, null, false, 3.0f) { hashTable = table2 });
		}
	}

	/// <summary>
	/// Each pair of special items maps to one texture path, and isLevelUp selects the comp variant
	/// over the get variant; any other type returns an empty string.
	/// </summary>
	string GetSpItemTelop(ITEM_OBJ_TYPE type, bool isLevelUp = false) {
		string res = string.Empty;
		switch (type) {
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_1:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_2: {
			res = isLevelUp ? "Texture/MainGame/MagicalPrise/terop_mpcomp_bg_madoka" : "Texture/MainGame/MagicalPrise/terop_mpget_bg_madoka";
		} break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_3:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_4: {
			res = isLevelUp ? "Texture/MainGame/MagicalPrise/terop_mpcomp_bg_homura" : "Texture/MainGame/MagicalPrise/terop_mpget_bg_homura";
		} break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_5:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_6: {
			res = isLevelUp ? "Texture/MainGame/MagicalPrise/terop_mpcomp_bg_sayaka" : "Texture/MainGame/MagicalPrise/terop_mpget_bg_sayaka";
		} break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_7:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_8: {
			res = isLevelUp ? "Texture/MainGame/MagicalPrise/terop_mpcomp_bg_mami" : "Texture/MainGame/MagicalPrise/terop_mpget_bg_mami";
		} break;
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_9:
		case ITEM_OBJ_TYPE.SPECIAL_ITEM_10: {
			res = isLevelUp ? "Texture/MainGame/MagicalPrise/terop_mpcomp_bg_kyoko" : "Texture/MainGame/MagicalPrise/terop_mpget_bg_kyoko";
		} break;
		}
		return res;
	}



	/// <summary>
	/// Credits the item when it fell off the front, or, because || short-circuits, when the side
	/// roll succeeds; example: itemValue 1, levelUpTotalCoin 2 on a tenth credit with mSpExpAdd 3
	/// adds 1×2+3 = 5 to totalCoin.
	/// </summary>
	bool AddCoinCount() {
		Vector3 pos = mTransform.position;
		if (pos.z < -24.5f || SideFallCnt()) {
			mSpExpCntCoin++;
			int spExpCoin = 0;
			if (mSpExpCntCoin >= 10) {
				spExpCoin = (int)Global.mSpExpAdd;
				mSpExpCntCoin = 0;
			}

			Global.poolCoin += itemValue;
			Global.totalCoin += itemValue * Global.levelUpTotalCoin + spExpCoin;
			Global.magicPoint += magicPoint;

			mainGame.ItemCountDelete();

			return true;
		}
		return false;
	}

	// 横落ちしたコインがセーフになるか
	bool SideFallCnt() {
		// Global.mSpSideFallCntRate works as a percentage: a rate of 25 passes when the roll in
		// 0–100 is below 25.
		float rnd = UnityEngine.Random.value * 100.0f;
		if (rnd < Global.mSpSideFallCntRate) { return true; }
		return false;
	}



	// スペシャルコイン用の処理
	void AddSideCoinCount() {
		// Counts an item once when it enters the side area outside the seam band (x between 94.8
		// and 105.4 is the seam).
		if (!mSideFall) {
			Vector3 pos = mTransform.position;
			if (pos.z >= -24.5f && pos.y <= -9.0f) {
				if (pos.x > 105.4f || pos.x < 94.8f) {
					Global.mCountSideFall++;
					mSideFall = true;
				}
			}
		}
	}

	void OnCollisionEnter(Collision col) {
		// Any first contact removes the shot effect.
		if (mObjEffect != null) {
			Destroy(mObjEffect);
			mObjEffect = null;
		}
		// The drop telop appears only while valFallen is still set from Create, and then with a
		// 0.5 s delay and a 4 s duration.
		if (valFallen && mainGame != null && mainGame.telopManager != null && dropItemResName.Length > 0 && isTelopDisp) {
			Hashtable hashTable1 = new Hashtable();
			hashTable1["isSpecial"] = "false";
			hashTable1["isWeapon"] = "false";
			if (itemObjType >= ITEM_OBJ_TYPE.SPECIAL_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.SPECIAL_ITEM_10) {
				mainGame.TipsStart(GL_TIPS_TYPE.DROP_SPECIAL_ITEM_07);
				hashTable1["isSpecial"] = "true";
				hashTable1["isWeapon"] = "true";
			} else if (itemObjType >= ITEM_OBJ_TYPE.BOUNUS_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.BOUNUS_ITEM_5) {
				mainGame.TipsStart(GL_TIPS_TYPE.GET_SEASONING_05);
			}
			hashTable1["resName"] = dropItemResName;
			if (itemObjType >= ITEM_OBJ_TYPE.MADOKA_JEM && itemObjType <= ITEM_OBJ_TYPE.KYOKO_JEM || itemObjType >= ITEM_OBJ_TYPE.SPECIAL_ITEM_1 && itemObjType <= ITEM_OBJ_TYPE.SPECIAL_ITEM_10) {
				hashTable1["isJem"] = "true";
			}
			TimerManager.Add(new Timer(0.5f, TimerForShowTelop, null, false, 4.0f) { hashTable = hashTable1 });

			// 落下時のサウンド
			soundManager.PlayOneShotForSE(sePtnTypeFallen);
		}

		// The lock check comes after the telop and sound, so a locked contact still shows them but
		// keeps collisionTag and both drop flags unchanged.
		foreach (Hashtable hashTable2 in arrayChangeLockForCollision) {
			string srcName = hashTable2["srcName"] as string;
			string dstName = hashTable2["dstName"] as string;
			if (srcName == collisionTag && dstName == col.collider.tag) { return; }
		}
		
		if (col.collider.tag == "Pusher" || col.collider.tag == "StandBase") {
			if (soundFlag) {
				soundManager.PlayOneShotForSE(sePtnTypeDrop);
				soundFlag = false;
			}
		}
		collisionTag = col.collider.tag;
		valFall = false;
		valFallen = false;
	}

	/// <summary>
	/// Entries are appended without any duplicate check.
	/// </summary>
	public void AddChangeLockForCollision(string srcName, string dstName) {
		Hashtable hashTable = new Hashtable();
		hashTable["srcName"] = srcName;
		hashTable["dstName"] = dstName;
		arrayChangeLockForCollision.Add(hashTable);
	}

	// 指定のアイテムの獲得率を計算
	public float GetCollectionPercent(ITEM_OBJ_TYPE type) {
		int totalCnt = 0;
		int maxAll = 0;
		ITEM_OBJ_TYPE itemType = type;
		int itemCntAll = StoryCastInfo.GetCountFromItemGroup((int)type);
		for (int idx = 0; idx < itemCntAll; idx += 1) {
			GetItemState getItemState = new GetItemState();
			getItemState.itemObjType = itemType;
			getItemState.cnt = SaveManager.GetItemGetState(0, itemType, idx);
			if (getItemState.cnt < 0) { getItemState.cnt = 0; }
			Hashtable hashTable = StoryCastInfo.GetInfoFromItemGroupAndSubIndex((int)type, idx);
			int episodeGroup = int.Parse(hashTable["episodeGroup"] as string);
			ArrayList obj = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);

			// 今のアイテム数、必要数
			int cntTemp = 0;
			int maxTemp = 0;
			foreach (Hashtable hashTable2 in obj) {
				maxTemp = int.Parse(hashTable2["necessary"] as string);
				if (maxTemp >= getItemState.cnt) {
					cntTemp = getItemState.cnt;		// 今のアイテム数
					break;
				}
			}

			getItemState.cntMax = obj.Count;
			getItemState.complete = (getItemState.cnt >= getItemState.cntMax) ? true : false;
			
			// 最大値で記録させる
			if (cntTemp >= obj.Count * Global.fallItemMax && maxTemp >= obj.Count * Global.fallItemMax) {
				totalCnt += obj.Count * Global.fallItemMax;
				maxAll += obj.Count * Global.fallItemMax;
			} else {
				totalCnt += cntTemp;
				maxAll += maxTemp;
			}

		}

		return (float)(maxAll - totalCnt);
	}

	/// <summary>
	/// Returns the releaseLevel of the first episode whose necessary value exceeds the saved count;
	/// the last sub-index that has one overwrites earlier ones, and the result is 0 when none do.
	/// </summary>
	public int GetNextReleaseLevel(ITEM_OBJ_TYPE type) {
		ITEM_OBJ_TYPE itemType = type;
		int itemCntAll = StoryCastInfo.GetCountFromItemGroup((int)type);

		int returnValue = 0;

		for (int idx = 0; idx < itemCntAll; idx += 1) {
			int cnt = SaveManager.GetItemGetState(0, itemType, idx);
			if (cnt < 0) { cnt = 0; }
			Hashtable hashTable = StoryCastInfo.GetInfoFromItemGroupAndSubIndex((int)type, idx);
			int episodeGroup = int.Parse(hashTable["episodeGroup"] as string);
			ArrayList obj = StoryEpisodeInfo.GetInfoFromGroup(episodeGroup);

			// 今のアイテム数
			int cntTemp = 0;
			foreach (Hashtable hashTable2 in obj) {
				cntTemp = int.Parse(hashTable2["necessary"] as string);
				if (cntTemp > cnt) {
					returnValue = int.Parse(hashTable2["releaseLevel"] as string);
					break;
				}
			}
		}
		return returnValue;
	}

	bool TimerForShowTelop(float param, Timer timer) {
		// The float param from the Timer is cast to TELOP_TYPE, and the Timer's hashTable is
		// passed as the telop data.
		mainGame.telopManager.Add((TELOP_TYPE)param, timer.hashTable, TELOP_LAYER.FRONT);
		return true;
	}

	/// <summary>
	/// Reads true only while both fall flags are set; the setter sets both, and OnCollisionEnter
	/// clears both unless a lock applies.
	/// </summary>
	public bool drop {
		get { return ((valFall && valFallen) ? true : false); }
		set { valFall = valFallen = value; }
	}
}
