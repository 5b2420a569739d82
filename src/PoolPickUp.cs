using UnityEngine;

/// <summary>
/// Pool of the pickups in a fight.
/// </summary>
public class PoolPickUp : MonoBehaviour
{
	/// <summary>
	/// The pickup type of that name; NUM_PICKUPS when none.
	/// </summary>
	public static GameDefines.EPickupType GetTypeFromString(string typeName)
	{
		for (GameDefines.EPickupType type = 0; type < GameDefines.EPickupType.NUM_PICKUPS; type++)
		{
			if (type.ToString() == typeName) { return type; }
		}
		return GameDefines.EPickupType.NUM_PICKUPS;
	}
}
