/*
 * Plain stand-ins for PlayMaker and the ad and analytics SDK wrappers. None of them shows or
 * sends anything; they only keep the state the game reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in for a PlayMaker state machine. The scene lists, per event, the messages its states send
/// to this object: "ATTACK:ApplyDamage,AttackOver". They are sent at its next Update.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
	public string[] events = new string[0];
	List<string> pending = new List<string>();

	public void SendEvent(string eventName) { pending.Add(eventName); }

	void Update()
	{
		string[] sent = pending.ToArray();
		pending.Clear();
		foreach (string e in sent)
			foreach (string line in events)
				if (line.StartsWith(e + ":"))
					foreach (string message in line.Substring(e.Length + 1).Split(','))
						gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}

public class AdMobController : MonoBehaviour
{
	public static AdMobController self;
	public bool adShown;

	void Awake() { self = this; }
	public void CreateAd() { adShown = true; }
	public void DestroyAd() { adShown = false; }
}

public static class ChartboostController
{
	static bool ready;
	public static void init() { }
	public static void cache() { ready = true; }
	public static bool isReady() { return ready; }
	public static void show() { ready = false; }
}

public static class LeadboltAndroid
{
	public static void showAd() { }
}

public static class FlurryUtil
{
	public static void EndSession() { }
}
