using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Things tab grid; all behaviour comes from BaseGrid.
/// </summary>
public class ViewThingsGreed : BaseGrid
{
    
    // Use this for initialization
    void Start () {

    } 

    // Update is called once per frame
    void Update () {
	
	}
}
