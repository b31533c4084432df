/*
 * Holds the game's configs and saved values on the boot object, which survives every scene. Each
 * config is a child object named by its key ("mission", "Player", "GameConfig", each item and gun
 * key); the indexer and GetConfig return that child's component. Saved values go through
 * PlayerPrefs, and the static events tell the menus when money, guns or items change.
 */
using UnityEngine;

public class Data : MonoBehaviour {
	
	public static Data Self;
	
	public static event System.Action moneyUpdateEvent;
	public static event System.Action gunUpdateEvent;
	public static event System.Action propsUpdateEvent;
	
	public GameObject[] gunPrefabs;
	
	void Awake() {
		Self = this;
	}
	
	public MonoBehaviour this[string key] {
		get {
			return transform.FindChild(key).GetComponent<MonoBehaviour>();
		}
	}
	
	public T GetConfig<T>(string key) where T : MonoBehaviour {
		return this[key] as T;
	}
	
	public Object GetGunPrefab(string key) {
		for (int i = 0; i < gunPrefabs.Length; i ++) {
			if (gunPrefabs[i].name == key) {
				return gunPrefabs[i];
			}
		}
		return null;
	}
	
	public static void OnPropsUpdate() {
		if (propsUpdateEvent != null) {
			propsUpdateEvent();
		}
	}
	
	public static void OnGunUpdate() {
		if (gunUpdateEvent != null) {
			gunUpdateEvent();
		}
	}
	
	#region SAVED_VALUES
	public bool GetBool(string key) {
		return PlayerPrefs.GetInt(key) == 1;
	}
	
	public void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	public int GetInt(string key) {
		return PlayerPrefs.GetInt(key);
	}
	
	public void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
	
	public int Money {
		get { return PlayerPrefs.GetInt("Money"); }
		set {
			PlayerPrefs.SetInt("Money", value);
			if (moneyUpdateEvent != null) {
				moneyUpdateEvent();
			}
		}
	}
	
	public float Experience {
		get { return PlayerPrefs.GetFloat("Experience"); }
		set { PlayerPrefs.SetFloat("Experience", value); }
	}
	
	public int PlayerLevel {
		get { return PlayerPrefs.GetInt("PlayerLevel"); }
		set { PlayerPrefs.SetInt("PlayerLevel", value); }
	}
	
	public int CurrentMission {
		get { return PlayerPrefs.GetInt("CurrentMission"); }
		set { PlayerPrefs.SetInt("CurrentMission", value); }
	}
	
	public int HighlightMission {
		get { return PlayerPrefs.GetInt("HighlightMission"); }
		set { PlayerPrefs.SetInt("HighlightMission", value); }
	}
	
	public string GetRankOfLevel(int level) {
		return PlayerPrefs.GetString("Rank" + level);
	}
	
	public void SetRankOfLevel(int level, string rank) {
		PlayerPrefs.SetString("Rank" + level, rank);
	}
	
	// The first gun prefab is the gun a new player starts with.
	public string CurrentGun {
		get { return PlayerPrefs.GetString("CurrentGun", gunPrefabs[0].name); }
		set { PlayerPrefs.SetString("CurrentGun", value); }
	}
	
	public string CurrentChooseGun {
		get { return PlayerPrefs.GetString("CurrentChooseGun", CurrentGun); }
		set {
			PlayerPrefs.SetString("CurrentChooseGun", value);
			OnGunUpdate();
		}
	}
	
	public bool CheckGun(string key) {
		return (this[key] as GunAttribute).Unlocked;
	}
	
	public string CurrentChooseProps {
		get { return PlayerPrefs.GetString("CurrentChooseProps", "medicine"); }
		set {
			PlayerPrefs.SetString("CurrentChooseProps", value);
			OnPropsUpdate();
		}
	}
	
	// A first run has never played, so its first day shows the daily reward.
	public string LastPlayDay {
		get { return PlayerPrefs.GetString("LastPlayDay", System.DateTime.MinValue.ToShortDateString()); }
		set { PlayerPrefs.SetString("LastPlayDay", value); }
	}
	
	public int ContinuousDay {
		get { return PlayerPrefs.GetInt("ContinuousDay"); }
		set { PlayerPrefs.SetInt("ContinuousDay", value); }
	}
	
	public string DefaultLanguage {
		get { return PlayerPrefs.GetString("DefaultLanguage", Language.EN.ToString()); }
		set { PlayerPrefs.SetString("DefaultLanguage", value); }
	}
	
	public float MoveSensitive {
		get { return PlayerPrefs.GetFloat("MoveSensitive", 0.5f); }
		set { PlayerPrefs.SetFloat("MoveSensitive", value); }
	}
	#endregion SAVED_VALUES
}
