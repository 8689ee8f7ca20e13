/// <summary>
/// Shape of the hole the tutorial mask cuts around the highlighted element.
/// </summary>
public enum eMaskSprite
{
	Circular,
	Rectangular
}
