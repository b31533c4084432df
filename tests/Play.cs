// Starts the game afresh for each test and plays it through the example's host.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	
	protected Play() {
		Engine.Reset();
		Scenes.Start();
		Host.Frames(1);
	}
	
	protected static void Click(string name) { Host.Run("click " + name); }
	protected static void Wait(float seconds) { Host.Run("wait " + seconds); }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	protected static T Config<T>(string key) where T : MonoBehaviour { return Data.Self.GetConfig<T>(key); }
	protected static Zombie[] Zombies() { return Engine.Active<Zombie>(); }
	
	// Loads main, from the title or again, with that much money.
	protected static void ToMain(int money = 0) {
		Application.LoadLevelAsync("main");
		Host.Frames(1);
		Data.Self.Money = money;
	}
	
	// Into the first mission until it runs, then until its first zombie stands at its entry.
	protected static void ToMission(bool untilZombie = true) {
		ToMain();
		Click("LoadCampaign");
		Wait(2.6f);
		while (untilZombie && Zombies().Length == 0) Host.Frames(1);
	}
	
	protected static void Shoot(int shots = 1) {
		for (int i = 0; i < shots; i ++) {
			Muzzle.self.OnShoot();
			Host.Frames(1);
		}
	}
}
