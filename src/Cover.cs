using UnityEngine;

/// <summary>
/// Cover stacked on a piece (HostingContent): it takes the hits before the piece does, shows an
/// effect for each life lost and counts towards its goal when destroyed. The plain Cover is the
/// occupant cover that tile blocks spread onto items.
/// </summary>
public class Cover : GameBoardPiece
{
	protected Vector3 m_MovementTarget;

	protected GameBoardPiece HostingContent { get; set; }

	public virtual CoverType GetCoverType()
	{
		return CoverType.COVER_OCCUPANT;
	}

	/// <summary>
	/// The parent is the covered piece (or an editor cell, which holds no piece).
	/// </summary>
	public override void Init(int life = 1, Transform parent = null)
	{
		base.Init(life, parent);
		HostingContent = parent != null ? parent.GetComponent<GameBoardPiece>() : null;
		m_MovementTarget = m_Transform.localPosition;
		SetIsBlockedCover();
	}

	protected virtual void SetIsBlockedCover()
	{
	}

	public void ShowHintCantMove()
	{
		if (m_Animator != null)
		{
			m_Animator.SetTrigger("CantMove");
		}
	}

	protected override void OnLifeDowngrade()
	{
		GameObject effectPrefab = Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyCoverPrefab(GetCoverType(), LifeGameBoardPiece);
		if (effectPrefab != null)
		{
			SimplePool.Spawn(effectPrefab, Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform).GetComponent<Effects>().Init(m_Transform.parent);
		}
	}

	protected override void OnDestroyingGamePiece()
	{
		Match3Manager.Instance.AddVictoryCover(GetCoverType(), true, m_Transform, true);
		SimplePool.Despawn(gameObject);
	}
}
