using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a scene with the start's own code and drives it with the start's commands and frames.
/// </summary>
static class Scene
{
	public static List<string> Log = new List<string>();

	public static void Start(Action build, bool keepPrefs = false)
	{
		Host.Clear();
		if (!keepPrefs) { PlayerPrefs.DeleteAll(); }
		Log = new List<string>();
		Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
		build();
		Host.Frame();
	}

	public static void Game(bool keepPrefs = false) { Start(() => Program.BuildGame(1024, 768), keepPrefs); }

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) { Program.Command(command); }
	}

	public static void Frames(double seconds)
	{
		for (int i = 0; i < seconds * 30; i++) { Host.Frame(); }
	}

	public static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 1200 && !condition(); i++) { Host.Frame(); }
		Assert.True(condition());
	}

	public static T Get<T>(string path) { return Program.Find(path).GetComponent<T>(); }

	public static bool Shown(string path) { return Program.Find(path).activeInHierarchy; }

	public static GameDefines.EFighters Slot(int slot) { return Get<TeamFighterPanel>("Team" + slot)._pFighter; }

	/// <summary>One step right along the carousel, with time for the move.</summary>
	public static void Right()
	{
		Do("press SelectFighterScreen/Right");
		Frames(0.5);
	}

	/// <summary>From the tutorial: BATMAN, ROBIN and SUPERMAN, Fight, then the fight's outcome.</summary>
	public static void Round(string fight)
	{
		Do("press TutorialScreen/Next", "press Carousel/BATMAN");
		Right();
		Do("press Carousel/ROBIN");
		Right();
		Right();
		Do("press Carousel/SUPERMAN", "press SelectFighterScreen/Fight", fight);
	}
}
