/// <summary>
/// The game's fighters, pickups and the settings and counts shared across screens.
/// </summary>
public class GameDefines
{
	public enum EFighters
	{
		BATMAN,
		ROBIN,
		NIGHTWING,
		SUPERMAN,
		WONDER_WOMAN,
		THE_FLASH,
		GREEN_LANTERN,
		JOKER,
		LEX_LUTHOR,
		BANE,
		NUM_FIGHTERS
	}

	public enum EPickupType
	{
		UTILITY_BELT,
		BATARANG,
		KRYPTONITE,
		SHIELD,
		NUM_PICKUPS
	}

	/// <summary>
	/// _swapType is the fighter that cannot share a team with this one, itself where none.
	/// </summary>
	public class FighterDetails
	{
		public EFighters _swapType;
		public bool _isHero;
		public int _releaseId;

		public FighterDetails(EFighters swapType, bool isHero, int releaseId)
		{
			_swapType = swapType;
			_isHero = isHero;
			_releaseId = releaseId;
		}
	}

	public static class GlobalDefines
	{
		private static bool _marvel = false;
		private static bool _partnerVersion = false;
		private static int _releaseId = 1;

		public static FighterDetails[] _fighters =
		{
			new FighterDetails(EFighters.BATMAN, true, 0),
			new FighterDetails(EFighters.NIGHTWING, true, 0),
			new FighterDetails(EFighters.ROBIN, true, 1),
			new FighterDetails(EFighters.SUPERMAN, true, 0),
			new FighterDetails(EFighters.WONDER_WOMAN, true, 0),
			new FighterDetails(EFighters.THE_FLASH, true, 1),
			new FighterDetails(EFighters.GREEN_LANTERN, true, 2),
			new FighterDetails(EFighters.JOKER, false, 0),
			new FighterDetails(EFighters.LEX_LUTHOR, false, 0),
			new FighterDetails(EFighters.BANE, false, 1)
		};

		public static bool _randomTeam;

		// The fight's counts, set by the fight.
		public static int _inGameStuds;
		public static int _pickUpsCollected;
		public static int _megaSuperJumpCount;
		public static bool _taggedTeamMate;
		public static bool _drumStickKill;

		/// <summary>This build is the DC game.</summary>
		public static bool _pMarvel { get { return _marvel; } }
		public static bool _pPartnerVersion { get { return _partnerVersion; } }
		public static int _pReleaseId { get { return _releaseId; } }
	}
}
