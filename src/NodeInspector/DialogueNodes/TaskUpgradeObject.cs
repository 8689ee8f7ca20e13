using System.Collections.Generic;
using NodeInspector;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Task that raises parts of a building one level each when its story ends; with AvtoUpgrade it
	/// plays by itself as soon as it shows.
	/// </summary>
	public class TaskUpgradeObject : TaskNode
	{
		public DialogueSequence ActionUpgrade;
		public bool AvtoUpgrade;
		public bool IsSkip;

		[BuildingUpgrade]
		public string NameBuilding;
		public List<string> SubObjects;

		public override void Init()
		{
			base.Init();
			if (ActionUpgrade != null && ActionUpgrade.StartItem != null)
				ActionUpgrade.StartItem.onFinishEvent = UpgradeBuilding;
		}

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void ShowTask(bool isSkipped = false)
		{
			if (AvtoUpgrade)
				TaskManager.Instance.RunTask(this, ActionUpgrade);
			else
				TaskManager.Instance.ShowInTaskWindow(this);
		}

		private void UpgradeBuilding()
		{
			GameObject building = ObjectsManager.GetGameObjectFormLocation(NameBuilding);
			ViewBuilding view = building != null ? building.GetComponent<ViewBuilding>() : null;
			if (view == null)
			{
				Debug.LogError("[TaskUpgradeObject:UpgradeBuilding]: No building " + NameBuilding);
				return;
			}
			foreach (string subObject in SubObjects)
				view.buildingFactory.UpgradeObject(ObjectRequest.GetSubObjectInfoBySubObjecName(subObject).sub_object_id);
		}
	}
}
