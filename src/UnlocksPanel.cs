/*
 * Holds the widgets and achievement data for one unlock entry, with no behaviour of its own.
 */
using UnityEngine;

public class UnlocksPanel : MonoBehaviour
{
	public UISprite _stateIcon;
	public UILabel _studsLabel;
	public UILabel _nameLabel;
	public GameObject _lockedBG;

	[HideInInspector]
	public string _achiName;
	[HideInInspector]
	public GameDefines.EPickupType _pickUpType;



}
