using UnityEngine;

/// <summary>
/// Empty per-platform hook; subclasses override Start and Update.
/// </summary>
public class DependentBase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
