/*
 * Holds the active timers in one static list and advances them all on each Update. Looping timers
 * that finish are restarted; other finished timers are removed.
 */
using UnityEngine;
using System.Collections;

// タイマー管理クラス
public static class TimerManager
{
    // タイマーリスト
    static ArrayList arrayList = new ArrayList();


    // 初期化
    public static void Reset()
    {
        arrayList = new ArrayList();
    }

    // 追加
    public static void Add( Timer timer )
    {
        if (arrayList == null)
        {
            arrayList = new ArrayList();
        }

        arrayList.Add( timer );
    }

    // 見つかるかどうか
    public static bool Find( Timer timer )
    {
        if (arrayList == null) return false;

        foreach (Timer t in arrayList)
        {
            if (t == timer)
            {
                return true;
            }
        }

        return false;   // 見つからず
    }

    // 更新
    public static void Update()
    {
        ArrayList l = new ArrayList();

        // Count is read on every pass, so timers that a callback adds during this loop are updated
        // in the same call.
        for (int i = 0; i < arrayList.Count; i++)
        {
            Timer t = arrayList[ i ] as Timer;

            t.Update();

            // 終了をした
            if (t.IsFinish())
            {
                // ループ
                if (t.loop == true)
                {
                    t.Reset();      // リセットして、再度カウント開始
                }
                else
                {
                    l.Add( t );     // 終了したタイマーは、一時的なリストに追加
                }
            }
        }

        // Removal waits until the loop is done, because removing from the list while stepping
        // through it by index would skip the following timer.
        for (int i = 0; i < l.Count; i++)
        {
            Timer t = l[ i ] as Timer;
            t.ClearTimer();
            arrayList.Remove( t );
        }
    }

    // 個数
    public static int Count{ get{ return arrayList.Count; } }
}
