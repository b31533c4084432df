/*
 * Explodes on the first trigger contact: it spawns the effect, sends OnGrenade to every collider
 * within explosiveRadius on the chosen layers, shakes the camera and deactivates itself. Zombies
 * handle OnGrenade by losing all remaining health.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
	
	public GameObject fxPrefab;
	public float explosiveRadius;
	public LayerMask layer;
	
	void OnTriggerEnter() {
		GameObject.Instantiate(fxPrefab, transform.position, Quaternion.identity);
		Collider[] colliders = Physics.OverlapSphere(transform.position, explosiveRadius, layer);
		if (colliders != null && colliders.Length > 0) {
			foreach (Collider c in colliders) {
				c.SendMessage("OnGrenade", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		CameraRotate.self.ShakeCamera();
		gameObject.SetActive(false);
	}
}
