using UnityEngine;

/// <summary>
/// Endless list: the content's children form a loop. An item scrolled wholly out at the start goes
/// to the end and one scrolled back in at the start is fetched from the end; the content shifts by
/// one item each time, so the visible items stay where they are. Subclasses give the axis.
/// </summary>
public abstract class InfiniteScroll : MonoBehaviour
{
	[SerializeField]
	protected RectTransform content;

	private Vector3 m_LastContentPosition;

	protected abstract float GetSize(RectTransform item);
	protected abstract float GetDimension(Vector2 vector);
	protected abstract Vector2 GetVector(float value);
	protected abstract float GetPos(RectTransform item);
	protected abstract int OneOrMinusOne();

	private void Start()
	{
		m_LastContentPosition = content.localPosition;
	}

	private void LateUpdate()
	{
		if (content.childCount < 2)
		{
			return;
		}
		// Positive when the content moved towards the end of the list.
		float forward = GetDimension(content.localPosition - m_LastContentPosition) * OneOrMinusOne();
		RectTransform first = (RectTransform)content.GetChild(0);
		if (forward > 0 && GetPos(first) > GetSize(first))
		{
			first.SetAsLastSibling();
			content.localPosition -= (Vector3)GetVector(GetSize(first));
		}
		else if (forward < 0 && GetPos(first) < 0)
		{
			RectTransform last = (RectTransform)content.GetChild(content.childCount - 1);
			last.SetAsFirstSibling();
			content.localPosition += (Vector3)GetVector(GetSize(last));
		}
		m_LastContentPosition = content.localPosition;
	}
}
