using UnityEngine;

/// <summary>
/// A pickup in a fight, and which game and release each type belongs to.
/// </summary>
public class ActorPickUp : MonoBehaviour
{
	/// <summary>
	/// SHIELD belongs to the Marvel game, the other types to the DC game.
	/// </summary>
	public static bool ValidGame(GameDefines.EPickupType type)
	{
		if (type >= GameDefines.EPickupType.NUM_PICKUPS) { return false; }
		return (type == GameDefines.EPickupType.SHIELD) == GameDefines.GlobalDefines._pMarvel;
	}

	public static int RequiredRelease(GameDefines.EPickupType type)
	{
		switch (type)
		{
			case GameDefines.EPickupType.BATARANG: return 1;
			case GameDefines.EPickupType.KRYPTONITE: return 2;
			default: return 0;
		}
	}
}
