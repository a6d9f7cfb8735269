/*
 * Spawns items near this object through the ItemObjectManager, mostly as slot-machine payouts.
 * SetItemFromSlot queues a pattern, and Update hands one queued entry per frame to StartDrop
 * unless stopDrop is set. StartDrop turns the pattern into an item type and sub-index. The other
 * public methods drop grief seeds, special items, small or normal coins, and one-off starting
 * items directly. Every spawn goes through CreateItem, which places the object at this transform's
 * position plus an offset, sets its rotation and controller flags, and the result is kept in
 * arrayObject.
 */
using UnityEngine;
using System.Collections;

public class DropItemState
{
	public ITEM_OBJ_TYPE	itemObjType;
	public int	index;
	public float	percent;
	public int	cnt;
	public int	cntMax;
	public bool	complete;
}
//==============================================
public class DropItemQueue
{
	/// <summary>
	/// Holds one pending slot result. SetItemFromSlot fills it, and Update passes both fields to
	/// StartDrop.
	/// </summary>
	public SLOT_PTN_TYPE	slotPtnType;
	public float	param;
}
//==============================================
public class DropItem : MonoBehaviour
{
	//==============================================
	private ItemObjectManager	itemObjectManager	= null;
	/// <summary>
	/// Works as a first-in, first-out queue of DropItemQueue entries, drained one per frame by
	/// Update.
	/// </summary>
	private	ArrayList	arrayItem	= new ArrayList	();

	/// <summary>
	/// Pauses only the queue; the drop methods called directly still spawn items.
	/// </summary>
	public bool stopDrop = false;

