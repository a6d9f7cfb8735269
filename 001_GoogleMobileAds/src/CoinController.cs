/*
 * Counts a coin into Global.slotChargeAdd once it has been taken in by a slot. Without force,
 * Inhale accepts the coin only if it is not already taken in, has an ItemObjectController, is
 * closer than 0.9 units to the source, and its last collision tag is Pusher or StandBack. With
 * force, all these checks are skipped and the coin is destroyed through its controller.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
    private ItemObjectController itemObjectController;
    private bool mKyubeHit = false;
    private bool flgInhale = false;

    public float animeFineness = 3;
    public float animeFinenessForScale = 3;
    //==============================================
    void Start () {
        itemObjectController = gameObject.GetComponent("ItemObjectController") as ItemObjectController;
	}
	//==============================================
	void Update () {
	
	}
    //==============================================
    public bool KyubeHit {
        get { return mKyubeHit; }
        set { mKyubeHit = value; }
    }
    //==============================================
    public void Inhale(Transform _transformSrc, bool force = false) {
        if (!force) {
            if (flgInhale) {
                return;
            }
            if (itemObjectController == null) {
                return;
            }
            if (Vector3.Distance(_transformSrc.position, transform.position) >= 0.9f) {
                return;
            }
            if (itemObjectController.collisionTag != "Pusher" && itemObjectController.collisionTag != "StandBack") {
                return;
            }
        }

        // flgInhale makes later unforced calls return early, but a forced call still counts the
        // coin again.
        Global.slotChargeAdd++;
        flgInhale = true;
        if (force) {
            itemObjectController.DestoryForItemObject();
        }
    }
}
