/*
 * Shows the end-of-episode reward window and grants its rewards once the event chain finishes.
 * StartEvent rejects an unset EpisodeNumber and checks the execution mode: always, or single when
 * EventAllComplate allows this node type. If neither allows it, it just finishes. DoEvent hides
 * the skip button, builds the reward list for this location and episode, and fills and pops the
 * window. It defers reward collection to onFinishEventChain and records this node type as run.
 * Closing the window restores the skip button and continues the chain. SkipEvent queues the window
 * for after the chain instead of showing it.
 */
using System.Collections;
using Common;
using Model;
using UnityEngine;

namespace NodeInspector.DialogueNodes {
	public class EventRewardForEpisodesComplete : DialogueNode
	{
		[TextArea(3,5)]
		public string Description;
		
		/// <summary>
		/// -1 marks the episode as not set, and StartEvent refuses to run with it.
		/// </summary>
		public int EpisodeNumber = -1;
		
		public TypeOfEventExecution typeOfEventExecution = TypeOfEventExecution.single;
		
		public EventRewardForEpisodesComplete() : base() { }
		
		public override void Init()
		{
			base.Init();
		}
		
		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}
		
		public override void StartEvent()
		{
			if (!CheckStartEvent ()) {
				return;
			}

			if (EpisodeNumber == -1)
			{
				Debug.LogError("[StartEvent:EventRewardForEpisodesComplete]: EpisodeNumber cannot be -1!");
				return;
			}

			if ((typeOfEventExecution == TypeOfEventExecution.always) ||
			 (typeOfEventExecution == TypeOfEventExecution.single && EventAllComplate.IsItAllowedToRunThisEvent (GetType ()))) {
				monoBehaviour.StartCoroutine (DoEvent ());
			}
			else {
				// When the node may not run again, the chain still continues without showing the
				// window or granting rewards.
				FinishEvent();
			}
		}
			
		IEnumerator DoEvent()
		{
			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}
			
			// The skip button stays hidden while the window is open and is shown again by the
			// close handler below.
			ViewUIButtons.Instance.GetViewButtonSkip.HideButtonSkip();

			// The reward key is the location name plus "_0" plus the episode number. Episode 3 in
			// location X gives "X_03", and episode 12 gives "X_012".
			var rewardList =
				RewardEpisodeCompletedRequest.GetAllReward (GameManager.Instance.LocatioinManager.VievLocation.Location.ToString () + "_0" + EpisodeNumber);
			var _viewWindowEpisodeEnd = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowEpisodeEnd).GetViewWindow()
					as ViewWindowEpisodeEnd;
			
			_viewWindowEpisodeEnd.Init();
			_viewWindowEpisodeEnd.InitListBonus (rewardList);

			// The chain continues only when the player closes the window.
			_viewWindowEpisodeEnd.ViewWindowController.OnDeactivateWindowEvent += () =>
			{
				ViewUIButtons.Instance.GetViewButtonSkip.ShowButtonSkip();	
				FinishEvent ();
			};

			// Rewards are added to the profile when the whole chain finishes, not when the window
			// closes.
			EventAllComplate.onFinishEventChain += () =>
			{
				CollectReward(rewardList);
			};
			
			UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowEpisodeEnd);
			
			// The run is recorded right after the window is popped, before the player closes it.
			EventAllComplate.AddCompletedStandardEventExecution (GetType ());

			yield return null;
		}

		/// <summary>
		/// Adds each reward's count to the collectable named by reward_name in the profile.
		/// </summary>
		private void CollectReward(System.Collections.Generic.List<ModelRewardEpisodeCompleted> rewardList)
		{
			foreach (var reward in rewardList)
			{
				Profile.EditCountCollectables(reward.reward_name, reward.count);
			}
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
			// The skip path checks neither CheckStartEvent nor EpisodeNumber. Its children are
			// skipped whether or not the rewards are set up.
			if ((typeOfEventExecution == TypeOfEventExecution.always) ||
			    (typeOfEventExecution == TypeOfEventExecution.single && EventAllComplate.IsItAllowedToRunThisEvent(GetType())))
			{
				var rewardList =
					RewardEpisodeCompletedRequest.GetAllReward (GameManager.Instance.LocatioinManager.VievLocation.Location.ToString () + "_0" + EpisodeNumber);
				var _viewWindowEpisodeEnd = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowEpisodeEnd).GetViewWindow()
						as ViewWindowEpisodeEnd;
				
				_viewWindowEpisodeEnd.Init();
				_viewWindowEpisodeEnd.InitListBonus(rewardList);
				
				EventAllComplate.onFinishEventChain += () =>
				{
					CollectReward(rewardList);
				};

				// The window is queued instead of popped, so when skipping it appears only after
				// the chain. No close handler is added, and the skip button is left as it is.
				EventAllComplate.AddWindowForShowAfterTaskChain(LoadWindowManager.eWindowNameInLocation.WindowEpisodeEnd);
				EventAllComplate.AddCompletedStandardEventExecution (GetType ());
			}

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
