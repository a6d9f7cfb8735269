/*
 * Builds a row of charge indicators and, every frame, lights those whose index is below
 * Global.ShootNumber. InitCharge spaces `max` indicators evenly across a six-unit span centred at
 * x = 100. AddCharge creates each one from a prefab as a child of this object and records it in
 * arrayCharge. Update calls SetCharge, which switches each indicator on or off.
 */
using UnityEngine;
using System.Collections;

public class CoinChargeManager : MonoBehaviour {
    public ArrayList arrayCharge = new ArrayList();
	// Use this for initialization
	void Start () {
	
	}
    //==============================================
    public void InitCharge(float max) {
        float groupLength = 6;
        float groupLeftPos = groupLength / 2;
        float groupOfs = groupLength / max;
        float posOfsX = 100 - groupLeftPos;
        float posOfsY = 0.5f;
        for(float i =0; i < max; i++) {
            // Each indicator sits at the centre of its slot. For max = 3: groupOfs = 2, so the
            // centres are 1, 3 and 5, which posOfsX = 97 moves to x = 98, 100 and 102.
            float fPos = (groupOfs * i) + (groupOfs / 2);
            AddCharge(new Vector3(fPos + posOfsX, -4.2f + posOfsY, 1.05f));
        }
    }
    //==============================================
    public CoinCharger AddCharge(Vector3 pos) {
        GameObject objRes = Resources.Load("Prefabs/CoinCharger") as GameObject;
        GameObject objCharge = null;
        CoinCharger coinChr = null;

        objCharge = Instantiate(objRes, pos, Quaternion.identity) as GameObject;
        objCharge.transform.parent = this.transform;

        coinChr = objCharge.GetComponent("CoinCharger") as CoinCharger;
        // The index equals the indicator's position in arrayCharge, starting at 0, and SetCharge
        // compares it against ShootNumber.
        coinChr.index = arrayCharge.Count;
        coinChr.enableShow = false;

        arrayCharge.Add(coinChr);

        return coinChr;
    }
    //==============================================
    public void SetCharge() {
        foreach (CoinCharger coin in arrayCharge) {
            // With ShootNumber = 2, indexes 0 and 1 light and the rest go dark; with ShootNumber 0
            // or below, none light.
            if (coin.index >= Global.ShootNumber) {
                coin.enableShow = false;
            }
            else {
                coin.enableShow = true;
            }
        }
    }
	// Update is called once per frame
	void Update () {
        SetCharge();
	}
}
