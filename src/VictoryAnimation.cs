using DG.Tweening;
using UnityEngine;

/// <summary>
/// The letters of the victory word in the win window: hidden by Init, they pop in one after
/// another on Show, and Cancel puts them in place at once.
/// </summary>
public class VictoryAnimation : MonoBehaviour
{
	[SerializeField] private Transform[] m_Letters;
	[SerializeField] private float m_TimeLetter = 0.4f;
	[SerializeField] private float m_DelayBetweenLetters = 0.15f;

	public void Init()
	{
		for (int i = 0; i < m_Letters.Length; i++)
		{
			m_Letters[i].DOKill();
			m_Letters[i].localScale = Vector3.zero;
		}
	}

	public void Show()
	{
		for (int i = 0; i < m_Letters.Length; i++)
		{
			m_Letters[i].DOScale(1f, m_TimeLetter).SetDelay(i * m_DelayBetweenLetters).SetEase(Ease.OutBack);
		}
	}

	public void Cancel()
	{
		for (int i = 0; i < m_Letters.Length; i++)
		{
			m_Letters[i].DOKill();
			m_Letters[i].localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Seconds until the last letter is in place.
	/// </summary>
	public float GetTimeVictoryAnimation()
	{
		return m_TimeLetter + m_DelayBetweenLetters * System.Math.Max(0, m_Letters.Length - 1);
	}
}
