/*
 * Plays a chain of preview animation prefabs for one entry of animation group 0, then removes
 * them. The constructor loads the group's entries once. SetNextHit finds the entry whose id
 * matches and queues its resource paths and animation names in two parallel lists. It may put a
 * random entry's normal clip in front, then starts index 0. UpdateNextHit must then run each frame
 * to step through the queue and drive the white flash, while Disp draws the flash sprite. The
 * pass-through methods expose flags of the current prefab's NextHitAnimController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewNextHit {
    private const int NEXTHIT_ANIM_GROUP = 0;
    /// <summary>
    /// Seconds, measured with Time.time from the SetNextHit call, before UpdateNextHit stops the
    /// all-rotation clip that was put in front.
    /// </summary>
    private const float NEXTHIT_ALLROT_CAHNHE_TIME = 10.0f;

    /// <summary>
    /// Animation names, read with the same index as mNextHitObjPath by NextAnimStart, so entry i of
    /// one list belongs with entry i of the other.
    /// </summary>
    private List<string> mNextHitAnum;
    private List<string> mNextHitObjPath;

    ArrayList mNextHitList;

    /// <summary>
    /// Index into both lists of the clip now playing; DeleteNextHit resets it to 0, so a new
    /// sequence always starts from its first clip.
    /// </summary>
    int mNowAnimCnt = 0;

    /// <summary>
    /// Time.time at which the all-rotation clip was queued; set back to 0 once UpdateNextHit has
    /// stopped it.
    /// </summary>
    float mAllRotChangeAnim;

    // 白フェードの透明度
    float mAlphaNum;

    //
    // アニメ再生
    //

    public NewNextHit()
    {
        // 予告アニメ情報取得
        mNextHitList = NextHitAnimResInfo.GetInfoFromGroup(NEXTHIT_ANIM_GROUP);
    }


    /// <summary>
    /// Clears any running sequence first, so a new call replaces the old one rather than queuing
    /// after it.
    /// </summary>
    public void SetNextHit(int nextHitIndex)
    {
        DeleteNextHit();

        mNextHitObjPath = new List<string>();
        mNextHitAnum = new List<string>();

        // 予告情報設定
        foreach (Hashtable info in mNextHitList)
        {
            // The id is stored as a string and parsed for each entry; the loop stops at the first
            // match.
            if (nextHitIndex == int.Parse(info["id"] as string))
            {
                string pathNormal;
                string pathBattle;

                pathNormal = info["normalResPath"] as string;
                pathBattle = info["batlleResPath"] as string;

                // 通常
                if (!string.IsNullOrEmpty(pathNormal  ))
                {
                    // The normal path goes in before the battle path, and empty values are
                    // skipped, giving zero to two clips per entry.
                    mNextHitObjPath.Add(pathNormal);
                }
                // 確定
                if(!string.IsNullOrEmpty(pathBattle))
                {
                    mNextHitObjPath.Add(pathBattle);
                }

                string animNormal;
                string animBattle;


                animNormal = info["normalAnim"] as string;
                animBattle = info["battleAnim"] as string;

                // 通常
                if (!string.IsNullOrEmpty(animNormal))
                {
                    // Names are added in the same normal-then-battle order as the paths above, so
                    // the two lists line up by index.
                    mNextHitAnum.Add(animNormal);
                }
                // 確定
                if (!string.IsNullOrEmpty(animBattle))
                {
                    mNextHitAnum.Add(animBattle);
                }

                // 割れ時の舞台回転
                mAllRotReach    = bool.Parse(info["allRot"] as string);

                break;
            }
        }
        if (mAllRotReach)
        {
            int rnd;
            Hashtable info;
            // Random.Range with ints leaves out the upper bound, so this picks any entry but index
            // 0; with 5 entries it gives an index from 1 to 4.
            rnd = Random.Range(1, mNextHitList.Count);
            info = mNextHitList[rnd] as Hashtable;

            // 通常再生物を先頭に挿入
            mNextHitObjPath.Insert(0, info["normalResPath"] as string);
            mNextHitAnum.Insert(0, info["normalAnim"] as string);

            mAllRotChangeAnim = Time.time;
        }


        // 全演出終了フラグ
        mAllEnd = true;

        // 再生開始
        NextAnimStart(mNowAnimCnt);

    }

    // 削除
    public void DeleteNextHit()
    {
        // カウンタ初期化
        mNowAnimCnt = 0;

        // オブジェクトパス解放
        mNextHitObjPath = null;

        // アニメ名前解放
        mNextHitAnum = null;

        // 予告オブジェクト削除
        GameObject.Destroy(mNextObj);
        // Setting this to null makes UpdateNextHit's null check skip all work until SetNextHit
        // creates a new object.
        mNextObj = null;

        // 予告ID　解放
        Global.nextHitId = -1;
    }

    //
    // 予告アニメ進行
    //

    // 更新
    public void UpdateNextHit()
    {
        // セットされていなければ更新しない
        if (null == mNextHitAnum ||
            null == mNextHitObjPath ||
            null == mNextObj)
        {
            return;
        }

        // 全割れ割れをした時の回転を支持する場合
        if (mAllRotReach && 
            ((Time.time - mAllRotChangeAnim) >= NEXTHIT_ALLROT_CAHNHE_TIME))
        {
            // 回転しているかもしれないので止める
            mNextObj.animation.Stop();
            // Cleared so the stop happens only once and later clips in the queue play normally.
            mAllRotReach = false;

            // 時間0
            mAllRotChangeAnim = 0.0f;
        }

        // 演出中　白フェード
        if (null != mNextHitAnimController &&
            mNextHitAnimController.GetScreenFlash() && 
            null != mSprWhiteOut)
        {
            // mAlphaNum is a sine phase scaled by frame rate. With Global.frameRateOffset at 1 it
            // steps 0.5 per update, so alpha is sin(0.5)≈0.48, then sin(1.0)≈0.84, which is capped
            // to 0.5. After the phase passes π, about 7 updates in, alpha falls to 0 or below.
            mAlphaNum += ( 0.5f * Global.frameRateOffset);

            // 透明度計算
            mSprWhiteOut.alphaColor = Mathf.Sin(mAlphaNum);
            
            // 不自然なので最大は0.5fで固定
            if (0.5f <= mSprWhiteOut.alphaColor)
            {
                // Reaching the cap marks the fade as having peaked, and the completion check below
                // needs that mark.
                mSprWhiteOut.alphaColor = 0.5f;
                mFadeFlag = true;
            }
            // フェード完了
            if( mFadeFlag &&
                    0.0f >= mSprWhiteOut.alphaColor)
            {
                // The fade ends only after the peak and a fall back to zero or below. Clearing the
                // controller's flag stops further steps until an animation raises it again.
                mFadeFlag = false;
                // バーのフラグをリセット
                mNextHitAnimController.InitScreenFlash();
            }
        }

        // 再生待ち
        if (!mNextObj.animation.isPlaying)
        {
            // 再生終了
            // 次の再生カウント
            mNowAnimCnt++;

            // 次のアニメを再生
            if (mNowAnimCnt <= (mNextHitAnum.Count -1))
            {
                // 一旦オブジェクト削除
                GameObject.Destroy(mNextObj);
                // Each queued clip gets its own freshly instantiated prefab, so the previous one
                // is destroyed first.
                mNextObj = null;

                NextAnimStart(mNowAnimCnt);
            }
            else
            {

                // After the last clip, everything is released and Global.nextHitId is reset. The
                // slot index is then cleared and IsPlayNextHit starts returning false.
                DeleteNextHit();

                // アニメ　スロット再開
                Global.mNextHitIndex = -1;

                mAllEnd = false;
            }
        }
    }

    // 描画
    public void Disp()
    {
        DispWhiteOut();
    }

    // 舞台の白フェードアウト
    private void DispWhiteOut()
    {
        // 初期化されていなければ初期化
        if (null == mSprWhiteOut)
        {
            float sprWidth;
            float sprHeight;
            // Width and height equal the screen, so x and y come out as 0 and the sprite covers
            // the whole screen.
            sprWidth = Screen.width;
            sprHeight = Screen.height;
            float x = (Screen.width - sprWidth) / 2;//x座標 
            float y = (Screen.height - sprHeight) / 2;//y座標 

            mSprWhiteOut = new Sprite("Texture/Common/Fade/fadeWhite");
            mSprWhiteOut.rect = new Rect(x, y, sprWidth, sprHeight);
            mSprWhiteOut.scaleMode = ScaleMode.StretchToFill;   // スプライトの引き延ばし方法を指定 
            mSprWhiteOut.depth = 100000;

            // 最初は透明
            mSprWhiteOut.alphaColor = 0.0f;
        }

        if (null != mSprWhiteOut)
        {
            mSprWhiteOut.Disp();
        }
    }
 
    //
    // 外部（NextHit.cs）用
    //

    public bool IsPlayNextHit()
    {
        // True from SetNextHit until the last queued clip finishes in UpdateNextHit.
        return mAllEnd;
    }

    //リールストップ
    public bool IsSlotStop()
    {
        // Until a prefab has been started there is no controller, so no stop request is reported.
        if (null == mNextHitAnimController)
        {
            return false;
        }

        return mNextHitAnimController.IsStopSlot();
    }

    /// <summary>
    /// Clears the current prefab's stop flag after the caller has acted on it; it does nothing
    /// without a controller.
    /// </summary>
    public void SetStopSlot()
    {
        if (null == mNextHitAnimController)
        {
            return;
        }
        mNextHitAnimController.InitStopSlot();
    }

    // リールストップ
    public bool IsInitSlot()
    {
        if (null == mNextHitAnimController)
        {
            return false;
        }

        return mNextHitAnimController.IsInitSlot();
    }

    /// <summary>
    /// Same pattern as SetStopSlot, for the slot-init flag.
    /// </summary>
    public void SetInitSlot()
    {
        if (null == mNextHitAnimController)
        {
            return;
        }
        mNextHitAnimController.InitSlotInit();
    }

    //
    //
    // メンバ変数

    // 全部終わっているかどうか
    bool mAllEnd;

    // 全割れ回転フラグ
    bool mAllRotReach = false;

    // 予告アニメオブジェクト
    GameObject mNextObj;

    // 予告アニメオブジェクトのコントローラー
    NextHitAnimController mNextHitAnimController;

    // 透明度　切り替え
    bool mFadeFlag;

    // 白背景透明度
    Sprite mSprWhiteOut;


    //
    // オブジェクト再生メソッド
    //

    // アニメーション名の設定、再生
    void NextAnimStart(int index)
    {
        // リソースの読み込み
        GameObject nextHitAnimeObj;
        // Loads the prefab for this index and instantiates it at a fixed world position near the
        // (100, 4, -6) point where NextHit places its screen. The prefab keeps its own rotation.
        nextHitAnimeObj = Resources.Load(mNextHitObjPath[index]) as GameObject;
        mNextObj = GameObject.Instantiate(
            nextHitAnimeObj,
            new Vector3(99.95512f, 3.736011f, -5.903449f),
            nextHitAnimeObj.transform.rotation
            ) as GameObject;

        // コンポーネント取得
        mNextHitAnimController = mNextObj.GetComponent("NextHitAnimController") as NextHitAnimController;

        // Plays the clip with the same index; UpdateNextHit polls isPlaying to know when it ends.
        mNextObj.animation.Play(mNextHitAnum[index]);
    }
}
