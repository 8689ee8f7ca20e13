/*
 * Passes resource reads, count updates and the reset to one SQLiteResourcesRequestStrategy created
 * on first use; each call goes straight to the database.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the resource counts.
/// </summary>
public static class ResourcesRequest
{
	static IResourcesRequestStrategy strategy = new SQLiteResourcesRequestStrategy();

	public static List<ModelResources> GetAllResources()
	{
		return strategy.GetAllResources();
	}

	public static void UpdateResources(ModelResources modelResource)
	{
		strategy.UpdateResources(modelResource);
	}

	public static void ResetResources()
	{
		strategy.ResetAllResources();
	}
}
