/*
 * Shows the remaining wait: Global.haveCoinAddWait minus Global.mSpRecoveryCoinTimeReduction minus
 * the elapsed Global.haveCoinTimeTotal, clamped at zero. The display switches to a hyphen whenever
 * Global.connectTimeServer is false. Start runs the shared Global setup check and fixes this
 * object's rotation and position.
 */
using UnityEngine;

public class RecoveryCoinController : MonoBehaviour {
    private NumberStringEx numberString;
	//==============================================
	void Start () {
        //--------------
        if (Global.IsInit() == true) {
            Global.SetupForInit();
            Global.ReloadSetupForMainGame();
        }
        //--------------
        numberString = GetComponent("NumberStringEx") as NumberStringEx;
        numberString.InitNumber(new Vector3(91.2f, 4.3f, -3.3f), new Vector3(0.85f, 0.85f, 1), 2, 3, true, false);
        numberString.animeFinenessForScroll = 5;
        // This initial haveCoin value is replaced by the wait on the first Update.
        numberString.number = Global.haveCoin;

        Quaternion mainQ = Quaternion.AngleAxis(16.64687f, Vector3.right) * Quaternion.AngleAxis(1.113902f, Vector3.up) * Quaternion.AngleAxis(354.71f, Vector3.forward);
        this.transform.rotation = mainQ;
        this.transform.localPosition = new Vector3(104.8426f, 7.293073f, 0.755537f);
    }
    //==============================================
    void Update () {
        //--------------
        double wait = (Global.haveCoinTimeTotal > Global.haveCoinAddWait - Global.mSpRecoveryCoinTimeReduction) ? 0 : Global.haveCoinAddWait - Global.mSpRecoveryCoinTimeReduction - Global.haveCoinTimeTotal;

        // The cast drops the fraction, so 139.7 shows as 139.
        numberString.number = (long)wait;
        numberString.showHyphen = (Global.connectTimeServer) ? false : true;

        //--------------
	}
}
