/// <summary>
/// Treasure shapes, stored by name in the level XML.
/// </summary>
public enum TreasureType
{
	TREASURE_TYPE_1,
	TREASURE_TYPE_2,
	TREASURE_TYPE_3,
	TREASURE_TYPE_4,
	TREASURE_TYPE_5,
	TREASURE_TYPE_6,
	TREASURE_TYPE_7,
	TREASURE_TYPE_8,
}
