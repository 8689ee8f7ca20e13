/*
 * Base component for pooled objects. Creating an object activates its GameObject and pushing it
 * back deactivates it, while StartPush and SetLocalizationElements are empty hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnityPoolObject : MonoBehaviour , IPoolObject<string>
{
	protected string basePoolObjectName;

	public virtual string Group
	{
		get
		{
			// Group is the GameObject's name, so renaming an instance changes its group unless a
			// subclass overrides this.
			return name;
		}
	}

	#region IPoolObject
	public List<eStatePoolObject> statePoolObj { get; set; }

	public void SetBasePoolObjectName(string poolObjectName)
	{
		basePoolObjectName = poolObjectName;
	}

	public virtual void Create()
	{
		gameObject.SetActive(true);
	}

	public virtual void OnPush()
	{
		gameObject.SetActive(false);
	}

	public virtual void StartPush()
	{

	}

	public virtual void SetLocalizationElements()
	{

	}
	#endregion
}
