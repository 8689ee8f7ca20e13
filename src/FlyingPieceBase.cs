using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A pooled sprite that flies from a start to a finish transform along the path of its strategy
/// and runs CallBack on landing. Pieces flying to the UI draw on the GUI layer, each one above the
/// pieces already in flight, until ResetFlyingSortingOrder.
/// </summary>
public abstract class FlyingPieceBase : MonoBehaviour
{
	private static int FLYING_SORTING_ORDER = 0;

	protected IFlyingPieceStrategy m_Strategy;
	private Transform m_StartTransform;
	private Transform m_FinishTransform;
	private Transform m_Transform;
	private SpriteRenderer m_SpriteRenderer;
	private readonly List<GameObject> m_Trails = new List<GameObject>();

	public Transform Transform
	{
		get
		{
			if (m_Transform == null)
			{
				m_Transform = transform;
			}
			return m_Transform;
		}
	}

	public SpriteRenderer SpriteRenderer
	{
		get
		{
			if (m_SpriteRenderer == null)
			{
				m_SpriteRenderer = GetComponent<SpriteRenderer>();
			}
			return m_SpriteRenderer;
		}
	}

	public static void ResetFlyingSortingOrder()
	{
		FLYING_SORTING_ORDER = 0;
	}

	/// <summary>
	/// Puts the piece at the start, upright, at full size and opaque, since a pooled piece keeps
	/// the scale and fade of its last flight.
	/// </summary>
	public void Init(Transform startTransform, Transform finishTransform, bool isFlyToUI)
	{
		m_StartTransform = startTransform;
		m_FinishTransform = finishTransform;
		Transform.DOKill();
		SpriteRenderer.DOKill();
		Layer layer = isFlyToUI ? Layer.GUI : Layer.Effects;
		SpriteRenderer.sortingLayerName = layer.ToString();
		SpriteRenderer.sortingOrder = isFlyToUI ? ++FLYING_SORTING_ORDER : 0;
		Color color = SpriteRenderer.color;
		SpriteRenderer.color = new Color(color.r, color.g, color.b, 1f);
		Transform.position = new Vector3(m_StartTransform.position.x, m_StartTransform.position.y, Match3Manager.GetZPositionByLayer(layer.ToString()));
		Transform.localScale = Vector3.one;
		Transform.eulerAngles = Vector3.zero;
	}

	public void SetFlyingStrategy(IFlyingPieceStrategy strategy)
	{
		m_Strategy = strategy;
	}

	public void SetStartTransform(Transform startTransform)
	{
		m_StartTransform = startTransform;
	}

	public void SetFinishTransform(Transform finishTransform)
	{
		m_FinishTransform = finishTransform;
	}

	/// <summary>
	/// The pool parent sits at the origin, so the finish's world position is the local target of
	/// the strategies.
	/// </summary>
	public Vector3 GetFinishPosition()
	{
		return m_FinishTransform.position;
	}

	public float GetDistanceToFinish()
	{
		Vector3 finish = GetFinishPosition();
		return Vector2.Distance(new Vector2(Transform.position.x, Transform.position.y), new Vector2(finish.x, finish.y));
	}

	public virtual float GetFinishScale()
	{
		return 1f;
	}

	/// <summary>
	/// The trail follows the piece one sorting order below its sprite.
	/// </summary>
	protected void CreateTrail(GameObject trailPrefab)
	{
		if (trailPrefab == null)
		{
			return;
		}
		GameObject trail = SimplePool.Spawn(trailPrefab, Transform.position, Quaternion.identity, Transform);
		trail.transform.localPosition = Vector3.zero;
		foreach (Renderer trailRenderer in trail.GetComponentsInChildren<Renderer>())
		{
			trailRenderer.sortingLayerName = SpriteRenderer.sortingLayerName;
			trailRenderer.sortingOrder = SpriteRenderer.sortingOrder - 1;
		}
		foreach (ParticleSystem particle in trail.GetComponentsInChildren<ParticleSystem>())
		{
			particle.Play();
		}
		m_Trails.Add(trail);
	}

	protected void StopPlayEffects()
	{
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
		{
			particle.Stop();
		}
	}

	/// <summary>
	/// Trails still on the piece go back to the pool with it; a trail moved elsewhere (to fade out
	/// on its own) is left alone.
	/// </summary>
	protected void DestroyFlyingPiece()
	{
		StopAllCoroutines();
		Transform.DOKill();
		foreach (GameObject trail in m_Trails)
		{
			if (trail != null && trail.transform.parent == Transform)
			{
				trail.transform.SetParent(Match3Manager.Instance.GamePoolTransform);
				SimplePool.Despawn(trail);
			}
		}
		m_Trails.Clear();
		SimplePool.Despawn(gameObject);
	}

	protected abstract void CallBack();
}
