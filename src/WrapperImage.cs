using UnityEngine;

/// <summary>
/// Sprites of the collectables (currencies, resources, boosters), taken from the UI icon atlas.
/// </summary>
public static class WrapperImage
{
	private const string ATLAS_COLLECTABLES = "TA_UI_Icon_1";

	public static Sprite GetCollectablesSprite(eCollectables collectable)
	{
		return ObjectsManager.GetSpriteFromAtlases(ATLAS_COLLECTABLES, "TA_UI_Icon_" + collectable);
	}
}
