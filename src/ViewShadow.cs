/*
 * Places a blob shadow sprite on the nearest surface below the object. Each frame a 0.1-radius
 * sphere is cast down from a point raised by m_RaycastOffsetOY, up to m_MaxDistance, against
 * m_RaycastAgainst. The closest hit on another object positions the sprite just off the surface,
 * facing the surface normal, and fades and shrinks it with height between m_MinDistance and
 * m_MaxDistance. If there is no such hit, the sprite is hidden.
 */
using UnityEngine;

public class ViewShadow : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer m_Shadow;

    [SerializeField]
    private LayerMask m_RaycastAgainst;

    [SerializeField]
    private float m_Bias;

    [SerializeField]
    private float m_RaycastOffsetOY;

    [SerializeField]
    private float m_ShadowAlphaFactor = 0.75f;

    [SerializeField]
    private float m_MaxDistance;

    [SerializeField]
    private float m_MinDistance;

    [SerializeField]
    private float m_SizeMultipler;

    [SerializeField]
    private bool m_InvertShadowDynamic;

    private Vector3 m_PreviousPosition;

    private Quaternion m_PreviousRotation;

    private Vector3 m_StartScale;

    private Color m_StartColor;


    private void Start()
    {
        // Baseline scale and color are taken once; each frame scales from them, so the changes do
        // not compound.
        m_StartScale = m_Shadow.transform.localScale;
        m_StartColor = m_Shadow.color;
    }

    /// <summary>
    /// Toggles both the sprite and this component, so a disabled shadow also stops casting.
    /// </summary>
    public void SetShadow(bool enable){
        m_Shadow.gameObject.SetActive(enable);
        this.enabled = enable;

    }

    private void Update()
    {
        RaycastHit[] hits = Physics.SphereCastAll(this.transform.position + new Vector3(0, m_RaycastOffsetOY, 0), 0.1f, Vector3.down, m_MaxDistance, m_RaycastAgainst);
        // SphereCastAll gives no set order, so the hits are sorted nearest first.
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
        bool disableAllHits = true;
        for (int i = 0; i < hits.Length; i++)
        {
            // The object's own collider is skipped. The nearest other hit is used.
            if (hits[i].collider.gameObject != this.gameObject)
            {
                IfNeedEnableShadow();
                
                // m_Bias lifts the sprite along the normal, off the surface.
                m_Shadow.transform.position = hits[i].point + hits[i].normal * m_Bias;
                m_Shadow.transform.forward = hits[i].normal;
                // The raise is subtracted back out: with min 0, max 2, offset 0.5 and hit distance
                // 1.5, distance01 is 0.5, halving alpha before m_ShadowAlphaFactor and halving
                // scale before m_SizeMultipler.
                float distance01 = Mathf.Clamp01(Mathf.InverseLerp(m_MinDistance, m_MaxDistance, hits[i].distance - m_RaycastOffsetOY));
                Color color = m_StartColor;
                color.a *= (1 - distance01) * m_ShadowAlphaFactor;
                m_Shadow.color = color;
                m_Shadow.transform.localScale = m_StartScale * (1 - distance01) * m_SizeMultipler;

                disableAllHits = false;
                break;
            }

            
        }

        if (disableAllHits)
        {
            IfNeedDisableShadow();
        }

        m_PreviousPosition = transform.position;
        m_PreviousRotation = transform.rotation;
    }

    private void IfNeedEnableShadow(){
        if (!m_Shadow.gameObject.activeSelf)
        {
            m_Shadow.gameObject.SetActive(true);
        }
    }

    private void IfNeedDisableShadow(){
        if (m_Shadow.gameObject.activeSelf)
        {
            m_Shadow.gameObject.SetActive(false);
        }
    }
}
