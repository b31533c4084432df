/*
 * Holds the mission's state and the three powers. Pause and Resume stop and restart time; bullet
 * time slows it, invincibility sets invincibleTime, which counts down and is below 0 when off, and
 * furious shooting speeds up firing, each for its duration. The CD values are the part of each
 * power's duration still left, for the HUD. MissionComplete and MissionFailed end the mission.
 */
using UnityEngine;

public enum eGameState {
	ready,
	run,
	pause,
	fail,
	level_complete
}

public class GameState : MonoBehaviour {
	
	public static GameState self;
	public static eGameState currentState;
	
	public float bulletTimeScale = 0.3f;
	public float bulletTimeDuration = 5;
	public float invincibleDuration = 5;
	public float furiousDuration = 5;
	public float furiousRateScale = 2;
	
	public float bulletTime;
	public float invincibleTime = -1;
	public float furiousTime;
	
	void Awake() {
		self = this;
		currentState = eGameState.ready;
		Time.timeScale = 1;
	}
	
	void Update() {
		bulletTime -= Time.deltaTime;
		invincibleTime -= Time.deltaTime;
		furiousTime -= Time.deltaTime;
		if (bulletTime < 0 && Time.timeScale == bulletTimeScale) {
			Time.timeScale = 1;
		}
	}
	
	void OnDestroy() {
		Time.timeScale = 1;
	}
	
	public float BulletTimeCD { get { return Mathf.Clamp01(bulletTime / bulletTimeDuration); } }
	public float InvincibleTimeCD { get { return Mathf.Clamp01(invincibleTime / invincibleDuration); } }
	public float FuriousShootingCD { get { return Mathf.Clamp01(furiousTime / furiousDuration); } }
	
	public void EnterBulletTime() {
		bulletTime = bulletTimeDuration;
		Time.timeScale = bulletTimeScale;
	}
	
	public void EnterInvincibleMode() {
		invincibleTime = invincibleDuration;
	}
	
	public void EnterFuriousMode() {
		furiousTime = furiousDuration;
	}
	
	public void Pause() {
		currentState = eGameState.pause;
		Time.timeScale = 0;
	}
	
	public void Resume() {
		currentState = eGameState.run;
		Time.timeScale = bulletTime > 0 ? bulletTimeScale : 1;
	}
	
	public void MissionComplete() {
		currentState = eGameState.level_complete;
		Player.self.GameStatistic();
	}
	
	public void MissionFailed() {
		currentState = eGameState.fail;
	}
}
