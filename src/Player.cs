/*
 * Tracks the player's health, shot and kill counts and energy during one level, and turns them
 * into rank, money, experience and level at the end. Awake clears the player object's children and
 * spawns the game UI. Start then adds the current gun as a child and calls Init, which resets the
 * counters and reads the saved experience and level. The shot and hit callbacks update the
 * counters, the head-shot combo and energy. BeAttack drives the hurt and death feedback through
 * PlayPanel, and GameStatistic writes the results back to Data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	
	public static Player self;
	
	private PlayerAttribute config;
	private float hp;
	private float exp; // 本局获得的经验
	private float preExp; //上局结束时剩余的经验
	private int preLevel; //上局结束时的等级
	
	private int headShoot;
	private int headCombo;
	private int hitCount;
	private int shootCount;
	private int killCount; //总计杀死多少怪物
	private int beAttackCount;
	
	private float energy;
	
	void Awake () {
		self = this;
		
		// Children are gathered into a list before they are destroyed. The gun is parented later,
		// in Start, so it is not removed.
		List<GameObject> allChild = new List<GameObject>();
		for (int i = 0; i < transform.childCount; i ++) {
			allChild.Add(transform.GetChild(i).gameObject);
		}
		allChild.ForEach(child=>{
			GameObject.Destroy(child);
		});
		
		config = Data.Self["Player"] as PlayerAttribute;
		GameObject.Instantiate(config.gameUI, Vector3.up * 100, Quaternion.identity);
	}
	
	void Start () {
		string gunName = Data.Self.CurrentGun;
		GameObject gun = GameObject.Instantiate(Data.Self.GetGunPrefab(gunName), transform.position, transform.rotation) as GameObject;
		gun.transform.parent = transform;
		
		Init();
	}
	
	public void OnHeadShoot() {
		headShoot ++;
		headCombo ++;
		hitCount ++;
		shootCount ++;
		
		// Energy grows with the combo, capped at 10: a third head shot in a row adds 0.75, and any
		// streak of 10 or more adds 2.5. The combo also adds that many points to exp.
		Energy += Mathf.Clamp(headCombo, 0, 10) * 0.25f;
		exp += headCombo;
		
		PlayPanel.self.HeadShoot(headCombo);
	}
	
	public void OnBodyShoot() {
		headCombo = 0;
		hitCount ++;
		shootCount ++;
		
		Energy += 0.25f;
	}
	
	public void OnMiss() {
		headCombo = 0;
		shootCount ++;
	}
	
	public void OnKill() {
		killCount ++;
		exp ++;
		GameControl.self.ZombieCount--;
	}
	
	public void BeAttack(float damage) {
		// Once hp has reached zero, further hits are ignored, so the death sound, failure panel
		// and death animation run only once.
		if (hp <= 0) {
			return;
		}
		
		beAttackCount ++;
		
		// Damage applies only while invincibleTime is negative. Hits taken during invincibility
		// still count and still play the hurt feedback.
		if (GameState.self.invincibleTime < 0) {
			hp -= damage;
		}
		
		if (hp <= 0) {
			NGUITools.PlaySound(config.deadClip);
			PlayPanel.self.MissionFailed();
			CameraRotate.self.DeadAnimation(config.deadAnimationClip);
		} else {
			PlayPanel.self.Hurt();
			NGUITools.PlaySound(config.hurtClip);
		}
	}
	
	public void Heal() {
		hp = config.MaxHP;
	}
	
	private void Init() {
		headShoot = 0;
		hitCount = 0;
		shootCount = 0;
		killCount = 0;
		beAttackCount = 0;
		
		hp = config.MaxHP;
		
		exp = 0;
		 
		// These are read before GameStatistic overwrites the saved values, so they keep the state
		// from before this level.
		preExp = Data.Self.Experience;
		preLevel = config.Level;
	}
	
	public void GameStatistic() {
		//经验值计算
		int tempLevel = config.Level;
		float usedExp = 0;
		// Leftover experience carries across levels. With levelExps {100, 200, 300}, level 0,
		// PreExp 50 and Exp 180, the total of 230 is at least 100, giving level 1 with 100 used;
		// 230 is below 300, so the loop stops and 130 is saved. A player at the last level, or on
		// reaching it, keeps all further experience.
		if(tempLevel < config.levelExps.Length -1) {
			while (tempLevel < config.levelExps.Length - 1 && PreExp + Exp >= config.levelExps[tempLevel] + usedExp) {
				usedExp += config.levelExps[tempLevel];
				tempLevel ++;
				tempLevel = Mathf.Clamp(tempLevel, 0, config.levelExps.Length - 1);	
			}
		}

		
		//解锁下一个关卡
		MissionAttribute mission = Data.Self.GetConfig<MissionAttribute>("mission");
		// The indexer clamps, so on the last mission this marks that same mission unlocked.
		Mission nextMission = mission[Data.Self.CurrentMission + 1];
		nextMission.Unlocked = true;
		Data.Self.HighlightMission = Mathf.Clamp(Data.Self.CurrentMission + 1, 0, mission.missions.Length - 1);
		
		Data.Self.Money += Money;
		config.Level = tempLevel;
		Data.Self.Experience = PreExp + Exp - usedExp;
		Data.Self.SetRankOfLevel(Data.Self.CurrentMission, Rank);
	}
	
	public float HitRate {
		get {
			if(shootCount == 0) {
				return 0;
			}
			return 1f * hitCount / shootCount;
		}
	}
	
	public float HeadShootRate {
		get {
			if(shootCount == 0) {
				return 0;
			}
			return 1f * headShoot / shootCount;
		}
	}
	
	public float HpRate {
		get { return hp / config.hpOnLevel[preLevel]; }
	}
	
	public float HitRateExp {
		get { return 50 * HitRate; }
	}
	
	public float HeadShootExp {
		get { return headShoot; }
	}
	
	public float HpExp {
		get { return 50 * HpRate; }
	}
	
	public float Exp {
		// Example: 12 from kills and combos, 4 head shots, an 80% hit rate (40) and half health
		// (25) give 81.
		get { return exp + HeadShootExp + HitRateExp + HpExp; }
	}
	
	public int Money {
		get {
			switch (Rank) {
				case "S":
					return 200;
				case "A":
					return 160;
				case "B":
					return 130;
				case "C":
					return 110;
				default:
					return 100;
			}
		}
	}
	
	public string Rank {
		get {
			// Each of hit rate, head-shot rate and remaining health above 0.9 adds one grade step.
			// With all three, any one at 100% adds a fourth step for S. E.g. 0.95, 0.92 and full
			// health give S and 200 money; two values above 0.9 give B.
			int evaCount = 0;
			if (HitRate > 0.9f) {
				evaCount ++;
			}
			if (HeadShootRate > 0.9f) {
				evaCount ++;
			}
			if (HpRate > 0.9f) {
				evaCount ++;
			}
			
			if(evaCount >= 3) {
				if (HitRate >= 1 || HeadShootRate >= 1 || HpRate >= 1) {
					evaCount++;
				}
			}
			
			switch (evaCount) {
				case 0:
					return "D";
				case 1:
					return "C";
				case 2:
					return "B";
				case 3:
					return "A";
				default:
					return "S";
			}
		}
	}
	
	public float Energy {
		set {
			energy = value;
		}
		get {
			return energy;
		}
	}
	
	public int HeadCombo {
		get { return headCombo; }
	}
	
	public float PreExp {
		get { return preExp; }
	}
	
	public int PreLevel {
		get { return preLevel; }
	}
	
	public PlayerAttribute Config {
		get { return config; }
	}
}
