/*
 * Base for grid panels: show and hide toggle the GameObject's active state, and the enable and
 * disable hooks are empty for subclasses.
 */
using UnityEngine;

public class BaseGrid : MonoBehaviour
{

    public virtual void ShowGreed()
    {
        gameObject.SetActive(true);
    }

    public virtual void DisableGreed()
    {
        gameObject.SetActive(false);
    }
    
    public virtual void OnEnable()
    {
		
    }

    public virtual void OnDisable()
    {
		
    }
	
}
