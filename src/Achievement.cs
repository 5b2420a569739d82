/*
 * Parses one achievement's definition strings. Each comma-separated rule becomes a RulePair naming
 * two stats to compare. The semicolon-separated meta entries go into a private lookup that is read
 * through GetMetaString.
 */
using System.Collections.Generic;

/// <summary>
/// An achievement: its rule pairs ("A>=B" separated by commas) and meta data ("KEY=V" separated by
/// semicolons).
/// </summary>
public class Achievement
{
	public class RulePair
	{
		public string valAName;
		public string valBName;
	}

	public string name;
	public string category;
	public bool completed;
	public List<RulePair> rulePairs = new List<RulePair>();

	private Dictionary<string, string> _meta = new Dictionary<string, string>();

	public Achievement(string achiName, string achiCategory, string rules, string meta)
	{
		name = achiName;
		category = achiCategory;
		foreach (string rule in rules.Split(','))
		{
			// Splitting on the whole string ">=" turns "kills>=goal" into ["kills", "goal"]. A
			// rule without ">=" gives a single part, and pair[1] then throws
			// IndexOutOfRangeException.
			string[] pair = rule.Split(new string[] { ">=" }, System.StringSplitOptions.None);
			rulePairs.Add(new RulePair { valAName = pair[0], valBName = pair[1] });
		}
		foreach (string entry in meta.Split(';'))
		{
			string[] pair = entry.Split('=');
			// A repeated key keeps its last value. An entry with no '=' throws.
			_meta[pair[0]] = pair[1];
		}
	}

	public string GetMetaString(string key)
	{
		string value;
		// A missing key yields the empty string rather than null.
		return _meta.TryGetValue(key, out value) ? value : "";
	}
}
