/*
 * Base for objects that react when an event starts and when all events finish; both hooks do
 * nothing by default.
 */
using UnityEngine;

public class ViewEventBaseObjectController : MonoBehaviour
{
    public ViewEventBaseObjectController()
	{
	}

    void Start()
    {
    }

    public virtual void OnStartPlayEvent() { }
    public virtual void OnFinishAllEvent() { }
}
