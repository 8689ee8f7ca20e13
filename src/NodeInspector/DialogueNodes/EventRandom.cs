/*
 * Continues the dialogue chain down one randomly chosen branch instead of all of them. StartEvent
 * does not call CheckStartEvent. It starts a coroutine that waits for the delay and then calls
 * FinishEvent, which picks a single child. Skipping is not random: it skips every non-null child.
 */
using UnityEngine;
using System.Collections;

namespace NodeInspector.DialogueNodes {
	public class EventRandom : DialogueNode
	{
		[TextArea(3,5)]
		public string Description;

		public EventRandom() : base() { }		

        public override void Init()
        {
			base.Init();
        }
		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}
		
		public override void StartEvent()
		{
			// There is no CheckStartEvent guard and no pause wait here, unlike most other nodes.
			monoBehaviour.StartCoroutine(DoEvent());
		}
		
		IEnumerator DoEvent()
		{
			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}

			FinishEvent ();
			yield return null;
		}

		public override bool FinishEvent()
		{
			// The int Range excludes its upper bound, so every entry can be picked; an empty array
			// throws.
			int newInt = Random.Range (0, NextEvent.Length);
			// With three children the roll gives 0, 1 or 2, and only that one child is marked
			// complete and started. The others stay unstarted.
			NextEvent[newInt].Complate(this);
            NextEvent[newInt].StartEvent();
            return true;
		}
		
		public override void SkipEvent()
		{
			base.SkipEvent ();
			if (!CheckStartEvent ()) {
				return;
			}

			// The skip path visits all children, so branches that normal play would choose between
			// are all skipped.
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
