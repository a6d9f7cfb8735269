/*
 * Keeps the list of live item objects parented under this object and creates items from resource
 * paths. ItemObjectController removes an item from the list before destroying it. SaveForPosition
 * and LoadForPosition pass the list to SaveManager for Global.stage.
 */
using UnityEngine;
using System.Collections;


public class ItemObjectManager : MonoBehaviour {
	ArrayList arrayObject = new ArrayList();

	void Start () {
	
	}
	
	void Update () {

	}

	public void Add(GameObject obj) {
		arrayObject.Add(obj);
	}
	
	public void Remove(GameObject obj) {
		arrayObject.Remove(obj);
	}

	/// <summary>
	/// Names the instance after the last path segment, so "A/B/Coin" becomes "Coin", and with no
	/// slash LastIndexOf's -1 keeps the whole path; drop and isShotCoin are set before the new
	/// controller's Start runs.
	/// </summary>
	public GameObject Create(ITEM_OBJ_TYPE itemObjType, int subIndex, Vector3 pos, bool drop = false, bool shot = false) {
		string src = ItemObjectInfo.GetItemObjResName(itemObjType, subIndex);
		string resName = src.Substring(src.LastIndexOf("/") + 1);
		GameObject prefab = (GameObject)Resources.Load(src);
		GameObject newObj = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
		newObj.name = resName;
		newObj.transform.parent = transform;
		ItemObjectController itemObjectController = (ItemObjectController)newObj.GetComponent("ItemObjectController");
		itemObjectController.drop = drop;
		itemObjectController.isShotCoin = shot;
		Add(newObj);

		// For both normal coin types, Pusher contacts after StandBase, StandSide or CoinObject
		// leave collisionTag unchanged.
		switch (itemObjType) {
			case ITEM_OBJ_TYPE.COIN_NORMAL: {
				itemObjectController.AddChangeLockForCollision("StandBase", "Pusher");
				itemObjectController.AddChangeLockForCollision("StandSide", "Pusher");
				itemObjectController.AddChangeLockForCollision("CoinObject", "Pusher");
			} break;
			case ITEM_OBJ_TYPE.COIN_NORMAL_S: {
				itemObjectController.AddChangeLockForCollision("StandBase", "Pusher");
				itemObjectController.AddChangeLockForCollision("StandSide", "Pusher");
				itemObjectController.AddChangeLockForCollision("CoinObject", "Pusher");
			} break;
		}

		return newObj;
	}

	public int Count { get { return arrayObject.Count; } }

	public void SaveForPosition() {
		SaveManager.SaveCoinsForMainGame(Global.stage, arrayObject, this.gameObject);
	}
	
	public bool LoadForPosition() {
		return SaveManager.LoadCoinsForMainGame(Global.stage, arrayObject, this.gameObject);
	}
}
