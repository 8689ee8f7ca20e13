/*
 * When all events finish, the object can be moved under another object found by name in the
 * location. It then receives a stored position and Euler rotation, in local or world space as
 * m_isLocal chooses.
 */
using UnityEngine;

public class ViewEventSetPositionRotationAtActionFinished : ViewEventBaseObjectController
{
    [SerializeField]
    private string m_ParentObjectName;
    [SerializeField]
    private Vector3 m_Position;
    [SerializeField]
    private Vector3 m_Rotation;
    [SerializeField]
    private bool m_isLocal;

    public ViewEventSetPositionRotationAtActionFinished()
        : base()
    { }

    public override void OnFinishAllEvent()
    {
        // An empty name skips reparenting, and so does a lookup that returns null; the stored pose
        // is applied in both cases.
        if (!string.IsNullOrEmpty(m_ParentObjectName))
        {
            GameObject parent = ObjectsManager.GetGameObjectFormLocation(m_ParentObjectName, false);
            if (parent != null)
            {
                transform.SetParent(parent.transform);
            }
        }

        if (m_isLocal)
        {
            // Local values are relative to the new parent when reparenting succeeded.
            transform.localPosition = m_Position;
            transform.localRotation = Quaternion.Euler(m_Rotation);
        }
        else
        {
            transform.position = m_Position;
            transform.rotation = Quaternion.Euler(m_Rotation);
        }
    }

}
