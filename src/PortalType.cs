/// <summary>
/// Entrance or exit side of a portal; In is the short name of PORTAL_IN.
/// </summary>
public enum PortalType
{
	PORTAL_IN,
	PORTAL_OUT,

	In = PORTAL_IN,
}
