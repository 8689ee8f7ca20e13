/*
 * Storage contract for resources: read all of them, update one, or reset all.
 */
using System.Collections.Generic;
using Model;

public interface IResourcesRequestStrategy
{
    List<ModelResources> GetAllResources();
    void UpdateResources(ModelResources modelResource);
    void ResetAllResources();
}
