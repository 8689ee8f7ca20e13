/*
 * Spins this transform about m_Axis in local space at m_Speed degrees per second, scaled by
 * deltaTime so the speed does not depend on frame rate.
 */
using UnityEngine;

public class SimpleRotator : MonoBehaviour
{
    Transform m_Transform;
    [SerializeField]
    Vector3 m_Axis;
    [SerializeField]
    float m_Speed;

    void Awake()
    {
        m_Transform = transform;
    }

    void Update()
    {
        m_Transform.Rotate(m_Axis, m_Speed * Time.deltaTime);
    }
}
