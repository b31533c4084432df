/*
 * Throws a grenade by spawning the prefab at this object's pose and pushing it forward with force,
 * so the prefab needs a Rigidbody.
 */
using UnityEngine;

public class GrenadeControl : MonoBehaviour {
	
	public static GrenadeControl self;
	
	public GameObject grenadePrefab;
	public float force;
	
	void Awake() {
		self = this;	
	}
	
	public void UseGrenade() {
		
		GameObject grenadeObj = GameObject.Instantiate(grenadePrefab, transform.position, transform.rotation) as GameObject;
		grenadeObj.rigidbody.AddForce(transform.forward * force);
	}
}
