/*
 * Fires the equipped gun (Data.CurrentGun) while the fire button is held, at the gun's rate, or
 * faster in furious mode; each shot goes through Muzzle, which calls Single. Single spends a round
 * and casts a ray along the view: a zombie's head collider is a head shot, any other part of it a
 * body shot, and anything else a miss. Reload refills the clip from the reserve after the reload
 * time, which is 1 / ReloadSpeed seconds.
 */
using UnityEngine;
using System.Collections;

public class GunControl : MonoBehaviour {
	
	public static GunControl self;
	
	public GunAttribute gunAttribute;
	public GameObject bulletPrefab;
	public float range = 100;
	
	private float nextFireTime;
	private bool reloading;
	
	void Awake() {
		self = this;
		gunAttribute = Data.Self[Data.Self.CurrentGun] as GunAttribute;
	}
	
	void Update() {
		if (GameState.currentState != eGameState.run || !Input.GetButton("Fire1")) {
			return;
		}
		if (reloading || GameControl.self.currentBullets <= 0 || Time.time < nextFireTime) {
			return;
		}
		float rate = gunAttribute.Rate * (GameState.self.furiousTime > 0 ? GameState.self.furiousRateScale : 1);
		nextFireTime = Time.time + 1 / rate;
		Muzzle.self.OnShoot();
	}
	
	public void Single() {
		if (GameControl.self.currentBullets <= 0) {
			return;
		}
		GameControl.self.currentBullets --;
		
		Transform view = CameraRotate.self.transform;
		Vector3 point = view.position + view.forward * range;
		RaycastHit hit;
		Zombie zombie = null;
		if (Physics.Raycast(view.position, view.forward, out hit, range)) {
			point = hit.point;
			zombie = NGUITools.FindInParents<Zombie>(hit.collider.gameObject);
		}
		if (zombie == null) {
			Player.self.OnMiss();
		} else if (hit.collider.name == "head") {
			zombie.OnShoot(true);
			Player.self.OnHeadShoot();
		} else {
			zombie.OnShoot(false);
			Player.self.OnBodyShoot();
		}
		
		GameObject bullet = GameObject.Instantiate(bulletPrefab, transform.position, transform.rotation) as GameObject;
		bullet.GetComponent<Bullet>().SetTarget(point);
	}
	
	public void Reload() {
		if (!reloading) {
			StartCoroutine(Reloading());
		}
	}
	
	IEnumerator Reloading() {
		reloading = true;
		yield return new WaitForSeconds(1 / gunAttribute.ReloadSpeed);
		int count = Mathf.Min(gunAttribute.Magazine - GameControl.self.currentBullets, GameControl.self.remainBullets);
		GameControl.self.currentBullets += count;
		GameControl.self.remainBullets -= count;
		reloading = false;
	}
}
