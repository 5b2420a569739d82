using UnityEngine;

/// <summary>
/// The results screen's panel for one completed achievement.
/// </summary>
public class AchievementPanel : MonoBehaviour
{
	public UILabel _titleLabel;
	public UILabel _studsLabel;
}
