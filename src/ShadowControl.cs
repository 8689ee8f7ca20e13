/*
 * Each frame the object has moved, casts a ray downward up to m_MaxDistance against the chosen
 * layers. It places the shadow sprite on the nearest surface hit that is not this object, offset
 * by m_Bias along the surface normal and facing along it. The shadow fades and grows as that
 * distance rises from m_MinDistance to m_MaxDistance.
 */
using UnityEngine;

public class ShadowControl : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer m_Shadow;
    [SerializeField]
    private LayerMask m_RaycastAgainst;
    [SerializeField]
    private float m_Bias;
    [SerializeField]
    private float m_MaxDistance;
    [SerializeField]
    private float m_MinDistance;

    private Vector3 m_PreviousPosition;
    private Vector3 m_StartScale;

    void Start()
    {
        m_StartScale = m_Shadow.transform.localScale;
    }

    void Update()
    {
        // Raycasts only when the object moved since the last frame. m_PreviousPosition starts at
        // the zero vector, so the first frame casts unless the object sits at the origin.
        if (m_PreviousPosition != transform.position)
        {
            RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down, m_MaxDistance, m_RaycastAgainst);
            // RaycastAll returns hits in no set order, so they are sorted by distance to find the
            // nearest one.
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
            for (int x = 0; x < hits.Length; x++)
            {
                if (hits[x].collider.gameObject != gameObject)
                {
                    m_Shadow.transform.position = hits[x].point + hits[x].normal * m_Bias;
                    m_Shadow.transform.forward = hits[x].normal;

                    // val is 0 at m_MinDistance or closer and 1 at m_MaxDistance. With min 1, max
                    // 5 and a hit at 3, val is 0.5, so alpha is 0.5 and the scale is 1.5 times the
                    // start scale.
                    float val = Mathf.Clamp01(Mathf.InverseLerp(m_MinDistance, m_MaxDistance, hits[x].distance));
                    m_Shadow.color = new Color(1, 1, 1, 1 - val);
                    m_Shadow.transform.localScale = m_StartScale * (1 + val);
                    Debug.Log("distance: " + hits[x].distance + "; normalized: " + val);
                    break;
                }
            }
        }

        m_PreviousPosition = transform.position;
    }

}
