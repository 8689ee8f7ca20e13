/*
 * A pooled visual that Init attaches to a parent and places at the parent's origin, using the z
 * depth of its sprite's sorting layer when a SpriteRenderer exists. DestroyGamePiece returns it to
 * SimplePool.
 */
using UnityEngine;
using UnityEngine.Events;

public class PathTargetShine : MonoBehaviour
{

    private Transform m_Transform;
    private SpriteRenderer m_SpriteRenderer;

    public void Init(Transform parent)
    {
        m_Transform = GetComponent<Transform>();
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        transform.SetParent(parent);
        if (m_SpriteRenderer)
        {
            m_Transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
        }
        else
        {
            m_Transform.localPosition = Vector3.zero;
        }
    }

    public void DestroyGamePiece()
    {
        SimplePool.Despawn(gameObject);
    }
}
