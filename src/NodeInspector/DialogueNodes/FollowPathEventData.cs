/*
 * Asset holding a DOTween path-following setup: waypoints, path type and mode, orientation,
 * easing, loop count, and duration or move speed. It also stores closed-path and head-up flags and
 * an optional look-at target by name or point. The properties wrap the fields one to one.
 * GetReversedCopy builds the return leg of a back-and-forth route, and loading reads from the
 * FollowPath subfolder.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    /// <summary>
    /// Data container for FollowPath event.
    /// It is based on ScriptableObject - so it can be easily reused by several events.
    /// </summary>
    [OneWay]
    [CreateAssetMenu(fileName = "New Path Data", menuName = "NodeInspector/Events/Paths Data")]
    [System.Serializable]
    public class FollowPathEventData : EventDataBase
    {
        [SerializeField]
        public float m_Duration;
        [SerializeField]
        public float m_MoveSpeed = -1f;
        [SerializeField]
        public int m_Loops = 1;
        [SerializeField]
        public bool m_BlockCurrentRotation = true;

        [SerializeField]
        public DG.Tweening.PathType m_PathType;

        [SerializeField]
        public PathMode m_PathMode;

        [SerializeField]
        public OrientType m_Orientation;

        /// <summary>
        /// Ordered points of the path; GetReversedCopy copies them in reverse order into a new
        /// list.
        /// </summary>
        [SerializeField]
        public List<Vector3> m_WayPoints;

        /// <summary>
        /// New assets start with OutCubic easing, an open path and head-up fixing on.
        /// </summary>
        [SerializeField]
        private Ease m_EasingType = Ease.OutCubic;

        [SerializeField]
        private bool m_IsClosed;

        [SerializeField]
        private bool m_FixHeadUp = true;

        [SerializeField]
        public string LookAtObjectName;

        [SerializeField]
        public Vector3 LookAtPoint;

        [SerializeField]
        public int Loops
        {
            get { return m_Loops; }
            set { m_Loops = value; }
        }

        [SerializeField]
        public float Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        [SerializeField]
        public float MoveSpeed
        {
            get { return m_MoveSpeed; }
            set { m_MoveSpeed = value; }
        }

        [SerializeField]
        public bool BlockCurrentRotation
        {
            get { return m_BlockCurrentRotation; }
            set { m_BlockCurrentRotation = value; }
        }

        [SerializeField]
        public DG.Tweening.PathType PathType
        {
            get { return m_PathType; }
            set { m_PathType = value; }
        }

        [SerializeField]
        public PathMode PathMode
        {
            get { return m_PathMode; }
            set { m_PathMode = value; }
        }

        [SerializeField]
        public OrientType Orientation
        {
            get { return m_Orientation; }
            set { m_Orientation = value; }
        }

        [SerializeField]
        public List<Vector3> WayPoints
        {
            get { return m_WayPoints; }
            set { m_WayPoints = value; }
        }

        public Ease EasingType
        {
            get { return m_EasingType; }
            set { m_EasingType = value; }
        }

        public bool IsClosed
        {
            get { return m_IsClosed; }
            set { m_IsClosed = value; }
        }

        public bool FixHeadUp
        {
            get { return m_FixHeadUp; }
            set { m_FixHeadUp = value; }
        }

        /// <summary>
        /// Reversing waypoints. Need for making trajectories
        /// with back and forth pathes.
        /// </summary>
        /// <returns></returns>
        public FollowPathEventData GetReversedCopy()
        {
            // Created with CreateInstance, so Unity registers it as a native object.
            var revData = ScriptableObject.CreateInstance<FollowPathEventData>();
            // Every setting that has a property is copied; LookAtObjectName and LookAtPoint have
            // none and keep their defaults in the copy.
            revData.Duration = Duration;
            revData.MoveSpeed = MoveSpeed;
            revData.BlockCurrentRotation = BlockCurrentRotation;
            revData.Loops = Loops;
            revData.EasingType = EasingType;
            revData.FixHeadUp = FixHeadUp;
            revData.IsClosed = IsClosed;
            revData.Orientation = Orientation;
            revData.PathMode = PathMode;
            revData.PathType = PathType;

            // A new list means later edits to either object's waypoints do not affect the other;
            // since Vector3 is a struct, each point is copied by value.
            revData.WayPoints = new List<Vector3>();
            // The loop runs down to index 0 inclusive, and WayPoints must not be null.
            for (int i = WayPoints.Count - 1; i >= 0; i--)
            {
                // Source points A, B, C give i = 2, 1, 0 and a copy holding C, B, A, so the same
                // settings run the route backwards.
                revData.WayPoints.Add(WayPoints[i]);
            }

            return revData;
        }

        /// <summary>
        /// Sets the subfolder so the base loader looks under
        /// ScriptableObjects/EventsData/FollowPath/ in Resources; this changes m_Folder on the
        /// calling instance.
        /// </summary>
        public override EventDataBase LoadFromAsset(string eventName)
        {
            m_Folder = "FollowPath/";
            return base.LoadFromAsset(eventName);
        }

        public override void SaveToAsset(string eventName)
        {
        }

    }
}
