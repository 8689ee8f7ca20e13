/*
 * Dialogue node that reparents one named object under another. It can snap the object to the new
 * parent's pose, then apply a local offset and rotation. The parent is the LocatioinManager's
 * transform when ParentName is "none". Otherwise it is the descendant of the named object whose
 * name matches RootName. StartEvent finds both transforms, and the coroutine makes the change
 * after the delay and finishes at once. SkipEvent repeats the same lookup and changes with no
 * delay, so the scene ends in the same state.
 */
using UnityEngine;
using System.Collections;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		public class EventLinkChildToParent : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;

					public string ParentName;
					public string RootName;
					public string ChildName;

					public bool MoveToRootPosition;
					public bool NeedDisplace;
					public Vector3 Offset;

					public bool NeeRotate;
					public Vector3 Rotation;
					
					/// <summary>
					/// Set in StartEvent or SkipEvent and read by the coroutine, so they hold the
					/// last pair that was looked up.
					/// </summary>
					Transform m_ParentTransform;
					Transform m_ChildTransform;
					
					public EventLinkChildToParent() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						if (string.IsNullOrEmpty(ParentName) || string.IsNullOrEmpty(RootName) || string.IsNullOrEmpty(ChildName)) return;
						// The literal "none" selects the location manager as parent. RootName must
						// still be non-empty but is then not used.
						if (ParentName == "none")
                            m_ParentTransform = GameManager.Instance.LocatioinManager.transform;
						else {
							m_ParentTransform = ObjectsManager.GetGameObjectFormLocation(ParentName).transform;
							// The returned array includes the named object's own transform. The
							// first entry named RootName wins, and if none matches, the named
							// object itself stays the parent.
							Transform[] array = m_ParentTransform.GetComponentsInChildren<Transform>();
							for (int i = 0; i < array.Length; i++) {
								if (array[i].name == RootName) {
									m_ParentTransform = array[i];
									break;
								}
							}
						}
						m_ChildTransform = ObjectsManager.GetGameObjectFormLocation(ChildName).transform;
						monoBehaviour.StartCoroutine(DoEvent());
						
					}

					/// <summary>
					/// This coroutine does not wait on NeedPausedEvent, so only the delay holds it
					/// back.
					/// </summary>
					IEnumerator DoEvent() {
						if (m_Delay > 0f) {
							yield return new WaitForSeconds(m_Delay);
						}	
						// Setting world position and rotation before SetParent, which keeps world
						// pose by default, puts the child exactly at the parent's pose once
						// linked.
						if (MoveToRootPosition) {
							m_ChildTransform.position = m_ParentTransform.position;
							m_ChildTransform.rotation = m_ParentTransform.rotation;
						}
						
						m_ChildTransform.SetParent(m_ParentTransform);
						// Offset and Rotation are set after parenting, so they are in the new
						// parent's local space. For example, Offset (0,1,0) puts the child one
						// unit along the parent's local up axis, scaled by the parent.
						if (NeedDisplace)
							m_ChildTransform.localPosition = Offset;
						if (NeeRotate)
							m_ChildTransform.localRotation = Quaternion.Euler(Rotation);

						FinishEvent();

						yield return null;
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

					public override void SkipEvent() {
						// Here the CheckStartEvent test comes before base.SkipEvent, so a node
						// that fails it skips nothing at all.
						if (!CheckStartEvent()) return;
						
						base.SkipEvent();
						
						if (string.IsNullOrEmpty(ParentName) || string.IsNullOrEmpty(RootName) || string.IsNullOrEmpty(ChildName)) return;

                        if (ParentName == "none")
                            m_ParentTransform = GameManager.Instance.LocatioinManager.transform;
						else {
							m_ParentTransform = ObjectsManager.GetGameObjectFormLocation(ParentName).transform;
							Transform[] array = m_ParentTransform.GetComponentsInChildren<Transform>();
							for (int i = 0; i < array.Length; i++) {
								if (array[i].name == RootName) {
									m_ParentTransform = array[i];
									break;
								}
							}
						}
						m_ChildTransform = ObjectsManager.GetGameObjectFormLocation(ChildName).transform;

						if (MoveToRootPosition) {
							m_ChildTransform.position = m_ParentTransform.position;
							m_ChildTransform.rotation = m_ParentTransform.rotation;
						}
						
						m_ChildTransform.SetParent(m_ParentTransform);
						if (NeedDisplace)
							m_ChildTransform.localPosition = Offset;
						if (NeeRotate)
							m_ChildTransform.localRotation = Quaternion.Euler(Rotation);
						
						foreach (DialogueNode cEvent in NextEvent) {
                            if (cEvent != null) {
								cEvent.Complate(this);
								cEvent.SkipEvent();
							}
						}
					}
				}
	}
}