	/// <summary>
	/// Tracks every spawned object. UpdateForDrop drops entries once their controller records a
	/// collision tag.
	/// </summary>
	private	ArrayList	arrayObject	= new ArrayList	();
	/// <summary>
	/// Serves as scratch space so UpdateForDrop can remove entries without changing arrayObject
	/// while enumerating it.
	/// </summary>
	private	ArrayList	arrayRemove	= new ArrayList	();
	//==============================================
	void Start ()
	{
		{
			// The manager is looked up by name here, and every drop needs it, so no drop can
			// happen before Start runs.
			GameObject	obj	= GameObject.Find	("Item Object Manager");
			itemObjectManager	= obj.GetComponent	("ItemObjectManager") as ItemObjectManager;
		}
	}
	//==============================================
	void Update ()
	{
		if (stopDrop) {
			return;
		}
		//----------------
		if(arrayItem.Count > 0) {
			DropItemQueue dItem = arrayItem[0] as DropItemQueue;
			StartDrop(dItem.slotPtnType, false, dItem.param);
			arrayItem.Remove(dItem);
		}
	}
	//==============================================
	void	UpdateForDrop	()
	{
		//--------------
		foreach(GameObject obj in arrayObject) {
			ItemObjectController ctrl = obj.GetComponent<ItemObjectController>();
			// A non-empty collisionTag means the item has touched something, so it leaves the
			// tracked list.
			if(ctrl.collisionTag.Length > 0) {
				arrayRemove.Add(obj);
			}
		}
		//--------------
		foreach(GameObject obj in arrayRemove) {
			arrayObject.Remove(obj);
		}
		if(arrayRemove.Count > 0) {
			arrayRemove.Clear();
		}
		//--------------
	}
	//==============================================
	public void	SetItemFromSlot	(SLOT_PTN_TYPE type, float param = 0)
	{
		DropItemQueue dItem = new DropItemQueue();
		dItem.slotPtnType = type;
		dItem.param = param;
		arrayItem.Add(dItem);
	}
    public void GriefSeedStartDrop(ITEM_OBJ_TYPE itemType) {
        GameObject obj = null;

        // x falls between −0.25 and 0.25 and z between 6.9 and 7.1. The yaw is 180 ± 45° and the
        // roll ± 45°, the same scatter the slot coins use.
        float fX = (Random.value * 0.5f) - 0.25f;
        float fY = 0;
        float fZ = (Random.value * 0.2f) - 0.1f + 7;
        float angleY = (Random.value * 90) - 45 + 180;
        float angleZ = (Random.value * 90) - 45;

        Quaternion rotAngle = Quaternion.AngleAxis(angleY, Vector3.up) * Quaternion.AngleAxis(angleZ, Vector3.forward);
        // Gravity is on, the telop is shown, there is no drop wait and it is not an initial bonus.
        obj = CreateItem(itemType, 0, new Vector3(fX, fY, fZ), rotAngle, false ,true, false, true);
        arrayObject.Add(obj);
    }
    public void GriefSeedStartDrop(ITEM_OBJ_TYPE itemType, UnityEngine.Vector3 pos) {
        GameObject obj = null;

        Quaternion rotAngle = Quaternion.identity;
        // pos is an offset that CreateItem adds to this transform's position; the item spawns
        // unrotated with gravity off.
        obj = CreateItem(itemType, 0, pos, rotAngle, false, true, false, false);
        arrayObject.Add(obj);
    }
	//==============================================
	public void	StartDrop	(SLOT_PTN_TYPE type, bool forceCoin = false, float param = 0)
	{

		GameObject	obj	= null;
		// Bar, seven and jackpot patterns give one normal coin; character patterns give the
		// matching jewel; COIN_10 gives a normal coin with sub-index 1. KYUBE and any unlisted
		// pattern spawn nothing.
		switch (type) {
		//--------------
		case	SLOT_PTN_TYPE	.	THREE_BAR	:
		case	SLOT_PTN_TYPE	.	THREE_SEVEN	:
		case	SLOT_PTN_TYPE	.	JACK_POT	:
		{
			// This x spread of −2 to 2 is much wider than the ± 0.25 that the other drops use.
			float fX = Random.value * 4 - 2;
			float fY = 0;
			float fZ = (Random.value * 0.2f) - 0.1f + 7;
			float angleY = (Random.value * 90) - 45 + 180;
			float angleZ = (Random.value * 90) - 45;

			Quaternion rotAngle = Quaternion.AngleAxis(angleY, Vector3.up) * Quaternion.AngleAxis(angleZ, Vector3.forward);
			obj = CreateItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(fX, fY, fZ), rotAngle, false, true, false, true);
			arrayObject.Add(obj);
		}
			break;
            //--------------
		case	SLOT_PTN_TYPE	.	KYOKO	:
		case	SLOT_PTN_TYPE	.	SAYAKA	:
		case	SLOT_PTN_TYPE	.	MAMI	:
		case	SLOT_PTN_TYPE	.	HOMURA	:
		case	SLOT_PTN_TYPE	.	MADOKA	:
            {
                // GetItemObjType maps each of these five patterns to its own jewel type.
                ITEM_OBJ_TYPE itemType = GetItemObjType(type);

                float fX = (Random.value * 0.5f) - 0.25f;
                float fY = 0;
                float fZ = (Random.value * 0.2f) - 0.1f + 7;
                float angleY = (Random.value * 90) - 45 + 180;
                float angleZ = (Random.value * 90) - 45;

                Quaternion rotAngle = Quaternion.AngleAxis(angleY, Vector3.up) * Quaternion.AngleAxis(angleZ, Vector3.forward);
                obj = CreateItem(itemType, 0, new Vector3(fX, fY, fZ), rotAngle, false, true, false, true);
                arrayObject.Add(obj);
            }
			break;
		//--------------
		case	SLOT_PTN_TYPE	.	COIN_10	:
			{
				float fX = (Random.value * 0.5f) - 0.25f;
                float fY = 0;
                float fZ = (Random.value * 0.2f) - 0.1f + 7;
				float angleY = (Random.value * 90) - 45 + 180;
				float angleZ = (Random.value * 90) - 45;

				Quaternion rotAngle = Quaternion.AngleAxis(angleY, Vector3.up) * Quaternion.AngleAxis(angleZ, Vector3.forward);
				// Sub-index 1 distinguishes this coin from the plain sub-index 0 coin;
				// ItemObjectManager decides what that index selects.
				obj = CreateItem(ITEM_OBJ_TYPE.COIN_NORMAL, 1, new Vector3(fX, fY, fZ), rotAngle, false, true, false, true);
				arrayObject.Add(obj);
			}
			break;
		//--------------
			case	SLOT_PTN_TYPE	.	KYUBE	:
			{
				
			}
				break;
		//--------------
		}
	}
	//==============================================
	public void	DropSpcialItem	(ITEM_OBJ_TYPE type , int subIndex)
	{
		GameObject	obj	= null;
		float	fX	= (Random.value * 0.5f) - 0.25f;
        float fY = 0;
        float fZ = (Random.value * 0.2f) - 0.1f + 7;
        float angleY = 0;
        float angleZ = 0;

		// angleY and angleZ are both 0, so only the 270° tilt about x applies and the rotation is
		// always the same.
		Quaternion	rotAngle	=	Quaternion.AngleAxis( 270 , Vector3.right	) * Quaternion.AngleAxis( angleY , Vector3.up ) * Quaternion.AngleAxis( angleZ , Vector3.forward )	;
		// The remaining flags keep their defaults: telop shown, not an initial bonus, gravity on.
		obj	= CreateItem(type, subIndex, new Vector3(fX, fY, fZ), rotAngle,false );
		arrayObject.Add	( obj )	;
		//--------------
	}
    //==============================================
    public void dropCoinS(int createNum = 1) {
        GameObject obj = null;

        // A createNum of 0 or less creates nothing.
        for (int i = 0; i < createNum; i++) {
            float fX = (Random.value * 0.5f) - 0.25f;
            float fY = 0;
            float fZ = (Random.value * 0.2f) - 0.1f + 7;
            float angleY = (Random.value * 90) - 45 + 180;
            float angleZ = (Random.value * 90) - 45;

            Quaternion rotAngle = Quaternion.AngleAxis(angleY, Vector3.up) * Quaternion.AngleAxis(angleZ, Vector3.forward);
            obj = CreateItem(ITEM_OBJ_TYPE.COIN_NORMAL_S, 0, new Vector3(fX, fY, fZ), rotAngle, false, true, false, true);
            arrayObject.Add(obj);
        }
    }
    //==============================================
    public void DropCoinNormal(int createNum) {
        GameObject obj = null;

        for (int i = 0; i < createNum; i++) {
            // x is fixed at 0, so these coins vary only in z and rotation.
            float fX = 0;
            float fY = 0;
            float fZ = (Random.value * 0.2f) - 0.1f + 7;
            float angleY = (Random.value * 90) - 45 + 180;
            float angleZ = (Random.value * 90) - 45;

            Quaternion rotAngle = Quaternion.AngleAxis(angleY, Vector3.up) * Quaternion.AngleAxis(angleZ, Vector3.forward);
            obj = CreateItem(ITEM_OBJ_TYPE.COIN_NORMAL, 0, new Vector3(fX, fY, fZ), rotAngle, false, true, false, true);
            arrayObject.Add(obj);
        }
    }
    //==============================================
    public void InitCherCoin() {
        // This runs at most once per saved state, because initCoinState is set after the drop and
        // is checked first.
        if (SaveManager.initCoinState) {
            return;
        }

		GameObject obj = null;

        float fX = (Random.value * 0.5f) - 0.25f;
        float fY = -20;
        float fZ = -9;
        Global.initDrop = true;
        Quaternion rotAngle = Quaternion.AngleAxis(180, Vector3.up) * Quaternion.AngleAxis(0, Vector3.forward);
		// The jewel is placed at y −20, z −9 relative to this object, with the telop off and
		// gravity left on.
		obj = CreateItem(ITEM_OBJ_TYPE.MADOKA_JEM, 0, new Vector3(fX, fY, fZ), rotAngle, false, false);
		arrayObject.Add(obj);

		SaveManager.initCoinState = true;

	}
    //==============================================
    public void InitBonusItem() {
        // Random.Range with ints excludes the upper bound, so this yields 0 or 1 with equal
        // chance. 0 gives a COIN_NORMAL with sub-index 1, and 1 gives GRIEF_SEED_E.
        int intRandom = Random.Range(0, 2);
        int sub = 0;
        ITEM_OBJ_TYPE type;
        if (intRandom == 0) {
            type = ITEM_OBJ_TYPE.COIN_NORMAL;
            sub = 1;
        }
        else {
            type = ITEM_OBJ_TYPE.GRIEF_SEED_E;
            sub = 0;
        }

        GameObject obj = null;
        float fX = -7.5f;
        float fY = -10;
        float fZ = 6;
        Global.isInitBonus = true;
        Quaternion rotAngle = Quaternion.AngleAxis(180, Vector3.up) * Quaternion.AngleAxis(0, Vector3.forward);
        // isInitBonus = true is passed to the item's controller, matching the Global flag set just
        // above.
        obj = CreateItem(type, sub, new Vector3(fX, fY, fZ), rotAngle, false, false, true);
        arrayObject.Add(obj);

    }
    //==============================================
    public GameObject	CreateItem	(ITEM_OBJ_TYPE type, int subIndex, Vector3 posOfs, Quaternion rotAngle, bool dropTimeWait, bool isTelopDisp = true, bool isInitBonus = false, bool gravity = true)
	{
        // The spawn point is this transform's position plus posOfs. Create is called with the
        // flags true, false, whereas CoinManager.Shoot passes false, true.
        GameObject	obj	= itemObjectManager.Create	( type , subIndex , this.transform.position + posOfs , true, false )	;

		obj.transform.transform	.	rotation	= rotAngle;
		
		// All four controller flags are overwritten on every spawn, so callers control them only
		// through CreateItem's parameters.
		ItemObjectController	ctrl	= obj.GetComponent ("ItemObjectController")as ItemObjectController;
		ctrl	.	dropTimeWait	= dropTimeWait;
		ctrl	.	isTelopDisp	= isTelopDisp;
        ctrl.isInitBonus = isInitBonus;
        ctrl.isGravity = gravity;
		return	obj;
	}
    //==============================================
    public ITEM_OBJ_TYPE GetItemObjType(SLOT_PTN_TYPE type) {
        // Any pattern other than the five characters returns NONE.
        ITEM_OBJ_TYPE itemType = ITEM_OBJ_TYPE.NONE;

        switch (type) {
            case SLOT_PTN_TYPE.MADOKA:
                itemType = ITEM_OBJ_TYPE.MADOKA_JEM;
                break;
            case SLOT_PTN_TYPE.HOMURA:
                itemType = ITEM_OBJ_TYPE.HOMURA_JEM;
                break;
            case SLOT_PTN_TYPE.MAMI:
                itemType = ITEM_OBJ_TYPE.MAMI_JEM;
                break;
            case SLOT_PTN_TYPE.SAYAKA:
                itemType = ITEM_OBJ_TYPE.SAYAKA_JEM;
                break;
            case SLOT_PTN_TYPE.KYOKO:
                itemType = ITEM_OBJ_TYPE.KYOKO_JEM;
                break;
        }

        return itemType;
    }
    //==============================================
}
