/*
 * Draws a lightning bolt from one board cell to a target item's cell and adds an aim effect. Init
 * parents the bolt to the source cell, sets its depth from its sorting layer, then turns and
 * stretches it along its x-axis to reach the target. The aim effect comes from SimplePool, and
 * Destoy stops that effect and returns the bolt to the pool, so it relies on Init having run.
 */
using UnityEngine;

public class Lightning : MonoBehaviour
{
    [Tooltip("Ссылка на спрайт молнии, необходимо для определения размеров молнии")]
    [SerializeField]
    private Sprite m_Lightning;

    private float m_WightLightning;

    private Transform m_Transform;
    private Transform m_SpriteRenderer;

    private Effects m_Effects;

    public void Init(GameBoardCell hostingCell, Item item)
    {
        // get width of lightning sprite
        m_WightLightning = m_Lightning.bounds.size.x;

        this.m_Transform = GetComponent<Transform>();
        this.m_Transform.SetParent(hostingCell.transform);
        // The z position is derived from the sprite's sorting layer so that depth matches the
        // layer order.
        this.m_Transform.localPosition = new Vector3(0, 0, Match3Manager.GetZPositionByLayer(GetComponent<SpriteRenderer>().sortingLayerName));
        this.m_Transform.localScale = Vector3.one;

        ShowLightning(hostingCell.transform.position, item);
    }

    private void ShowLightning(Vector3 initialPosition, Item item)
    {
        Vector3 finalPosition = item.HostingCell.transform.position;

        // Pointing the x-axis at the target makes the sprite's width run along the line between
        // the cells.
        this.m_Transform.right = Vector3.Normalize(finalPosition - initialPosition);

        float d = Vector3.Distance(initialPosition, finalPosition);
        // For example, cells 3 units apart with a sprite 1.5 units wide give an x scale of 2,
        // which stretches the bolt to cover the full distance.
        float scale = d / m_WightLightning; // Делим полученное расстояние на ширину спрайта
        this.m_Transform.localScale = new Vector3(scale, m_Transform.localScale.y, m_Transform.localScale.z);

        // show effect lightning aim
        GameObject effectLightningAim = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsLightningAimPrefab(),
                                                         Vector3.zero,
                                                         Quaternion.identity,
                                                         Match3Manager.Instance.GamePoolTransform);
        
        this.m_Effects = effectLightningAim.GetComponent<Effects>();
        this.m_Effects.Init(this.m_Transform, false, null);

        Vector3 position = m_Effects.transform.localPosition;        
        // Shifts the effect one sprite width along local x from where Init left it.
        m_Effects.transform.localPosition = new Vector3(position.x + m_WightLightning, position.y, 0);
    }

    public void Destoy()
    {
        // The effect is stopped first, with the pool transform, and only then is the bolt itself
        // despawned.
        m_Effects.Stop(Match3Manager.Instance.GamePoolTransform);
        SimplePool.Despawn(this.gameObject);
    }
}
