/*
 * Dialogue node that sends one named scene object along a path and moves the graph on when the
 * path completes. StartEvent finds the object by name through ObjectsManager. A coroutine then
 * waits out the delay and any pause, may play a world sound, and kills any DOTween tweens already
 * running on the object's transform. It then hands the transform, EventData and DoCallback to
 * PathManager.LaunchByPath. The successors start only when PathManager invokes DoCallback, which
 * leads into FinishEvent.
 */
using System.Collections;
using DG.Tweening;
using System;

using AudioSystem;

using UnityEngine;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		
		public class EventFollowPath : DialogueNode {

					public string ObjectName;
					/// <summary>
					/// Looked up again on each StartEvent. It may be null when the lookup finds
					/// nothing, which the tween check in the coroutine allows for.
					/// </summary>
					private GameObject m_ObjectToMove;

					public FollowPathEventData EventData;
					public eSoundsWorld m_WorldSound = eSoundsWorld.TA_W_Swim_01;
                    public bool PlaySound;
                    private Vector3 m_lastRotation;
                    [TextArea(3,5)]
                    public string Description;

                    public EventFollowPath() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						// Without a name or path data the node logs and returns before the
						// coroutine starts, so this node never starts its successors.
						if (String.IsNullOrEmpty(ObjectName) || EventData == null) {
							Debug.Log("Name not set or data is null " + ObjectName);
                            return;
						}
						m_ObjectToMove = ObjectsManager.GetGameObjectFormLocation(ObjectName);
						monoBehaviour.StartCoroutine(DoEvent());
                    }

					IEnumerator DoEvent() {
                        if (m_Delay > 0f)
                        {
                            yield return new WaitForSeconds(m_Delay);
                        }
                        
                        yield return new WaitWhile(()=> NeedPausedEvent());
						
						if (PlaySound)
                            AudioPlayer.PlaySound(m_WorldSound);

						// Killing the tweens already on the transform keeps an earlier path or
						// move from fighting the new path over the same position.
						if (m_ObjectToMove != null && DOTween.IsTweening(m_ObjectToMove.transform))
                        {
                            var tweens = DOTween.TweensByTarget(m_ObjectToMove.transform);
                            foreach (Tween tw in tweens)
                            	tw.Kill();
                        }
                        // If LaunchByPath throws, the exception is caught here and only logged,
                        // with Description identifying which node failed.
                        try
                        {
                            PathManager.LaunchByPath(m_ObjectToMove.transform, EventData, DoCallback);
                        }
                        catch (Exception)
                        {
                            Debug.LogError("Follow path " + this.Description);
                        }

                        yield return null;
					}

					void DoCallback() {
                      FinishEvent();
                    }

					/// <summary>
					/// Reached through DoCallback when the path ends. Returns false in every case.
					/// </summary>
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
