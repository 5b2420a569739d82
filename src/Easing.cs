/// <summary>
/// Easing curves for transitions: t from 0 to 1 gives the eased fraction.
/// </summary>
public static class Easing
{
	public enum EaseType
	{
		Linear,
		EaseInOut
	}

	public static float Ease(EaseType type, float t)
	{
		if (type == EaseType.EaseInOut) { return t * t * (3f - 2f * t); }
		return t;
	}
}
