using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fighter textures by fighter id; the art is not here, so each is a blank placeholder named after
/// the fighter, kept for later calls.
/// </summary>
public class CharacterLoader : MonoBehaviour
{
	private Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();

	private void Awake()
	{
		Facades<CharacterLoader>.Instance = this;
	}

	public Texture2D GetCharacterTexture(string fighterId)
	{
		if (!_textures.ContainsKey(fighterId))
		{
			_textures[fighterId] = new Texture2D(1, 1);
			_textures[fighterId].name = fighterId;
		}
		return _textures[fighterId];
	}
}
