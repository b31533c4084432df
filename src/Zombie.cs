/*
 * Controls one zombie. It walks a NavMeshAgent toward its destination, turns to face the player
 * once inside stopping distance and attacks inside attackDistance, while a PlayMakerFSM receives
 * ATTACK, HURT and DEAD events. SetAttribute places it and refills health. OnShoot and OnGrenade
 * deal damage, then CheckHP either sends HURT or disables the agent, sends DEAD and credits the
 * kill. ApplyDamage, AttackOver, DeadOver and Disappear are public hooks for the attack and death
 * sequence. A roar repeats at random intervals, and a red hurt tint fades back to normal.
 */
using UnityEngine;

public class Zombie : MonoBehaviour {
	
	public NavMeshAgent agent;
	public Transform destination;
	
	public ZombieAttribute attribute;
	public Animation ani;
	

	public AudioClip roarClip;
	public AudioClip deadClip;
	public AudioClip attackClip;
	public AudioClip bulletClip;
	
	public Color normalColor = Color.white;
	public Color hurtColor = Color.red;
	public float colorFadeSpeed = 5;
	private Color currentColor;
	private Renderer[] renders;
	
	public bool isMeleeAttack;
	private float nextAttackTime;
	public float attackDistance;
	
	private PlayMakerFSM fsm;
	
	public event System.Action deadEvent;
	// Use this for initialization
	
	void Awake() {
		
		ani = GetComponentInChildren<Animation>();
		ani.name = "zombie";
		renders = GetComponentsInChildren<Renderer>();
		
		agent = GetComponent<NavMeshAgent>();
		fsm = GetComponent<PlayMakerFSM>();
	}
	
	void Start () {
		Roar();
		
		currentColor = normalColor;
		UpdateColor();
	}
	
	// Update is called once per frame
	void Update () {
		// Movement, attacks and the tint fade run only in the run state; in any other state the
		// zombie stands still.
		switch (GameState.currentState) {
			case eGameState.run:
				UpdateNormal();
				break;
			case eGameState.fail:
			case eGameState.level_complete:
				break;
			default:
				break;
		}
	}
	
	void UpdateNormal() {
		
		// The agent is disabled on death, so a dead zombie does nothing here.
		if (!agent.enabled)  {
			return;
		}
		
		if (agent.remainingDistance < agent.stoppingDistance) {
			agent.Stop();
			
			Quaternion rotaion = Quaternion.LookRotation(Player.self.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotaion, Time.deltaTime * 5);
		}
		
		// Setting nextAttackTime to float.MaxValue makes the attack start once. AttackOver re-arms
		// it: at time 12 with attackSpeed 1.5, the next attack may start after 13.5.
		if (agent.remainingDistance < attackDistance && nextAttackTime < Time.time) {
			ApplyAttack();
			nextAttackTime = float.MaxValue;
		}
		
		if (currentColor != normalColor && renders != null) {
			UpdateColor();
		}
	}
	
	public void ApplyAttack() {
		fsm.SendEvent("ATTACK");
		// The agent halts for the attack; Move resumes it.
		Stop();
		
		if (attackClip != null) {
			if (audio.isPlaying) {
				audio.Stop();
			}
			audio.PlayOneShot(attackClip);
		}
	}
	
	public void ApplyDamage() {
		Player.self.BeAttack(attribute.damage);
	}
	
	public void AttackOver() {
		nextAttackTime = Time.time + attribute.attackSpeed;
	}
	
	public void Move() {
		if (agent.enabled) {
			agent.Resume();
		}
	}
	
	public void Stop() {
		if (agent.enabled) {
			agent.Stop();
		}
	}
	
	public void DeadOver() {
		if (deadEvent != null) {
			deadEvent();
		}
	}
	
	public void Disappear() {
		
		GameObject.Destroy(gameObject);
	}
	
	void Roar() {
		
		if (roarClip != null && !audio.isPlaying) {
			audio.PlayOneShot(roarClip);
		}
		
		// Roar reschedules itself every 3 to 10 seconds, skipping the clip while other audio
		// plays.
		Invoke("Roar", Random.Range(3f, 10f));
	}
	
	public void SetAttribute(Transform _entry, Transform _destination) {
		transform.position = _entry.position;
		destination = _destination;
		// Health is refilled from maxHP on every placement.
		attribute.hp = attribute.maxHP;
		agent.SetDestination(destination.position);
		
	}
	
	public void OnShoot(bool isHeadShoot) {
		
		if (isHeadShoot) {
			// A head shot removes maxHP divided by headDefence minus headAttack, with a divisor of
			// at least 1. E.g. maxHP 100, headDefence 5 and headAttack 3 remove 50; a headAttack
			// of 5 or more removes all 100.
			int defence = attribute.headDefence - GunControl.self.gunAttribute.headAttack;
			if (defence <= 0) {
				defence = 1;
			}
			attribute.hp -= attribute.maxHP/ defence;
		}
		else {
			attribute.hp -= GunControl.self.gunAttribute.Damage;
		}

		if (bulletClip != null) {
			audio.PlayOneShot(bulletClip);
		}
		
		CheckHP();
		
		currentColor = hurtColor;
		UpdateColor();
	}
	
	public void OnGrenade() {
		// A grenade removes all remaining health.
		attribute.hp -= attribute.hp;
		CheckHP();
		
		currentColor = hurtColor;
		UpdateColor();
	}
	
	void CheckHP() {
		// A zombie already dead (its agent disabled) is not killed again by further hits.
		if (!agent.enabled) {
			return;
		}
		if (attribute.hp <= 0) {
			
			// Disabling the agent stops movement and makes UpdateNormal return early from now on.
			agent.enabled = false;
			
			fsm.SendEvent("DEAD");
			
			if (deadClip != null) {
				if (audio.isPlaying) {
					audio.Stop();
				}
				audio.PlayOneShot(deadClip);
			}
			
			Player.self.OnKill();
		} else {
			fsm.SendEvent("HURT");
		}
	}
	
	void UpdateColor() {
		// Each call moves the colour a fraction deltaTime × colorFadeSpeed of the way back, about
		// 0.08 per frame at 60 fps with the default speed of 5.
		currentColor = Color.Lerp(currentColor, normalColor, Time.deltaTime * colorFadeSpeed);
		for (int i = 0; i < renders.Length; i ++) {
			renders[i].material.color = currentColor;
		}
	}
}
