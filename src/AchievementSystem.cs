/*
 * Loads stat defaults and achievement definitions from the Achievements text resource, keeps the
 * stat values, and completes achievements when their rules hold. Stats stores a value and calls
 * back OnStatSet. OnStatSet notifies listeners that still have a GameObject, then tests every
 * uncompleted achievement. Saving to and loading from PlayerPrefs happen only through explicit
 * calls, with keys "Stat." or "Achievement." followed by the name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Stats and the achievements whose rules compare them, read from Achievements.txt. Setting a stat
/// completes, once, every achievement whose rule pairs all hold (stat valAName >= stat valBName).
/// </summary>
public class AchievementSystem : MonoBehaviour
{
	public interface IAchievementListener
	{
		bool HasGameObject();
		void OnStatChanged(string statName);
		void OnAchievementChanged(string achiName, Achievement achi);
		void OnAchievementCompleted(string achiName, Achievement achi);
	}

	public class Stats
	{
		private AchievementSystem _system;

		public Dictionary<string, int> _values = new Dictionary<string, int>();

		public Stats(AchievementSystem system)
		{
			_system = system;
		}

		public int GetStatInteger(string statName)
		{
			int value;
			// An undeclared stat reads as 0, so a rule naming one compares against 0.
			return _values.TryGetValue(statName, out value) ? value : 0;
		}

		public void SetStatInteger(string statName, int value)
		{
			// The value is stored before OnStatSet runs, so the rule checks already see it.
			_values[statName] = value;
			_system.OnStatSet(statName);
		}

		public void SetStatBoolean(string statName, bool value)
		{
			SetStatInteger(statName, value ? 1 : 0);
		}
	}

	public static AchievementSystem Instance;

	public Stats stats;
	public Achievement[] achievements;

	private List<IAchievementListener> _listeners = new List<IAchievementListener>();

	private void Awake()
	{
		Instance = this;
		stats = new Stats(this);
		List<Achievement> list = new List<Achievement>();
		// Lines are "stat NAME VALUE" or "achievement NAME CATEGORY RULES META", and any other
		// line is skipped. Fields are split on single spaces, so rules and meta cannot contain
		// spaces.
		foreach (string line in (Resources.Load("Achievements") as TextAsset).text.Split('\n'))
		{
			string[] parts = line.Trim().Split(' ');
			if (parts[0] == "stat") { stats._values[parts[1]] = int.Parse(parts[2]); }
			if (parts[0] == "achievement") { list.Add(new Achievement(parts[1], parts[2], parts[3], parts[4])); }
		}
		achievements = list.ToArray();
	}

	public void RegisterForNotifications(IAchievementListener listener)
	{
		_listeners.Add(listener);
	}

	public int[] GetAchievementIndexesInCategory(string category)
	{
		return Enumerable.Range(0, achievements.Length).Where(i => achievements[i].category == category).ToArray();
	}

	public void loadAchievementsFromPrefs()
	{
		// The keys are copied first because the loop writes to the same dictionary. Only stats
		// declared in the resource are read back.
		foreach (string statName in stats._values.Keys.ToList())
		{
			if (PlayerPrefs.HasKey("Stat." + statName)) { stats._values[statName] = PlayerPrefs.GetInt("Stat." + statName); }
		}
		// An absent key reads as 0, so an achievement never saved loads as not completed.
		foreach (Achievement achi in achievements) { achi.completed = PlayerPrefs.GetInt("Achievement." + achi.name) == 1; }
	}

	public void saveAchievementsToPrefs()
	{
		foreach (KeyValuePair<string, int> stat in stats._values) { PlayerPrefs.SetInt("Stat." + stat.Key, stat.Value); }
		foreach (Achievement achi in achievements) { PlayerPrefs.SetInt("Achievement." + achi.name, achi.completed ? 1 : 0); }
	}

	private void OnStatSet(string statName)
	{
		// The listeners are filtered once per call, and the same snapshot is used for the stat
		// notice and for every completion.
		IAchievementListener[] listeners = _listeners.Where(l => l.HasGameObject()).ToArray();
		foreach (IAchievementListener l in listeners) { l.OnStatChanged(statName); }
		foreach (Achievement achi in achievements)
		{
			// With kills 5 and goal 3, the rule "kills>=goal" holds. Every pair must hold, and an
			// achievement already completed is skipped, so it completes only once.
			if (achi.completed || !achi.rulePairs.All(r => stats.GetStatInteger(r.valAName) >= stats.GetStatInteger(r.valBName))) { continue; }
			achi.completed = true;
			foreach (IAchievementListener l in listeners)
			{
				l.OnAchievementChanged(achi.name, achi);
				l.OnAchievementCompleted(achi.name, achi);
			}
		}
	}
}
