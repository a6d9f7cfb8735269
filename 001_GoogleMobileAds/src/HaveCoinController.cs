/*
 * Shows the player's coin count on a number display. Start runs the Global setup when
 * Global.IsInit() returns true, the same check PoolCoinController and RecoveryCoinController make,
 * so whichever starts first performs it. It then spawns the HaveCoin and RecoveryCount prefabs at
 * fixed positions, sets up the NumberStringEx on this object and places this object. Update then
 * copies Global.haveCoin into the display every frame.
 */
using UnityEngine;

public class HaveCoinController : MonoBehaviour {
    private GameObject objResHaveCoin;
    private GameObject objResRecoveryCount;
    private GameObject objHaveCoin;
    private GameObject objRecoveryCount;

    private NumberStringEx numberString;
	//==============================================
	void Start () {
        //--------------
        if (Global.IsInit() == true) {
            Global.SetupForInit();
            Global.ReloadSetupForMainGame();
        }
        //--------------
        objResHaveCoin = Resources.Load("Prefabs/HaveCoin") as GameObject;
        objHaveCoin = Instantiate(objResHaveCoin) as GameObject;
        objHaveCoin.transform.position = new Vector3(91.6f, 7.3f, -2.5f);

        objResRecoveryCount = Resources.Load("Prefabs/RecoveryCount") as GameObject;
        objRecoveryCount = Instantiate(objResRecoveryCount) as GameObject;
        objRecoveryCount.transform.position = new Vector3(91.3f, 6.8f, -1.8f);
        //--------------
        numberString = GetComponent("NumberStringEx") as NumberStringEx;
        numberString.InitNumber(new Vector3(91.5f, 7.12f, -3), new Vector3(1, 1.3f, 1), 2.55f, 3, false, false);
        // Start uses a scroll fineness of 0 for the initial value. Every Update then sets it to 5,
        // so all later changes are shown with that value.
        numberString.animeFinenessForScroll = 0;
        numberString.number = Global.haveCoin;

        Quaternion mainQ = Quaternion.AngleAxis(18.39439f, Vector3.right) * Quaternion.AngleAxis(2.490869f, Vector3.up) * Quaternion.AngleAxis(359.2664f, Vector3.forward);
        this.transform.rotation = mainQ;
        this.transform.localPosition = new Vector3(104.7858f, 13.27994f, 1.100608f);

	}
	//==============================================
	void Update () {
        numberString.number = Global.haveCoin;
        numberString.animeFinenessForScroll = 5;
	}
    //==============================================
}
