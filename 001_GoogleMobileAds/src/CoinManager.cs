/*
 * Places and fires coins through the ItemObjectManager found in the scene. Start caches that
 * manager, the Coin Manager object and the screen ratios. SetCoinForDefault lays out a 4×4 grid of
 * coins, but only when saved positions cannot be loaded. Shoot launches a coin from the Muzzle
 * toward a target point and deducts it from haveCoin, or from poolCoin when haveCoin is empty.
 * SetConvexForAll switches the convex flag on every direct child's mesh collider.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
    private ItemObjectManager itemObjectManager;
    private GameObject objMuzzle;
    private GameObject mCoinManagr;

    public float ratioWidth = 0;
    public float ratioHeight = 0;
	// Use this for initialization
	void Start () {
        ratioWidth = Global.GetWidthOfScreenRatio();
        ratioHeight = Global.GetHeightOfScreenRatio();

        GameObject objItemObjMana = GameObject.Find("Item Object Manager");
        itemObjectManager = objItemObjMana.GetComponent("ItemObjectManager") as ItemObjectManager;
        mCoinManagr = GameObject.Find("Coin Manager");
	}
    //==============================================
    void Update () {
	
	}
    //==============================================
    public void SetCoinForDefault() {
        // The default grid is built only when LoadForPosition returns false.
        if (!itemObjectManager.LoadForPosition()) {
            //--------------
            float x = 3;
            float y = 3;
            float max_x = 4;
            float max_y = 4;

            float width = (max_x * x);
            float top = -7.916165f;
            //--------------
            for (int j = 0; j < max_x; j++) {
                for (int i = 0; i < max_y; i++) {
                    // width = 12, so for j = 0 to 3, x = 6 − 1.5 − 3j gives 4.5, 1.5, −1.5 and
                    // −4.5. For i = 0 to 3, z is −13, −16, −19 and −22; y stays at top.
                    Vector3 vecEnd = new Vector3(width / 2 - x / 2 - (x * j), top, -13 - (y * i));
                    // Start and end are the same point, so the random spread is zero and each coin
                    // lands exactly on its grid point, plus 100 in x.
                    AddCoinForRandromPosition(vecEnd, vecEnd);
                }
            }
        }
    }
    //==============================================
    public void SetConvexForAll(bool enable) {
        // Only direct children of the Coin Manager object are visited; deeper descendants are left
        // unchanged.
        for (int i = 0; i < mCoinManagr.transform.GetChildCount(); i++) {
            Transform trans = mCoinManagr.transform.GetChild(i);
            MeshCollider meshCollider = trans.collider as MeshCollider;

            meshCollider.convex = enable;
        }
    }
    //==============================================
    public void AddCoinForRandromPosition(Vector3 vecStart, Vector3 vecEnd) {
        Vector3 move = vecEnd - vecStart;
        //--------------
        Vector3 pos = new Vector3(100 + vecStart.x + (Random.value * move.x), vecStart.y + (Random.value * move.y), vecStart.z + (Random.value * move.z));
        GameObject objItemObj = itemObjectManager.Create(ITEM_OBJ_TYPE.COIN_NORMAL, 0, pos);
        objItemObj.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
        //--------------
    }
    //==============================================
    public void Shoot(Vector3 moveVec) {

        if (objMuzzle == null) {
            // The Muzzle lookup happens once and is then reused.
            objMuzzle =  GameObject.Find("Muzzle");
        }

        Vector3 startPos = objMuzzle.transform.position;
        // The launch height is fixed at 0.225, whatever the muzzle's own height.
        startPos.y = 0.225f;

        GameObject objItemObj = itemObjectManager.Create(ITEM_OBJ_TYPE.COIN_NORMAL, 0, startPos, false, true);
        // Only the direction comes from moveVec; the speed is always 100.
        Vector3 moveForce = (moveVec - startPos).normalized;
        objItemObj.rigidbody.velocity = (moveForce * 100);
        objItemObj.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
        //--------------
        if (Global.haveCoin > 0) {
            Global.haveCoin--;
            Global.ShootNumber--;
            if (Global.ShootNumber < 0) {
                Global.ShootNumber = 0;
            }
        }
        else if (Global.poolCoin > 0) {
            Global.poolCoin--;
            Global.ShootNumber--;
            if (Global.ShootNumber < 0) {
                Global.ShootNumber = 0;
            }
        }
        //--------------
    }
}
