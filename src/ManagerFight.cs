using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match: the team, the enemy it fights and the outcome that the fight sets.
/// </summary>
public class ManagerFight : MonoBehaviour
{
	private static ManagerFight _instance;

	public static ManagerFight _pInstance { get { return _instance; } }

	public GameDefines.EFighters _pTeamPlayer1 { get; set; }
	public GameDefines.EFighters _pTeamPlayer2 { get; set; }
	public GameDefines.EFighters _pTeamPlayer3 { get; set; }
	public GameDefines.EFighters _pEnemy { get; private set; }
	public bool _pPlayerWon { get; set; }

	/// <summary>Which of the three team members are still standing when the fight ends.</summary>
	public bool[] _teamMembersAlive = new bool[3];

	public List<GameDefines.EFighters> _pHerosAvailableInReleaseList
	{
		get { return AvailableInRelease(true); }
	}

	private void Awake()
	{
		_instance = this;
		_pEnemy = GameDefines.EFighters.NUM_FIGHTERS;
	}

	/// <summary>
	/// Picks at random a villain of the release, never the previous match's when another is available.
	/// </summary>
	public void ChooseEnemiesForMatch()
	{
		List<GameDefines.EFighters> enemies = AvailableInRelease(false);
		if (enemies.Count > 1) { enemies.Remove(_pEnemy); }
		_pEnemy = enemies[UnityEngine.Random.Range(0, enemies.Count)];
	}

	public int GetTeamMembersAlive()
	{
		int alive = 0;
		foreach (bool standing in _teamMembersAlive)
		{
			if (standing) { alive++; }
		}
		return alive;
	}

	private List<GameDefines.EFighters> AvailableInRelease(bool heroes)
	{
		List<GameDefines.EFighters> fighters = new List<GameDefines.EFighters>();
		for (GameDefines.EFighters f = 0; f < GameDefines.EFighters.NUM_FIGHTERS; f++)
		{
			GameDefines.FighterDetails details = GameDefines.GlobalDefines._fighters[(int)f];
			if (details._isHero == heroes && details._releaseId <= GameDefines.GlobalDefines._pReleaseId) { fighters.Add(f); }
		}
		return fighters;
	}
}
