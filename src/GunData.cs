/*
 * Declares GunData, whose Start and Update are empty.
 */
using UnityEngine;

public class GunData : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
