/*
 * Spawns the PoolCoin prefab and drives a NumberStringEx that shows Global.poolCoin. Start first
 * runs the same Global setup check as the other coin displays. Unlike HaveCoinController, the
 * number is first assigned in Update, not in Start.
 */
using UnityEngine;

public class PoolCoinController : MonoBehaviour {
    private GameObject objResPoolCoin;
    private GameObject objPoolCoin;

    private NumberStringEx numberString;
	//==============================================
	void Start () {
        //--------------
        if (Global.IsInit() == true) {
            Global.SetupForInit();
            Global.ReloadSetupForMainGame();
        }
        //--------------
        objResPoolCoin = Resources.Load("Prefabs/PoolCoin") as GameObject;
        objPoolCoin = Instantiate(objResPoolCoin) as GameObject;
        objPoolCoin.transform.position = new Vector3(100, 5.94f, -2.1f);
        //--------------
        numberString = GetComponent("NumberStringEx") as NumberStringEx;
        numberString.InitNumber(new Vector3(100, 7.7f, -2.9f), new Vector3(1, 1, 1), 7, 8, true, false);
        numberString.animeFinenessForScroll = 5;
	}
	//==============================================
	void Update () {
        numberString.number = Global.poolCoin;
	}
}
