/// <summary>
/// Kind of object a story creates, stored as the location object's type_object.
/// </summary>
public enum eTypeCharacter
{
	none,
	Fish,
	Thing
}
