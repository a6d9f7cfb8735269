#define DEPENDENT_ANDROID

using UnityEngine;

public class Dependent_Android : DependentBase {

	// Use this for initialization
    #if DEPENDENT_ANDROID
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    #endif
}
