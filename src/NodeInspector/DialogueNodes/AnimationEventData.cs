/*
 * Describes one Animator parameter change as a reusable asset: its type, its name, and a value for
 * each of float, bool and int. It also applies either that change or a shared named trigger to a
 * GameObject's Animator. ApplyTo is static: callers pass a shared trigger choice plus an optional
 * asset, and the shared choice decides which one is used. Assets are loaded by name from the
 * Animators subfolder through the base class loader.
 */
using System;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    /// <summary>
    /// Animation data.
    /// </summary>
    [CreateAssetMenu(fileName = "new Animator Parameter Data", menuName = "NodeInspector/Events/Animator Parameter Data")]
    public class AnimationEventData : EventDataBase
    {
        /// <summary>
        /// Selects which of the three value fields ApplyTo reads; a Trigger type reads none of
        /// them.
        /// </summary>
        [SerializeField]
        private AnimatorParameterType m_ParameterType;
        [SerializeField]
        private string m_ParameterName;

        [SerializeField]
        private float m_FloatParameter;
        [SerializeField]
        private bool m_BooleanParameter;
        [SerializeField]
        private int m_IntegerParameter;

        public AnimatorParameterType ParameterType
        {
            get { return m_ParameterType; }
            set { m_ParameterType = value; }
        }

        public float FloatParameter
        {
            get { return m_FloatParameter; }
            set { m_FloatParameter = value; }
        }

        public bool BooleanParameter
        {
            get { return m_BooleanParameter; }
            set { m_BooleanParameter = value; }
        }

        public int IntegerParameter
        {
            get { return m_IntegerParameter; }
            set { m_IntegerParameter = value; }
        }

        public string ParameterName
        {
            get { return m_ParameterName; }
            set { m_ParameterName = value; }
        }

        /// <summary>
        /// Cases are checked in order. A null obj is logged and nothing else happens. Unique uses
        /// uniqueTrigger and logs an error if it is null. Any other value except None fires the
        /// trigger named after the enum member, so a member named X calls SetTrigger("X"). None
        /// only logs. The Animator used is the first one GetComponentInChildren finds on obj or its
        /// descendants.
        /// </summary>
        public static void ApplyTo(eAnimatorTriggers sharedTrigger, AnimationEventData uniqueTrigger, GameObject obj)
        {
            if (obj == null)
            {
                Debug.LogError("Trying to set animation for NULL!");
                return;
            }

            if (sharedTrigger == eAnimatorTriggers.Unique)
            {
                if (uniqueTrigger != null)
                {
                    // Each case sends the parameter name with the matching value field; a type
                    // value outside these four matches no case and changes nothing.
                    switch (uniqueTrigger.ParameterType)
                    {
                        case AnimatorParameterType.Boolean:
                            obj.GetComponentInChildren<Animator>().SetBool(uniqueTrigger.ParameterName, uniqueTrigger.BooleanParameter);
                            break;
                        case AnimatorParameterType.Trigger:
                            obj.GetComponentInChildren<Animator>().SetTrigger(uniqueTrigger.ParameterName);
                            break;
                        case AnimatorParameterType.Integer:
                            obj.GetComponentInChildren<Animator>().SetInteger(uniqueTrigger.ParameterName, uniqueTrigger.IntegerParameter);
                            break;
                        case AnimatorParameterType.Float:
                            obj.GetComponentInChildren<Animator>().SetFloat(uniqueTrigger.ParameterName, uniqueTrigger.FloatParameter);
                            break;
                    }
                }
                else
                {
                    Debug.LogError("Unique anim is not assigned!");
                }
            }
            else if (sharedTrigger != eAnimatorTriggers.None)
            {
                obj.GetComponentInChildren<Animator>().SetTrigger(sharedTrigger.ToString());
            }
            else
            {
                Debug.LogError("There is no anim ");
            }
        }

        /// <summary>
        /// Sets the subfolder before the base loader builds the path, so eventName "Intro" loads
        /// the Resources path ScriptableObjects/EventsData/Animators/Intro; the folder setting
        /// stays on this instance.
        /// </summary>
        public override EventDataBase LoadFromAsset(string eventName)
        {
            m_Folder = "Animators/";
            return base.LoadFromAsset(eventName);
        }

        public override void SaveToAsset(string eventName)
        {
            var data = CreateInstance<AnimationEventData>();
            data.BooleanParameter = BooleanParameter;
            data.FloatParameter = FloatParameter;
            data.IntegerParameter = IntegerParameter;
            data.ParameterType = ParameterType;
        }
    }
}
