using UnityEngine;

/// <summary>
/// The coin gun ("Gun Controller"): LockOn aims at the touched point and slides the gun toward its
/// column, Shoot fires one coin from "Muzzle" at the aimed point through CoinManager.
/// </summary>
public class GunController : MonoBehaviour {
	private CoinManager coinManager;

	private Vector3 vecLockOn;				// 照準（ワールド座標）
	private Vector3 vecPos;					// 砲台の目標位置

	private float valLockOnDepth = 20.0f;	// 照準するカメラからの距離
	private float valAnimeFineness = 5.0f;	// 砲台移動の細かさ

	public bool standbyForLockOn;			// 照準済みで発射待ち

	//==============================================
	void Awake () {
		// GameController.Start may call ResetAnimeForPos before this object's Start.
		vecPos = transform.position;
	}
	//==============================================
	void Start () {
		coinManager = GameObject.Find("Coin Manager").GetComponent("CoinManager") as CoinManager;
	}
	//==============================================
	void Update () {
		transform.position += (vecPos - transform.position) / valAnimeFineness;
	}
	//==============================================
	// タッチ位置に照準を合わせる
	//==============================================
	public void LockOn() {
		vecLockOn = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, valLockOnDepth));
		vecPos.x = vecLockOn.x;
		standbyForLockOn = true;
	}
	//==============================================
	// 照準へ1枚発射（持ちコインもプールコインも無ければ撃たない）
	//==============================================
	public void Shoot() {
		standbyForLockOn = false;
		// CoinManager.Shoot creates a coin even when both counts are 0, so the check is here.
		if (Global.haveCoin <= 0 && Global.poolCoin <= 0) {
			return;
		}
		coinManager.Shoot(vecLockOn);
	}
	//==============================================
	// 砲台を目標位置へ移動し終える
	//==============================================
	public void ResetAnimeForPos() {
		transform.position = vecPos;
	}
}
