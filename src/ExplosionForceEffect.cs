using UnityEngine;

/// <summary>
/// Push on the pieces of one cell after a blast: an offset along the given direction, scaled by the
/// curve over the animation time.
/// </summary>
public class ExplosionForceEffect
{
	public GameBoardCell gameBoardCell;

	private float m_Distortion;
	private Vector3 m_Direction;
	private float m_AnimationTime;
	private AnimationCurve m_Curve;
	private float m_Time;

	public ExplosionForceEffect(GameBoardCell cell, float distortion, Vector3 direction, float animationTime, AnimationCurve curve)
	{
		gameBoardCell = cell;
		m_Distortion = distortion;
		m_Direction = direction.normalized;
		m_AnimationTime = animationTime;
		m_Curve = curve;
	}

	/// <summary>
	/// Advances by a frame; false once the effect is over.
	/// </summary>
	public bool Update()
	{
		m_Time += Time.deltaTime;
		return m_Time < m_AnimationTime;
	}

	public Vector3 GetExplosionForceEffect()
	{
		return m_Direction * (m_Distortion * m_Curve.Evaluate(Mathf.Clamp01(m_Time / m_AnimationTime)));
	}
}
