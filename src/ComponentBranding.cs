using UnityEngine;

/// <summary>
/// Colours the widget on its GameObject in the brand colour of the game being played.
/// </summary>
public class ComponentBranding : MonoBehaviour
{
	private static readonly Color DC_COLOUR = new Color(0.0f, 0.32f, 0.75f, 1.0f);
	private static readonly Color MARVEL_COLOUR = new Color(0.8f, 0.1f, 0.1f, 1.0f);

	public void setBrandingColor()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) { widget.color = GameDefines.GlobalDefines._pMarvel ? MARVEL_COLOUR : DC_COLOUR; }
	}
}
