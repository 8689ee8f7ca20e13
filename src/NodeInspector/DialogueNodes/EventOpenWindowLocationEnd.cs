/*
 * Prepares the location-end window and queues it to be shown after the task chain, instead of
 * showing it now. After the delay, DoEvent loads the sprite named by imageToShow into the window
 * and registers the window with EventAllComplate. It then starts the children at once. SkipEvent
 * neither sets the image nor queues the window; it only skips the children.
 */
using System.Collections;
using Common;
using DialogueNodes;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	public class EventOpenWindowLocationEnd : DialogueNode
	{

		[TextArea(3, 5)] 
		public string Description;

		public EnumGlobalUI.ListPostImage imageToShow;
		
		public EventOpenWindowLocationEnd() : base()
		{
		}

		public override void Init()
		{
			base.Init();
		}

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void StartEvent()
		{
			if (!CheckStartEvent())
			{
				return;
			}

			monoBehaviour.StartCoroutine(DoEvent());
		}

		IEnumerator DoEvent()
		{

			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}

			var viewWindowLocationEnd =
				UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
					LoadWindowManager.eWindowNameInLocation.WindowLocationEnd).GetViewWindow() as ViewWindowLocationEnd;

			// The same enum name is used as the sprite file to load and as the key handed to
			// SetSpriteShare. The sprite is loaded with autoUnload.
			viewWindowLocationEnd.SetSpriteShare(
				ObjectsManager.LoadSpriteWithAplicationDataPath(imageToShow.ToString(), ObjectsManager.TypeOfDownloadSprite.autoUnload), 
				imageToShow.ToString());
			
			EventAllComplate.AddWindowForShowAfterTaskChain(
					LoadWindowManager.eWindowNameInLocation.WindowLocationEnd);
			
			// The chain does not wait for the window, which appears only after the chain ends.
			FinishEvent();
			yield return null;
		}

		public override bool FinishEvent()
		{
			foreach (DialogueNode act in NextEvent)
			{
				if (act != null)
				{
					act.Complate(this);
					act.StartEvent();
				}
			}

			return false;
		}

		public override void SkipEvent()
		{
			foreach (DialogueNode act in NextEvent)
			{
				if (act != null)
				{
					act.Complate(this);
					act.SkipEvent();
				}
			}
		}
	}
}
