/*
 * Applies one CommonFishAI activity state to several named location objects inside a coroutine,
 * after the node's delay, then starts the next nodes. Empty names and missing objects are logged
 * with the Description text, and the rest of the list is still handled. It does not wait on
 * NeedPausedEvent, and SkipEvent changes no state.
 */
namespace NodeInspector.DialogueNodes
{
    using System.Collections;
    using AI;

    public class EventEnableDisableAIMultiple : DialogueNode
    {
        public string[] Objects;

        public CommonFishAI.ActivityState m_State;

        /// <summary>
        /// Scratch reference overwritten on each loop pass; afterwards it holds the lookup result
        /// for the last non-empty name.
        /// </summary>
        UnityEngine.GameObject m_ObjectToInvoke;

        [UnityEngine.TextAreaAttribute(3, 5)]
        public string Description;

        public override void Init()
        {
            base.Init();
        }

        public override void EventUpdate(UnityEngine.GameObject actor, UnityEngine.GameObject opponent)
        { }

        public override void StartEvent()
        {
            if (!CheckStartEvent())
                return;

            monoBehaviour.StartCoroutine(DoEvent());
        }

        private IEnumerator DoEvent()
        {
            if (m_Delay > 0)
                yield return new UnityEngine.WaitForSeconds(m_Delay);

            // Each entry is handled on its own. With Objects {"A", "", "B"} and B missing, A
            // receives m_State, the empty entry logs one message and B logs another. FinishEvent
            // still runs once at the end.
            for (int i = 0; i < Objects.Length; i++)
            {
                if (!string.IsNullOrEmpty(Objects[i]))
                {
                    m_ObjectToInvoke = ObjectsManager.GetGameObjectFormLocation(Objects[i]);

                    if (m_ObjectToInvoke != null)
                    {
                        var invokableFromAction = m_ObjectToInvoke.GetComponent<IInvokableFromAction>();
                        if (invokableFromAction != null && invokableFromAction is CommonFishAI)
                            invokableFromAction.Invokeable(m_State);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("Can not find object " + Objects[i] + " in EnableDisableAI event! description: " + Description);
                    }
                }
                else
                {
                    UnityEngine.Debug.Log("Empty field in EnableDisableAI event! description: " + Description);
                }
            }

            FinishEvent();
            yield return null;
        }

        public override bool FinishEvent()
        {
            foreach (var node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.StartEvent();
                }
            }

            return false;
        }

        public override void SkipEvent()
        {
            base.SkipEvent();

            if (!CheckStartEvent())
                return;

            foreach (var node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.SkipEvent();
                }
            }
        }
    }
}
