#define DEPENDENT_IOS

using UnityEngine;

public class Dependent_iOS : DependentBase {

	// Use this for initialization
    #if DEPENDENT_IOS
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
    #endif
}
