/*
 * Holds one level's spawn schedule: each WaveItem names the zombie prefab, its time, entry point
 * and destination.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wave : MonoBehaviour {
	
	//当前关卡的出怪波次信息
	public List<WaveItem> waveItems;
}

[System.Serializable]
public class WaveItem {
	//每一波出的怪物
	public GameObject item;
	//每一波出怪时间
	public float time;
	//每一波出怪的出生地
	public Transform entry;
	//每一波出怪的目的地
	public Transform destination;
}
