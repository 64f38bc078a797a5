// The program's start: does the engine's part for one mission. It builds in code the scene that the
// mission manager expects, wires the manager's fields as the inspector would, plays the moves given
// on the command line a frame each through the stand-in's frame loop, and prints the outcome.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Example {
	public const float FrameLength = 0.1f;
	// Enough frames for the 2-second delays to end; counted in frames, since at timeScale 0 game time stands still.
	public const int FramesAfter = 30;
	static readonly string[] Moves = { "shot", "kill", "headshot" };

	public static MISSITIONMANAGER BuildScene() {
		Engine.NewScene();
		MISSITIONMANAGER manager = new GameObject("missionmanager").AddComponent<MISSITIONMANAGER>();
		manager.player = new GameObject("player");
		manager.playerpositions = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			GameObject spawn = manager.playerpositions[i] = new GameObject("playerposition" + (i + 1));
			spawn.transform.position = new Vector3(10 * (i + 1), 0, 5 * i);
			double half = Math.PI * i / 12; // half of a turn of 30 degrees a mission about the y axis
			spawn.transform.rotation = new Quaternion(0, (float)Math.Sin(half), 0, (float)Math.Cos(half));
			GameObject[] group = new GameObject[3];
			for (int j = 0; j < group.Length; j++) {
				GameObject parent = new GameObject("enemies" + (i + 1) + "_" + (j + 1));
				group[j] = new GameObject("enemy");
				group[j].transform.parent = parent.transform;
				group[j].transform.position = new Vector3(10 * (i + 1) + j, 0, 30);
				if (i == 1) {
					group[j].AddComponent<NWEEMENYAI>();
					GameObject hidingpoint = new GameObject("hidingpoint");
					hidingpoint.transform.parent = parent.transform;
					hidingpoint.transform.position = new Vector3(20 + j, 0, 40);
				}
			}
			Group(i + 1).SetValue(manager, group);
		}
		manager.mainpanel = Panel("mainpanel", true);
		manager.missionpasspanel = Panel("missionpasspanel", false);
		manager.missionfailpanel = Panel("missionfailpanel", false);
		manager.level9helicopter = new GameObject("level9helicopter");
		manager.level9helicopter.SetActive(false);
		return manager;
	}

	// The manager's field enemieslevelN, which the inspector fills.
	static FieldInfo Group(int n) { return typeof(MISSITIONMANAGER).GetField("enemieslevel" + n); }

	static dfPanel Panel(string name, bool on) {
		GameObject panel = new GameObject(name);
		panel.SetActive(on);
		return panel.AddComponent<dfPanel>();
	}

	// Each move in a frame of its own, as the game's other scripts would raise the counters, then framesAfter frames more.
	public static void Play(IEnumerable<string> moves, int framesAfter) {
		foreach (string move in moves) {
			if (move == "shot") {
				MISSITIONMANAGER.bulletfired++;
				new GameObject("bullet").tag = "Bullet";
			}
			if (move == "kill") MISSITIONMANAGER.enemykilled++;
			if (move == "headshot") MISSITIONMANAGER.headshot = true;
			Engine.Frame(FrameLength);
		}
		for (int i = 0; i < framesAfter; i++) Engine.Frame(FrameLength);
	}

	// The numbers of the enemy groups that still have an enemy's parent in the scene.
	public static int[] GroupsLeft(MISSITIONMANAGER manager) {
		return Enumerable.Range(1, 10).Where(n => ((GameObject[])Group(n).GetValue(manager)).Any(e => e.transform.parent != null)).ToArray();
	}

	public static string Showing(MISSITIONMANAGER manager) {
		return string.Join(" ", new[] { manager.mainpanel, manager.missionpasspanel, manager.missionfailpanel }.Where(p => p.gameObject.activeSelf).Select(p => p.gameObject.name));
	}

	static int Main(string[] args) {
		int mission;
		if (args.Length == 0 || !int.TryParse(args[0], out mission) || args.Skip(1).Any(a => !Moves.Contains(a))) {
			Console.Error.WriteLine("usage: dotnet run --project example -- MISSION [shot|kill|headshot]...");
			return 2;
		}
		MISSITIONMANAGER.missionnumber = mission;
		MISSITIONMANAGER manager = BuildScene();
		Play(args.Skip(1), FramesAfter);
		int[] left = GroupsLeft(manager);
		Console.WriteLine("mission: " + mission);
		Console.WriteLine("player: position " + manager.player.transform.position + " rotation " + manager.player.transform.rotation);
		Console.WriteLine("enemy groups left: " + left.Length + " of 10 (" + string.Join(" ", left) + ")");
		Console.WriteLine("panel showing: " + Showing(manager));
		Console.WriteLine("levelunlocked: " + PlayerPrefs.GetInt("levelunlocked"));
		Console.WriteLine("timeScale: " + Time.timeScale);
		Console.WriteLine("guienabled: " + Gamemanager.guienabled);
		Console.WriteLine("helicopter on: " + manager.level9helicopter.activeSelf);
		return 0;
	}
}
