/*
 * Plays one sound effect and continues the dialogue chain only after the clip has had time to
 * finish. DoEvent waits for the delay and any pause, then picks the first enabled source in the
 * order world, UI, M3, string ID. It plays that sound and looks up the matching clip in
 * AudioManager's data to learn its length. SkipEvent plays nothing and just skips the children.
 */
using UnityEngine;
using AudioSystem;
using System.Collections;

namespace NodeInspector.DialogueNodes {
	public class EventPlaySound : DialogueNode
	{
		/// <summary>
		/// m_PlayWorld defaults to true and is checked first. The UI, M3 or string-ID sound plays
		/// only when the flags before it are all false.
		/// </summary>
		public eSoundsWorld m_WorldSound;
		public bool m_PlayWorld = true;

		public bool m_PlayUI;
		public eSoundsUI m_UISound;

		public bool m_PlayM3;
		public eSoundsM3 m_M3Sound;

		public bool m_PlayAny;
		public string m_SoundID;

		[TextArea(3,5)]
		public string Description;
		
		public EventPlaySound() : base() { }
		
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

			monoBehaviour.StartCoroutine(DoEvent());
		}
		
		IEnumerator DoEvent()
		{
			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}
			yield return new WaitWhile(() => NeedPausedEvent());
			

			AudioClip clip = null;

			if (m_PlayWorld)
			{
				AudioSystem.AudioPlayer.PlaySound(m_WorldSound);
				clip = AudioSystem.AudioManager.Instance.AudioData.GetClip(m_WorldSound);
			}
			else
			if (m_PlayUI)
			{
				AudioSystem.AudioPlayer.PlaySound(m_UISound);
				clip = AudioSystem.AudioManager.Instance.AudioData.GetClip(m_UISound);
			}
			else
			if (m_PlayM3)
			{
				AudioSystem.AudioPlayer.PlaySound(m_M3Sound);
				clip = AudioSystem.AudioManager.Instance.AudioData.GetClip(m_M3Sound);
			} else 
			if (!string.IsNullOrEmpty(m_SoundID))
			{
				AudioSystem.AudioPlayer.PlaySound(m_SoundID);
				clip = AudioSystem.AudioManager.Instance.AudioData.GetClip(m_SoundID);
			}

			// The wait uses the clip's length, so a 2.5 second clip holds the chain for 2.5
			// seconds. If no clip is found or no source is enabled, the chain continues without
			// waiting.
			if (clip != null)
				yield return new WaitForSeconds(clip.length);

			FinishEvent();

			yield return null;
		}
		
		public override bool FinishEvent() {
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

		public override void SkipEvent() {
			base.SkipEvent();
			if (!CheckStartEvent ()) {
				return;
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
