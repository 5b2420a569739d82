/// <summary>
/// The one instance of each facade; a facade registers itself in Awake.
/// </summary>
public static class Facades<T>
{
	public static T Instance;
}
