/*
 * Builds one friend-panel entry from raw strings; a null name or location becomes empty and a null
 * progress becomes zero.
 */
using UnityEngine;

public class CellFriendsPanelInfo
{
    public string id;
    public Sprite icon;
    public string name;
    public string location;
    public float locationProgress;

    public CellFriendsPanelInfo(string Id, Sprite Icon, string Name, string Location, string LocationProgress)
    {
        id = Id;
        icon = Icon;
        name = Name;

        if(name == null)
        {
            name = string.Empty;
        }
        if(Location != null)
        {
            // One-based: "3" gives the name of enum value 2; non-numeric text makes int.Parse
            // throw.
            location = ((eNameLocation)(int.Parse(Location) - 1)).ToString();            
        }
        else
        {
            location = string.Empty;
        }

        if (LocationProgress != null)
        {
            // Percent to fraction: "75" gives 0.75.
            locationProgress = int.Parse(LocationProgress) / 100f;
        }
        else
        {
            locationProgress = 0f;
        }
    }
}
