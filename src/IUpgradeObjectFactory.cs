/*
 * Applies upgrades: loads the upgrade for a named object at start, or upgrades one sub-object by
 * id.
 */
using Model;

public interface IUpgradeObjectFactory
{
    void LoadUpgradeFromStart(string name);
    void UpgradeObject(int sub_object_id);
}
