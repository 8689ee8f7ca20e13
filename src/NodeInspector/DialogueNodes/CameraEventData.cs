/*
 * Asset holding camera settings for a node-inspector event: a flag to return to the default
 * camera, a field of view, a tween duration, a look-at target name with offset, and a position and
 * rotation. Position and rotation have no public properties and are reachable only through
 * serialization. Loading looks in the Cameras subfolder of the event-data resources.
 */
using DG.Tweening;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    /// <summary>
    /// Camera zoom data for NodeInspector events
    /// </summary>
    [CreateAssetMenu(fileName = "New Camera Zoom Data", menuName = "NodeInspector/Events/Camera Zoom Data")]
    public class CameraEventData : EventDataBase
    {
        [SerializeField]
        private bool m_SetDefaultCamera;

        [SerializeField]
        private float m_FOV;
        [SerializeField]
        private float m_Duration;

        [SerializeField]
        private string m_LookAtName;
        [SerializeField]
        private Vector3 m_LookAtOffset;

        [SerializeField]
        private Vector3 m_Position;
        [SerializeField]
        private Quaternion m_Rotation;

        public float FOV
        {
            get { return m_FOV; }
            set { m_FOV = value; }
        }

        public float Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        public string LookAtName
        {
            get { return m_LookAtName; }
            set { m_LookAtName = value; }
        }

        public Vector3 LookAtOffset
        {
            get { return m_LookAtOffset; }
            set { m_LookAtOffset = value; }
        }

        public bool SetDefaultCamera
        {
            get { return m_SetDefaultCamera; }
            set { m_SetDefaultCamera = value; }
        }

        /// <summary>
        /// Assigning the folder first makes the base loader read from
        /// ScriptableObjects/EventsData/Cameras/ under Resources; a missing or mismatched asset
        /// yields null.
        /// </summary>
        public override EventDataBase LoadFromAsset(string eventName)
        {
            m_Folder = "Cameras/";
            return base.LoadFromAsset(eventName);
        }

        public override void SaveToAsset(string eventName)
        {
            var data = CreateInstance<CameraEventData>();
            data.FOV = FOV;
            data.LookAtName = LookAtName;
            data.Duration = Duration;
        }
    }
}
