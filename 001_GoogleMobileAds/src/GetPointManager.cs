/*
 * Spawns point-marker prefabs chosen by GET_POINT_TYPE at a fixed spot near the given x, tilts
 * each one by -90° about the x axis, and numbers its GetPoint from a running counter.
 */
using UnityEngine;


public class GetPointManager : MonoBehaviour {

	public	long indexCnt;
	public float	depthAxis;
	// use this for initialization
	void Start () {
		
	}
	
	// update is called once per frame
	void Update () {
	
		depthAxis = 0f;
	}
	

	public GameObject CreateObject(GET_POINT_TYPE type, Vector3 pos) {
	
		GameObject	backObj = null;
		
		switch(type) {
		case		GET_POINT_TYPE.COIN_1:
			backObj = (GameObject)Resources.Load("Prefabs/GetPointType0");
			break;
		case		GET_POINT_TYPE.COINS_10:
			backObj = (GameObject)Resources.Load("Prefabs/GetPointType1");
			break;
		case		GET_POINT_TYPE.COINS_3:
			backObj = (GameObject)Resources.Load("Prefabs/GetPointType3");
			break;
		}

		float		valPosX = pos.x;

		// X is clamped to 98..101.7, and y and z are replaced, so only pos.x of the caller's
		// position matters. For example, x 95 spawns at (98, -6.5, -33).
		if(valPosX < 98f) valPosX = 98f;
		if(valPosX > 101.7f) valPosX = 101.7f;

		pos = new Vector3(
			valPosX,
			-6.5f,
			-33f);

		GameObject	clone = (GameObject)Instantiate(backObj, pos, Quaternion.identity);
		
		clone.transform.rotation = Quaternion.AngleAxis(-90f, Vector3.right);

		GetPoint		gp = (GetPoint)clone.GetComponent("GetPoint");
		// Post-increment means the first clone gets index 0.
		gp.index = indexCnt ++;

		return(clone);
	}
	
}
