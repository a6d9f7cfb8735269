/*
 * Drives one bonus-slot charge marker built from an on child and an off child. While the marker is
 * active, Update swaps which child is rendered every half second to make it blink; Disabled shows
 * a fixed on or off look instead. BonusSlotChargeManager sets the index and switches these states.
 */
using UnityEngine;

public class BonusSlotChargeController : MonoBehaviour
{
    private GameObject mOnCnt;
    private GameObject mOffCnt;
    private bool mActive = false;
    private bool mCntOn = false;
    private float mWait = 0;
    private int mIndex = 0;

	// Use this for initialization
	void Start () {
        mOnCnt = transform.FindChild ("ChargeOn").gameObject;
        mOffCnt = transform.FindChild ("ChargeOff").gameObject;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (mActive == false)
        {
            return;
        }

        if (mWait > 0f)
        {
            mWait -= Time.deltaTime;
            return;
        }
        // The wait is reset to 0.5 s after each swap, so a full on-off cycle takes about one
        // second.
        mCntOn = !mCntOn;
        mOnCnt.renderer.enabled = mCntOn;
        mOffCnt.renderer.enabled = !mCntOn;
        mWait = 0.5f;
	}

    public void SetIndex(int index)
    {
        mIndex = index;
    }

    public int GetIndex()
    {
        return mIndex;
    }

    public void SetCntActive(bool active)
    {
        mActive = active;
    }

    public void Disabled(bool disabeled)
    {
        mOnCnt.renderer.enabled = !disabeled;
        mOffCnt.renderer.enabled = disabeled;
    }

    /// <summary>
    /// Returns false until Start has found both children; the manager stops its update pass in that
    /// case.
    /// </summary>
    public bool IsInstans()
    {
        if (mOnCnt == null)
        {
            return false;
        }
        if (mOffCnt == null)
        {
            return false;
        }
        return true;
    }

    public bool GetCntActive()
    {
        // Counts as active only if the blink flag is set and the GameObject itself is active.
        return mActive && gameObject.activeSelf;
    }

    public void AllActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
