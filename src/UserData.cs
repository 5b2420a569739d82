using System.Collections.Generic;

/// <summary>
/// A user's record for the databases: a name and its data pairs.
/// </summary>
public class UserData
{
	public string _name;
	public Dictionary<string, string> _data = new Dictionary<string, string>();

	public void addData(string key, string value)
	{
		_data[key] = value;
	}
}
