/*
 * Describes a gun: its price, its saved unlock flag and level, and its stats at each level from
 * the growth arrays. The level is saved under gunKey plus "level" and clamped to the arrays'
 * range; a gun whose unlockPrice is 0 is owned from the start.
 */
using UnityEngine;

public class GunAttribute : MonoBehaviour {
	
	public string gunKey;
	public string iconName;
	public float unlockPrice;
	public int headAttack;
	
	// Indexed by level, 0 to 5: the price of the next level, then each stat.
	public float[] upgradePrices = new float[6];
	public float[] powerLevelGrowth = new float[6];
	public float[] damageLevelGrowth = new float[6];
	public float[] rateLevelGrowth = new float[6];
	public int[] magazineLevelGrowth = new int[6];
	public float[] reloadSpeedLevelGrowth = new float[6];
	
	public bool Unlocked {
		get {
			return unlockPrice <= 0 || Data.Self.GetBool(gunKey + "unlocked");
		}
	}
	
	public void Unlock() {
		Data.Self.SetBool(gunKey + "unlocked", true);
		Data.OnGunUpdate();
	}
	
	public int Level {
		get {
			return Data.Self.GetInt(gunKey + "level");
		}
		set {
			Data.Self.SetInt(gunKey + "level", Mathf.Clamp(value, 0, damageLevelGrowth.Length - 1));
			Data.OnGunUpdate();
		}
	}
	
	public float UpgradePrice { get { return upgradePrices[Level]; } }
	
	public float Power { get { return powerLevelGrowth[Level]; } }
	public float Damage { get { return damageLevelGrowth[Level]; } }
	public float Rate { get { return rateLevelGrowth[Level]; } }
	public int Magazine { get { return magazineLevelGrowth[Level]; } }
	public float ReloadSpeed { get { return reloadSpeedLevelGrowth[Level]; } }
	
	public float NextPower { get { return powerLevelGrowth[Level + 1]; } }
	public float NextDamage { get { return damageLevelGrowth[Level + 1]; } }
	public float NextRate { get { return rateLevelGrowth[Level + 1]; } }
	public int NextMagazine { get { return magazineLevelGrowth[Level + 1]; } }
	public float NextReloadSpeed { get { return reloadSpeedLevelGrowth[Level + 1]; } }
}
