/*
 * The host: starts the game and runs its frames at 30 a second, reading one command a line:
 *   click NAME        sends OnClick to the active object of that name or path end ("gunList/rifle")
 *   slide NAME VALUE  moves a slider
 *   key KEY           releases a key this frame (Escape)
 *   fire on|off       holds or releases the fire button
 *   look DX DY        turns the view by one frame of look input
 *   wait SECONDS      runs the frames of that many seconds
 * After each command it prints the levels loaded, a quit, and the active labels.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	
	static string shownLevel;
	
	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Start();
		Frames(1);
		Console.WriteLine(Report());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine("> " + line + "\n" + Report());
		}
	}
	
	public static void Frames(int count) {
		for (int i = 0; i < count; i ++) {
			Engine.Frame();
		}
	}
	
	public static void Run(string command) {
		string[] words = command.Trim().Split(' ');
		string rest = command.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
			case "click":
				GameObject.Find(rest).SendMessage("OnClick");
				break;
			case "slide":
				GameObject.Find(words[1]).GetComponent<UISlider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
				break;
			case "key":
				Input.keysUp.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				break;
			case "fire":
				if (rest == "on") Input.buttons.Add("Fire1"); else Input.buttons.Remove("Fire1");
				break;
			case "look":
				Input.axes["Mouse X"] = float.Parse(words[1], CultureInfo.InvariantCulture);
				Input.axes["Mouse Y"] = float.Parse(words[2], CultureInfo.InvariantCulture);
				break;
			case "wait":
				Frames((int)(float.Parse(rest, CultureInfo.InvariantCulture) * 30) - 1);
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
		Frames(1);
	}
	
	// The active labels, as name=text, after the level loaded and a quit when there are new ones.
	public static string Report() {
		string report = "";
		if (Application.loadedLevelName != shownLevel) {
			shownLevel = Application.loadedLevelName;
			report += "[level loaded: " + shownLevel + "]\n";
		}
		if (Application.quitRequested) {
			report += "[quit]\n";
		}
		return report + string.Join("  ", Screen().Select(l => l.name + "=" + l.text));
	}
	
	public static UILabel[] Screen() {
		return Engine.Active<UILabel>().Where(l => l.text != "").ToArray();
	}
}
