/*
 * Moves a bullet toward its target point at a fixed speed and deactivates it once stayTime runs
 * out, arrived or not.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public float speed;
	public float stayTime;
	
	public Vector3 targetPoint;
	
	public void SetTarget(Vector3 point) {
		targetPoint = point;
	}
	
	void Update () {
		stayTime -= Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, targetPoint, speed * Time.deltaTime);
		
		if (stayTime < 0) {
			gameObject.SetActive(false);
		}
	}
}
