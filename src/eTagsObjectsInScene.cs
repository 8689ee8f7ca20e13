/// <summary>
/// Tags of the location's objects; ObjectsManager registers every object carrying one of them by
/// name (the camera too, which the chest zoom looks up as "MainCamera").
/// </summary>
public enum eTagsObjectsInScene
{
	Building,
	Fish,
	Thing,
	Upgrade,
	MainCamera
}
