/*
 * Dialogue node that moves several named objects along their own paths at once and moves the graph
 * on only after every target has reported back. Each FollowPathMultipleData entry names an object,
 * a path, a swim animation and an optional sound. The coroutine counts completions in
 * m_CallbacksRecieved. Each path launched through PathManager calls DoCallback when done, and an
 * entry that is empty or whose object is not found calls it at once. So the count reaches
 * Targets.Length and FinishEvent fires. An object already running a tween with id "path" is queued
 * to start only after that tween completes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;


namespace NodeInspector
{
	namespace DialogueNodes
	{
		/// <summary>
		/// Per-target settings edited in the inspector. Reversed makes the launch use
		/// PathData.GetReversedCopy() in place of PathData.
		/// </summary>
		[Serializable]
		public class FollowPathMultipleData {
			
			public string Object;
			public PathData PathData;
			public eAnimatorTriggers SwimAnim;

			public AnimationEventData SwimAnimUnique;
			
			public bool Reversed;
            public bool PlaySound;
            /// <summary>
            /// Read only in Launch, so a target that first waits for an existing path tween does
            /// not play this sound.
            /// </summary>
            public AudioSystem.eSoundsWorld m_WorldSound = AudioSystem.eSoundsWorld.TA_W_Swim_01;
        }
		

		public class EventFollowPathMultiple : DialogueNode {
					
					public FollowPathMultipleData[] Targets;
					/// <summary>
					/// Set for each entry inside the loop and read by Launch. For this reason
					/// Launch takes only the index and must be called right after this field is set
					/// for that entry.
					/// </summary>
					private GameObject m_ObjectToMove;

					/// <summary>
					/// Reset to zero at the start of each run and compared with Targets.Length in
					/// DoCallback.
					/// </summary>
					private int m_CallbacksRecieved;

					[TextArea(3,5)]
					public string Description;
					
					public EventFollowPathMultiple() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						
						monoBehaviour.StartCoroutine(DoEvent());
                    }

					IEnumerator DoEvent() {
						// Even with no delay, one end of frame is awaited before any target is
						// handled.
						if (m_Delay > 0f) {
							yield return new WaitForSeconds(m_Delay);
						}
						else
							yield return new WaitForEndOfFrame();
						
						yield return new WaitWhile(()=> NeedPausedEvent());

						// Reset after the waits so this run counts from zero. For example, with
						// three targets the third DoCallback triggers FinishEvent.
						m_CallbacksRecieved = 0;

						for (int i = 0; i < Targets.Length; i++) {
							if (!String.IsNullOrEmpty(Targets[i].Object)) {
								m_ObjectToMove = ObjectsManager.GetGameObjectFormLocation(Targets[i].Object);
								if (m_ObjectToMove != null)
                                {
                                    if (DOTween.IsTweening(m_ObjectToMove.transform))
                                    {
                                        var tweens = DOTween.TweensByTarget(m_ObjectToMove.transform);
                                        var needToUse = false;
                                        foreach (Tween tw in tweens)
                                        {
                                            // Only a tween whose id is the string "path" causes
                                            // the wait. Other tweens on the transform keep running
                                            // and the new path launches at once.
                                            if ((string)tw.id == "path")
                                            {
                                                // The transform and the entry are passed in
                                                // explicitly because this coroutine resumes later,
                                                // after later loop iterations have overwritten
                                                // m_ObjectToMove.
                                                this.monoBehaviour.StartCoroutine(MoveAfterExistTweensEnds(tw, m_ObjectToMove.transform, Targets[i]));
                                                needToUse = true;
                                                break;
                                            }
                                        }

                                        if (!needToUse)
                                        Launch(i);
                                    }
                                    else
	                                    Launch(i);
	                            }
								else {
									Debug.Log("Can not find object " + Targets[i].Object + " in FollowPathMultiple event! Description: "+ Description);
                                    // A missing object still counts as one callback, so the node
                                    // can finish without it.
                                    DoCallback();
                                } 
							} else
                            {
								// An entry with no object name is counted the same way.
								DoCallback();
								Debug.Log("Empty field in FollowPathMultiple event! Description: " + Description);
							}
						}
                        yield return null;
                    }

                    void Launch(int i)
                    {
                        if (Targets[i].Reversed)
                            PathManager.LaunchByPath(m_ObjectToMove.transform, Targets[i].PathData.GetReversedCopy(), DoCallback);
                        else
                            PathManager.LaunchByPath(m_ObjectToMove.transform, Targets[i].PathData, DoCallback);

                        AnimationEventData.ApplyTo(Targets[i].SwimAnim, Targets[i].SwimAnimUnique, m_ObjectToMove);
                        if (Targets[i].PlaySound)
                            AudioSystem.AudioPlayer.PlaySound(Targets[i].m_WorldSound);
                    }

                    /// <summary>
                    /// Waits for the given tween to complete, then launches the entry's path and
                    /// animation on the transform passed in rather than on the shared field.
                    /// </summary>
                    IEnumerator MoveAfterExistTweensEnds(Tween tween, Transform transform, FollowPathMultipleData currentEventData)
                    {
                        yield return tween.WaitForCompletion();
                        if (currentEventData.Reversed)
                            PathManager.LaunchByPath(transform, currentEventData.PathData.GetReversedCopy(), DoCallback);
                        else
                            PathManager.LaunchByPath(transform, currentEventData.PathData, DoCallback);
                        AnimationEventData.ApplyTo(currentEventData.SwimAnim, currentEventData.SwimAnimUnique, transform.gameObject);
                    }

					/// <summary>
					/// Counts one finished target. The node finishes once the count reaches
					/// Targets.Length, for example on the second call when there are two targets.
					/// </summary>
					void DoCallback() {
						m_CallbacksRecieved++;
						if (m_CallbacksRecieved >= Targets.Length)
							FinishEvent();
					}

					public override bool FinishEvent() {
						foreach (DialogueNode cEvent in NextEvent) {
							if (cEvent != null) {
								cEvent.Complate(this);
								cEvent.StartEvent();
							}
						}
						
						return false;
					}

					public override void SkipEvent()
                    {
                        base.SkipEvent();
                        if (!CheckStartEvent())
                            return;
                        foreach (DialogueNode cEvent in NextEvent)
						{
							if (cEvent != null)
							{
								cEvent.Complate(this);
								cEvent.SkipEvent();
							}
						}
					}
				}
	}
}
