/*
 * Shows the muzzle flash for 0.05 seconds on each shot, resets the fire trail's scale and passes
 * the shot on to GunControl.Single.
 */
using UnityEngine;
using System.Collections;

public class Muzzle : MonoBehaviour {
	
	public static Muzzle self;
	
	public GameObject muzzleFlash;
	public GameObject fireTrail;

	void Awake () {
		self = this;
		muzzleFlash.SetActive(false);
	}
	
	public void OnShoot() {
		StartCoroutine(ShowMuzzleFlash());
		fireTrail.transform.localScale = new Vector3(0.2f, 0.2f, 20);
		GunControl.self.Single();
	}
	
	IEnumerator ShowMuzzleFlash() {
		muzzleFlash.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		muzzleFlash.SetActive(false);
	}
}
