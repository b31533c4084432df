/*
 * Lists missions and saves each unlocked flag under missionKey plus "unlocked". The indexer clamps
 * out-of-range indexes to the first or last mission.
 */
using UnityEngine;

public class MissionAttribute : MonoBehaviour {
	
	public Mission[] missions;
	
	public Mission this[int index] {
		get {
			index = Mathf.Clamp(index, 0, missions.Length - 1);
			return missions[index];
		}
	}
}

[System.Serializable]
public class Mission{
	
	public int id;
	public string missionKey;
	
	public bool Unlocked {
		get {
			return Data.Self.GetBool(missionKey + "unlocked");
		}
		set {
			Data.Self.SetBool(missionKey + "unlocked", value);
		}
	}
}
