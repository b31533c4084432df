/*
 * Turns the view by the look input (the "Mouse X" and "Mouse Y" axes) times sensitive while the
 * game runs. ShakeCamera shakes it for shakeTime seconds, and DeadAnimation plays the death clip.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {
	
	public static CameraRotate self;
	
	public float sensitive;
	public Animation ani;
	public float shakeTime = 0.5f;
	public float shakeAmount = 0.1f;
	
	private float shaking;
	private float yaw;
	private float pitch;
	private Vector3 origin;
	
	void Awake() {
		self = this;
		sensitive = Data.Self.MoveSensitive;
		origin = transform.localPosition;
	}
	
	void Update() {
		if (GameState.currentState == eGameState.run) {
			yaw += Input.GetAxis("Mouse X") * sensitive;
			pitch -= Input.GetAxis("Mouse Y") * sensitive;
			transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
		}
		
		shaking -= Time.deltaTime;
		transform.localPosition = origin;
		if (shaking > 0) {
			transform.localPosition = origin + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeAmount;
		}
	}
	
	public void ShakeCamera() {
		shaking = shakeTime;
	}
	
	public void DeadAnimation(AnimationClip clip) {
		ani.AddClip(clip, clip.name);
		ani.Play(clip.name);
	}
}
