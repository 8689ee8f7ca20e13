/*
 * Dialogue node that looks up one named location object and, if its IInvokableFromAction component
 * is a CommonFishAI, sets its activity state to m_State. It then starts the next nodes
 * synchronously. There is no delay or pause wait, and SkipEvent passes the skip on without
 * changing any state.
 */
namespace NodeInspector.DialogueNodes
{
    using AI;

    public class EventEnableDisableAI : DialogueNode
    {
        public string ObjectName;

        public CommonFishAI.ActivityState m_State;

        /// <summary>
        /// Holds the object found by the last StartEvent; DoEvent reads it, so StartEvent must
        /// assign it first.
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

            // An empty name returns before FinishEvent, so next nodes are not started from this
            // node.
            if (string.IsNullOrEmpty(ObjectName))
                return;

            m_ObjectToInvoke = ObjectsManager.GetGameObjectFormLocation(ObjectName);

            DoEvent();
        }

        private void DoEvent()
        {

            // A missing object is not reported; the node still finishes and the chain continues.
            if (m_ObjectToInvoke != null)
            {
                var invokableFromAction = m_ObjectToInvoke.GetComponent<IInvokableFromAction>();
                if (invokableFromAction != null && invokableFromAction is CommonFishAI)


                    invokableFromAction.Invokeable(m_State);
            }

            FinishEvent();
        }

        private void DoCallback()
        {
            FinishEvent();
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
