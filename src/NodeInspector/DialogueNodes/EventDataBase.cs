/*
 * Base for event-data assets: LoadFromAsset loads by name from Resources at
 * ScriptableObjects/EventsData/ plus m_Folder, which subclasses set first. A missing or
 * non-EventDataBase asset gives null.
 */
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    public abstract class EventDataBase : ScriptableObject
    {
        protected const string RESOURCES_FOLDER = "Assets/Resources/";
        protected const string PATH = "ScriptableObjects/EventsData/";
        protected const string EXTENSION = ".asset";

        protected string m_Folder = "Base/";

        public virtual EventDataBase LoadFromAsset(string eventName)
        {
            return Resources.Load(PATH + m_Folder + eventName) as EventDataBase;
        }

        public abstract void SaveToAsset(string eventName);
    }
}
