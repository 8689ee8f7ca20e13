using UnityEngine;

/// <summary>
/// Component with no behaviour; Start and Update are empty.
/// </summary>
public class ViewLoadPlanets : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
