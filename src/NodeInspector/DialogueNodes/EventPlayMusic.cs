/*
 * Switches the looping background music to m_Music and continues the dialogue chain. Normal play
 * waits for the delay and any pause, starts the music, then starts the children. Skipping runs in
 * a coroutine because it may also wait for the delay. With IsAlwaysPlay it plays the music after
 * the delay. Otherwise it defers the music until the WindowSomeTimeLater window deactivates. It
 * then skips the children.
 */
using System.Collections;
using System.Collections.Generic;
using AudioSystem;
using UnityEngine;
using DialogueNodes;

namespace NodeInspector.DialogueNodes
{
	public class EventPlayMusic : DialogueNode
	{
		public AudioSystem.eMusic m_Music;
		[SerializeField]
		private SettingEventPlayMusic _settingEventPlayMusic;

		[TextArea(3, 5)] public string Description;

		public EventPlayMusic() : base()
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
			yield return new WaitWhile(() => NeedPausedEvent());
			
			// The music is started before the children run, so a later music node in the chain
			// replaces it.
			AudioSystem.AudioPlayer.PlayMusicLooped(m_Music);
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

		private IEnumerator DoSkipEvent()
		{
			if (_settingEventPlayMusic == SettingEventPlayMusic.IsAlwaysPlay)
			{
				if (m_Delay > 0)
				{
					yield return new WaitForSeconds(m_Delay);
				}
				AudioSystem.AudioPlayer.PlayMusicLooped(m_Music);
			}
			else
			{
				var viewWindowSomeTimeLater = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater);
				// A new handler is added on each skip and is never removed, so every later
				// deactivation of this window starts m_Music again.
				viewWindowSomeTimeLater.OnDeactivateWindowEvent += () =>
				{
					AudioSystem.AudioPlayer.PlayMusicLooped(m_Music);
				};
			}
			
			// Under IsAlwaysPlay the children are skipped only after the delay, because this loop
			// follows the wait.
			foreach (DialogueNode act in NextEvent)
			{
				if (act != null)
				{
					act.Complate(this);
					act.SkipEvent();
				}
			}
		}

		public override void SkipEvent()
		{
			base.SkipEvent();
			if (!CheckStartEvent())
			{
				return;
			}

			monoBehaviour.StartCoroutine(DoSkipEvent());
		}
	}
}
