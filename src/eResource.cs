/// <summary>
/// The five location resources; names match the resource rows and eCollectables.
/// </summary>
public enum eResource
{
	resource_1,
	resource_2,
	resource_3,
	resource_4,
	resource_5
}
