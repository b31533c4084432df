/*
 * Holds per-level player settings. The level itself is stored in Data.PlayerLevel and clamped to
 * levelExps' range whenever it is set.
 */
using UnityEngine;

public class PlayerAttribute : MonoBehaviour {
	
	public string key;
	
	public int level;
	public float[] hpOnLevel = new float[]{10};
	
	public float[] levelExps = new float[]{100};
	
	public GameObject gameUI;
	
	public AudioClip hurtClip;
	public AudioClip deadClip;
	
	public AnimationClip deadAnimationClip;
	
	public float MaxHP {
		get {
			// hpOnLevel needs an entry for every level that levelExps allows, or MaxHP reads past
			// its end.
			return hpOnLevel[Level];
		}
	}
	
	public int Level {
		get {
			return Data.Self.PlayerLevel;
		}
		set {
			Data.Self.PlayerLevel = Mathf.Clamp(value, 0, levelExps.Length - 1);
		}
	}
}
