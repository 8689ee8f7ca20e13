/// <summary>
/// Descriptions that mark the EventCreateObject whose prefab the create-fish window chooses: FishSimple
/// while the story plays, SkipFishSimple when it is skipped.
/// </summary>
public enum eCreateObjectByDescription
{
	FishSimple,
	SkipFishSimple
}
