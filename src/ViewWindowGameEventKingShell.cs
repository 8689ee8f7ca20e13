/*
 * The panel reads the event's condition value once each time it is enabled, and on every frame it
 * rewrites the timer text and checks whether the event is still active. When the event has ended,
 * it pushes itself into the pool under its common-window name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// King Shells panel shown over the match-3 result windows while the event runs: the shells won so
/// far and the time left. It closes itself when the event ends.
/// </summary>
public class ViewWindowGameEventKingShell : WindowViewBase
{
	[SerializeField]
	private Text m_TextHeader;

	[SerializeField]
	private Text m_TextTooltip;

	[SerializeField]
	private Text m_TextProgress;

	[SerializeField]
	private Text m_TextTimer;

	public override void Start()
	{
		base.Start();

		// The close button is optional; without it, the panel closes on Escape or when the event
		// ends.
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(Close);
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Progress is read only here, so it stays the same while the panel is open.
		TextEx.SetTextAndWrap(m_TextProgress, GameEventManager.Instance.GetGameEventCondition(GameEventType.KING_SHELLS).ToString(), false, Localization.IsIranStore());
	}

	public override void Update()
	{
		base.Update();

		TextEx.SetTextAndWrap(m_TextTimer, GameEventManager.Instance.GetTimerText(GameEventType.KING_SHELLS), false, Localization.IsIranStore());

		// This check runs on every frame, but OnPush ignores repeat calls while the fade runs or
		// once the view is inactive.
		if (!GameEventManager.Instance.IsGameEventActive(GameEventType.KING_SHELLS))
		{
			Close();
		}
	}

	public override void Close()
	{
		// Pushing the view returns its controller if it has one, and otherwise the view itself.
		UnityPoolManager.Instance.Push(LoadWindowManager.eLoadCommonWindow.WindowGameEventKingShell.ToString(), this);
	}

	public override void SetLocalizationElements()
	{
		TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderEventKingShells(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(m_TextTooltip, WrapperUILocalization.Instance.GetLabelM3IntroKingShellTooltip(), false, Localization.IsIranStore());

		m_TextHeader.font = Localization.GetCurrentFont;
		m_TextTooltip.font = Localization.GetCurrentFont;
		m_TextProgress.font = Localization.GetCurrentFont;
		m_TextTimer.font = Localization.GetCurrentFont;
	}
}
