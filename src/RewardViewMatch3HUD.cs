using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shell on the HUD reward bar. It opens when the bar passes its percent.
/// </summary>
public class RewardViewMatch3HUD : MonoBehaviour
{
	[SerializeField] private Image m_ShellImage;
	private float m_Percent;
	private bool m_IsOpened;

	public void Init(Sprite closedSprite, float percent)
	{
		m_ShellImage.sprite = closedSprite;
		m_Percent = percent;
		m_IsOpened = false;
	}

	/// <summary>
	/// Opens the shell when the bar, moving from previousValue to currentValue (0 to 1), reaches its
	/// percent; true if it opened now.
	/// </summary>
	public bool TryOpenReward(float previousValue, float currentValue, Sprite openSprite, int index)
	{
		if (m_IsOpened || currentValue < m_Percent / ShellRewardManager.TOTAL_PERCENT_REWARD_PROGRESS)
		{
			return false;
		}
		m_IsOpened = true;
		m_ShellImage.sprite = openSprite;
		WrapperUISound.Instance.PlaySound_HUDRewardShell(index);
		return true;
	}
}
