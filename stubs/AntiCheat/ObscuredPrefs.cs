// Stand-in for the anti-cheat library's ObscuredPrefs: each int is stored obscured (a reversible
// encoding of the value) in PlayerPrefs, under the key given.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		private const int MASK = 0x5A3C96E1;

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

		public static int GetInt(string key) { return HasKey(key) ? PlayerPrefs.GetInt(key) ^ MASK : 0; }

		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value ^ MASK); }
	}
}
