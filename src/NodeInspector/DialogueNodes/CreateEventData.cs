/*
 * Asset storing position, rotation and scale vectors for an object-creation event, with get/set
 * properties over each and loading from the Creates subfolder of the event-data resources.
 */
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    public class CreateEventData : EventDataBase
    {
        [SerializeField]
        private Vector3 m_Position;
        [SerializeField]
        private Vector3 m_Rotation;
        [SerializeField]
        private Vector3 m_Scale;

        public Vector3 Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        public Vector3 Rotation
        {
            get { return m_Rotation; }
            set { m_Rotation = value; }
        }

        public Vector3 Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        /// <summary>
        /// The folder is set before delegating, so the base loader resolves
        /// ScriptableObjects/EventsData/Creates/ plus eventName and returns null when no matching
        /// EventDataBase asset exists.
        /// </summary>
        public override EventDataBase LoadFromAsset(string eventName)
        {
            m_Folder = "Creates/";
            return base.LoadFromAsset(eventName);
        }

        public override void SaveToAsset(string eventName)
        {
            var data = CreateInstance<CreateEventData>();
            data.Position = Position;
            data.Rotation = Rotation;
            data.Scale = Scale;
        }
    }
}
