/// <summary>
/// Sprite atlases; each name is a folder under Resources/Textures that ObjectsManager loads.
/// </summary>
public enum eListTextures
{
	TA_M3_1,
	TA_M3_3,
	TA_M3_4,
	TA_M3_5,
	TA_M3_6,
	TA_UI_Common_1,
	TA_UI_Icon_1,
	TA_UI_Icon_2
}
