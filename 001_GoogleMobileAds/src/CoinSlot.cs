/*
 * Acts as a trigger zone. When a collider tagged CoinObject enters, the coin is force-inhaled
 * through its CoinController, which counts it into the slot charge and destroys it. The collision
 * and exit handlers do nothing.
 */
using UnityEngine;

public class CoinSlot : MonoBehaviour {
	//==============================================
	void Start () {
	
	}
	//==============================================
	void Update () {
	
	}
	//==============================================
	void OnCollisionEnter(Collision col) {
	}
	//==============================================
	void OnTriggerEnter(Collider other) {

		if (other.collider.tag == "CoinObject") {
			CoinController ctrl = other.collider.GetComponent<CoinController>();
			ctrl.Inhale(this.transform , true);
		}
	}
	//==============================================
	void OnTriggerExit(Collider other) {
	}
}
