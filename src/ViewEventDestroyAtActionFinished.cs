/*
 * When all events finish, removes this object from the common list by its name and destroys it.
 */
using UnityEngine;

public class ViewEventDestroyAtActionFinished: ViewEventBaseObjectController
{
    public ViewEventDestroyAtActionFinished() : base()
	{
	}

	public override void OnFinishAllEvent()
	{
        ObjectsManager.RemoveGameObjectFromCommonList(gameObject.name);
        Destroy(gameObject);
	}
}
