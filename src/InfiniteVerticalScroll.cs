/*
 * Vertical variant of InfiniteScroll: an item's size is its LayoutElement min height plus the
 * VerticalLayoutGroup spacing, and positions use y as it stands.
 */
using UnityEngine;

public class InfiniteVerticalScroll : InfiniteScroll
{
    protected override float GetSize(RectTransform item)
    {
        return item.GetComponent<UnityEngine.UI.LayoutElement>().minHeight + content.GetComponent<UnityEngine.UI.VerticalLayoutGroup>().spacing;
    }

    protected override float GetDimension(Vector2 vector)
    {
        return vector.y;
    }

    protected override Vector2 GetVector(float value)
    {
        return new Vector2(0, value);
    }

    /// <summary>
    /// Item position in view space: the item's local y plus the content's local y offset.
    /// </summary>
    protected override float GetPos(RectTransform item)
    {
        return item.localPosition.y + content.localPosition.y;
    }

    /// <summary>
    /// A sign of 1, since y is used without negation here.
    /// </summary>
    protected override int OneOrMinusOne()
    {
        return 1;
    }
}
