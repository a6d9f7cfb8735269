/*
 * Builds a row of bonus charge markers and keeps them in step with Global.exSlotRot. The
 * constructor creates a background prefab with maxCnt marker prefabs under it, all hidden. Update
 * shows the row while exSlotRot is positive and hides it when exSlotRot drops to 0 or below.
 * Whenever exSlotRot changes, Update sets each marker: the marker at index exSlotRot − 1 blinks,
 * lower indexes show the on child, and higher indexes show the off child.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusSlotChargeManager
{
    private GameObject mBonusChargeBg;
    private List<BonusSlotChargeController> mBonusCharge;
    private bool mShow = false;
    private bool mInit = false;
    /// <summary>
    /// Last exSlotRot value applied to the markers; it starts at 0, so the first positive value
    /// triggers an update.
    /// </summary>
    private int mNowExSlotCnt;

    /// <summary>
    /// 円環チャージカウンタの初期化
    /// </summary>
    /// <param name="maxCnt">カウント上限</param>
    public BonusSlotChargeManager(int maxCnt = 5)
    {
        mBonusCharge = new List<BonusSlotChargeController> ();

        //--チャージカウント分のゲームオブジェクト設定--
        GameObject tObj = Resources.Load ("Prefabs/BonusSlotCntBg") as GameObject;
        // The background is spawned at a fixed world position, and each marker is parented to it,
        // so marker positions are local to the background.
        mBonusChargeBg = Object.Instantiate (tObj, new Vector3(100f,-4.85f,0.96f), tObj.transform.rotation) as GameObject;

        float tOfsAdd = 0;
        for (int i = 0; i < maxCnt; ++i)
        {
            // Index 0 uses the BonusChargeLast prefab and the others use BonusCharge. Each marker
            // sits 0.18 further along local x, so with the default maxCnt of 5 they land at -0.05,
            // 0.13, 0.31, 0.49 and 0.67.
            tObj = Resources.Load (((i == 0) ? "Prefabs/BonusChargeLast" : "Prefabs/BonusCharge")) as GameObject;
            tObj = Object.Instantiate (tObj, new Vector3 (0, 0, 0), tObj.transform.rotation) as GameObject;
            tObj.transform.parent = mBonusChargeBg.transform;
            tObj.transform.localPosition = new Vector3 (-0.05f + tOfsAdd, 0.1f, 0);
            tObj.SetActive (false);
            BonusSlotChargeController ba = tObj.GetComponent<BonusSlotChargeController> () as BonusSlotChargeController;
            ba.SetIndex (i);
            mBonusCharge.Add (ba);
            tOfsAdd += 0.18f;
        }

        mBonusChargeBg.SetActive (false);
    }
    
    public void Update ()
    {
        if (0 < Global.exSlotRot)
        {
            if (mInit == false)
            {
                ShowBonusCnt (true);
                mInit = true;
            }

            if (mNowExSlotCnt != Global.exSlotRot)
            {
                foreach(BonusSlotChargeController tObj in mBonusCharge)
                {
                    // If any marker has not yet run Start, the whole pass stops without updating
                    // mNowExSlotCnt, so it is tried again on the next frame.
                    if (tObj.IsInstans () == false)
                    {
                        return;
                    }

                    // Example: with exSlotRot 3, index 2 blinks, indexes 0 and 1 show the on
                    // child, and indexes 3 and 4 show the off child.
                    if (Global.exSlotRot - 1 == tObj.GetIndex ())
                    {
                        tObj.SetCntActive (true);
                    }else if (Global.exSlotRot - 1 < tObj.GetIndex ())
                    {
                        tObj.SetCntActive (false);
                        tObj.Disabled (true);
                    }else
                    {
                        tObj.SetCntActive (false);
                        tObj.Disabled (false);
                    }
                }
                mNowExSlotCnt = Global.exSlotRot;
            }
        }else if(mInit != false)
        {
            // Hides the row only on the first frame after it was shown that finds exSlotRot at 0
            // or below.
            ShowBonusCnt (false);
            mInit = false;
        }

    }

    void ShowBonusCnt(bool show)
    {
        // A call with the state already in place does nothing.
        if (mShow == show)
        {
            return;
        }

        mShow = show;
        if (mShow == true)
        {
            mBonusChargeBg.SetActive (true);
            foreach(BonusSlotChargeController tCnt in mBonusCharge)
            {
                tCnt.AllActive (true);
            }
        }else
        {
            // The markers are hidden before the background, the reverse of the order used to show
            // them.
            foreach(BonusSlotChargeController tCnt in mBonusCharge)
            {
                tCnt.AllActive (false);
            }
            mBonusChargeBg.SetActive (false);
        }
    }
}
