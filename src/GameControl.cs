/*
 * Runs the mission: the bullets in the clip and in reserve, and the level's waves. Once the game
 * runs, each WaveItem is one wave: after its time in seconds the wave warning shows, and when it
 * is over the wave's zombie is spawned at its entry, walking to its destination. When the last
 * wave is out and every zombie has died, the mission is complete.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {
	
	public static GameControl self;
	
	public Wave wave;
	
	public int currentBullets; //弹夹中的子弹
	public int remainBullets; //剩余子弹
	public int currentWaveIndex;
	public int totalWaveCount;
	public bool waveWarning;
	
	private bool allWavesOut;
	
	public int ZombieCount { get; set; }
	
	void Awake() {
		self = this;
	}
	
	void Start() {
		GunAttribute gun = Data.Self[Data.Self.CurrentGun] as GunAttribute;
		currentBullets = gun.Magazine;
		totalWaveCount = wave.waveItems.Count;
		StartCoroutine(Waves());
	}
	
	IEnumerator Waves() {
		while (GameState.currentState != eGameState.run) {
			yield return 0;
		}
		foreach (WaveItem item in wave.waveItems) {
			yield return new WaitForSeconds(item.time);
			currentWaveIndex ++;
			PlayPanel.self.ShowWaveWarning();
			while (waveWarning) {
				yield return 0;
			}
			if (GameState.currentState != eGameState.run) {
				yield break;
			}
			GameObject obj = GameObject.Instantiate(item.item, item.entry.position, item.entry.rotation) as GameObject;
			Zombie zombie = obj.GetComponent<Zombie>();
			zombie.SetAttribute(item.entry, item.destination);
			zombie.deadEvent += OnZombieDead;
			ZombieCount ++;
		}
		allWavesOut = true;
		OnZombieDead();
	}
	
	void OnZombieDead() {
		if (allWavesOut && ZombieCount <= 0 && GameState.currentState == eGameState.run) {
			PlayPanel.self.MissionComplete();
		}
	}
}
