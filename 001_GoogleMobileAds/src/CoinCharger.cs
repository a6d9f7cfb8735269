/*
 * Shows one charge indicator by enabling either its ChargerOn or its ChargerOff child renderer.
 * The enableShow setter only records flags, and Update copies them into the renderers, so a change
 * becomes visible on the next frame. The getter reads the On renderer, so it reports the last
 * state Update applied, not the last value set.
 */
using UnityEngine;

public class CoinCharger : MonoBehaviour {
    private GameObject objChargeOn;
    private GameObject objChargeOff;

    public int index;

    private bool flgEnabledForOn;
    private bool flgEnabledForOff;

    //==============================================
    public bool enableShow {
        set {
            SetShow(value);
        }
        get {
            return objChargeOn.renderer.enabled;
        }
    }
    //==============================================
    void Start () {
        objChargeOn = transform.FindChild("ChargerOn").gameObject;
        objChargeOff = transform.FindChild("ChargerOff").gameObject;

        // Start leaves the indicator in the Off state, which the first Update applies.
        enableShow = false;
	}
    //==============================================
    void SetShow(bool enable) {
        if (enable) {
            flgEnabledForOn = true;
            flgEnabledForOff = false;
        }
        else {
            flgEnabledForOn = false;
            flgEnabledForOff = true;
        }
    }
    //==============================================
    void Update () {
        objChargeOn.renderer.enabled = flgEnabledForOn;
        objChargeOff.renderer.enabled = flgEnabledForOff;
	}
}
