/*
 * Tracks progress toward a duration and fires callbacks. Reset records the start time. Each Update
 * calls the update callback with the current 0-to-1 progress, recomputes progress from elapsed
 * game time, and calls the finish callback when progress first reaches 1. Returning false from
 * that callback restarts the count, or ends it when loopBack is off. TimerManager drives Update
 * and removes or resets finished timers.
 */
using UnityEngine;
using System.Collections;

public class Timer
{
    // コールバック関数種別
    public delegate bool TimerCallBackFunc( float param, Timer timer );


    // カウンタ
    float valCnt;
    // 総時間
    float valDuration;
    // 現在時間
    float valCurrentTime;
    // 名前
    string strName = "No Name";

    // 反復
    public bool loop;

    // 一度終了したら、0から再カウントをやり直し
    public bool loopBack = true;

    // コールバック関数デリゲータ 終了
    TimerCallBackFunc delegateFinishFunc;

    // コールバック関数デリゲータ 更新
    TimerCallBackFunc delegateUpdateFunc;

    // コールバック関数に渡すパラメータ
    float valParam;

    // 登録ID
    public int index;
    /// <summary>
    /// This counter is shared across all timers; each new timer takes the next value as its index.
    /// </summary>
    static int indexCnt = 0;

    // コールバック関数実施済み個数
    int valFuncCallCnt;

    public Hashtable hashTable = new Hashtable();

    // コンストラクタ
    public Timer( float duration, TimerCallBackFunc finishCallBackFunc = null, TimerCallBackFunc updateCallBackFunc = null, bool _loop = false, float _param = 0.0f, string _name = "No Name" )
    {
        valDuration = duration;
        loop = _loop;
        valParam = _param;
        strName = _name;

        // インデックスカウント
        index = indexCnt++;

        valFuncCallCnt = 0;

        // コールバック関数
        SetCallBackFuncOfFinish( finishCallBackFunc );
        SetCallBackFuncOfUpdate( updateCallBackFunc );

        // 現在時刻を規定
        Reset();
    }

    // 現在時刻を規定して、カウンタ初期化
    public void Reset()
    {
        valCnt = 0.0f;
        valCurrentTime = Time.time;

        // 呼び出し回数
        valFuncCallCnt = 0;
    }

    // カウントの更新
    public void Update()
    {
        // 更新コールバック関数が登録されていれば、呼び出し
        if (delegateUpdateFunc != null)
        {
            delegateUpdateFunc( valCnt, this );
        }

        // Once progress is pinned at 1, later calls only fire the update callback.
        if (valCnt == 1.0F)
        {
            return;
        }

        // カウント
        valCnt = (Time.time - valCurrentTime) / valDuration;

        // 終了
        if (valCnt >= 1.0f && valFuncCallCnt == 0)
        {
            valCnt = 1.0f;

            // 終了コールバック関数が登録されていれば、呼び出し
            if (delegateFinishFunc != null)
            {
                if (delegateFinishFunc( valParam, this ) == false)
                {
                    // 戻り値が偽だったら、ループ
                    valCnt = 0.0F;

                    // 再カウントするかどうか
                    if (loopBack == true)
                    {
                        valCurrentTime = Time.time;
                        // The decrement cancels the increment below, leaving the count at 0. The
                        // timer is then not reported finished, and it finishes again after another
                        // full duration.
                        valFuncCallCnt--;
                    }
                    else
                    {
                        // On this path the count reaches 1 and the timer reports finished, with
                        // progress reset to 0.
                        valDuration = 1.0F;
                        loop = false;
                    }
                }
            }

            valFuncCallCnt++;
        }
    }

    // 終了コールバック関数を登録
    public void SetCallBackFuncOfFinish( TimerCallBackFunc callBackFunc )
    {
        delegateFinishFunc = callBackFunc;
    }

    // 更新コールバック関数を登録
    public void SetCallBackFuncOfUpdate( TimerCallBackFunc callBackFunc )
    {
        delegateUpdateFunc = callBackFunc;
    }

    public void Destroy() {}

    // 経過時間の設定/取得
    public float duration
    {
        get
        {
            return valDuration;
        }
        set
        {
            valDuration = value;

            // 現在時刻も規定
            valCurrentTime = Time.time;
        }
    }

    public string name{ get{ return strName; } }

    public bool IsFinish()
    {
        return (valFuncCallCnt > 0? true : false);
    }

    public void ClearTimer()
    {
        valDuration = 0.0F;
    }
}
