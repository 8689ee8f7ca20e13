/*
 * Shows the goal-complete popup at the end of a match-3 level, credits its reward on enable, then
 * passes control to the next game state. In three-step event levels the reward row stays hidden
 * unless a path-target victory condition exists, which shows the path-target sprite and adds hard
 * currency. Other levels show the energy reward and add soft currency. Showing the window starts a
 * 1.5-second timer that returns it to the pool, the hide button can do so earlier, and
 * deactivation runs SetPreRewardState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowMatch3PreWin : ViewWindowMovesBase
{
    [SerializeField] private Text m_TextGoalComplete = null;
    [SerializeField] private Text m_TextReward = null;
    [SerializeField] private GameObject m_PathTargetGameObject = null;
    [SerializeField] private GameObject m_RewardEnergyGameObject = null;
    [SerializeField] private Image m_PathTargetImage = null;
    [SerializeField] private Button m_HideButton = null;
    [SerializeField] private GameObject m_RewardLayotGO = null;

    /// <summary>
    /// Set true on every enable and cleared by either close path, so a hide tap after the window
    /// has begun closing is ignored.
    /// </summary>
    private bool m_CanHideDialog = false;
    private readonly float TIME_SHOW_DIALOG = 1.5f;

    public override void Start()
    {
        base.Start();
        m_HideButton.onClick.AddListener(OnHideDialog);
    }

    private void OnHideDialog()
    {
        if (m_CanHideDialog)
        {
            // Cleared before the push so repeated taps return the window to the pool only once.
            m_CanHideDialog = false;
            StopCoroutine(CloseDialogCoroutine());
            UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3PreWin.ToString(), GetUnityPoolElement);
        }
    }

    private void ShowDialog()
    {
        // Removes itself because OnEnable subscribes it again on every enable, so the timer starts
        // once per showing.
        OnShowWindowEvent -= ShowDialog;
        StartCoroutine(CloseDialogCoroutine());
    }

    /// <summary>
    /// Waits TIME_SHOW_DIALOG (1.5 s) after the window is shown, then closes it through the pool
    /// without user input.
    /// </summary>
    private IEnumerator CloseDialogCoroutine()
    {
        yield return new WaitForSeconds(TIME_SHOW_DIALOG);
        m_CanHideDialog = false;
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3PreWin.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Left empty, so nothing happens here; the window leaves only through the pool pushes in
    /// OnHideDialog and CloseDialogCoroutine.
    /// </summary>
    public override void Close()
    {
    }

    /// <summary>
    /// Runs once per deactivation and unsubscribes itself. Event three-step levels go straight back
    /// to the location scene; otherwise the game enters PreReward when the tutorial manager reports
    /// a reward, or Win with the match-3 UI and board hidden.
    /// </summary>
    private void SetPreRewardState()
    {
        OnDeactivateWindowEvent -= SetPreRewardState;

        if (LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            Match3Manager.Instance.LoadLocationScene();
        }
        else
        {
            if (Match3TutorialManager.Instance.IsRewardAvailable())
            {
                Match3Manager.Instance.SetGameState(State.PreReward);
            }
            else
            {
                Match3Manager.Instance.SetGameState(State.Win);
                Match3Manager.Instance.HideMatch3UIAndGameBoard();
            }
        }
    }

    #region Sounds
    protected sealed override void PlaySound_ShowWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowShowPreWin();
    }

    protected sealed override void PlaySound_CloseWindow()
    {
        WrapperUISound.Instance.PlaySound_PopupClose();
    }

    protected sealed override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_PopupOpen();
    }
    #endregion Sounds

    public override void OnEnable()
    {
        base.OnEnable();
        m_CanHideDialog = true;

        OnDeactivateWindowEvent += SetPreRewardState;
        OnShowWindowEvent += ShowDialog;

        // Path-target art starts hidden in both branches and is switched on only when a matching
        // victory condition is found below.
        m_PathTargetGameObject.SetActive(false);

        if (LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            m_RewardLayotGO.SetActive(false);

            if (Match3Manager.Instance)
            {
                List<Match3VictoryCondition> IMatch3VictoryConditions = Match3Manager.Instance.GetMatch3VictoryCondition();

                if (IMatch3VictoryConditions != null)
                {
                    for (int i = 0; i < IMatch3VictoryConditions.Count; i++)
                    {
                        if (IMatch3VictoryConditions[i].Type == VictoryType.VICTORY_ITEM_PATH_TARGET)
                        {
                            m_PathTargetImage.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteItemPathTarget();
                            m_PathTargetGameObject.SetActive(true);
                            m_RewardEnergyGameObject.SetActive(false);
                            m_RewardLayotGO.SetActive(true);
                            TextEx.SetTextAndWrap(m_TextReward, WrapperUILocalization.Instance.GetLabelM3YourReward() + " ", false, Localization.IsIranStore());
                            // Runs inside the loop, so hard currency is added once for each
                            // path-target condition in the list; with none, the reward row stays
                            // hidden and nothing is credited.
                            Profile.EditHeadCurrencyCount(LocationRewardManager.MATCH3_HARD_CURRENCY_REWARD);
                        }
                    }
                }
            }
        }
        else
        {
            m_RewardLayotGO.SetActive(true);
            m_RewardEnergyGameObject.SetActive(true);
            TextEx.SetTextAndWrap(m_TextReward, $"{WrapperUILocalization.Instance.GetLabelM3YourReward()} {ShellRewardManager.REWARD_ENERGY_COUNT}", false, Localization.IsIranStore());
            // Energy is credited when the window is enabled, before the player sees or closes it.
            Profile.EditSoftCurrencyCount(ShellRewardManager.REWARD_ENERGY_COUNT, false);

            if (Match3Manager.Instance)
            {
                List<Match3VictoryCondition> IMatch3VictoryConditions = Match3Manager.Instance.GetMatch3VictoryCondition();

                if (IMatch3VictoryConditions != null)
                {
                    for (int i = 0; i < IMatch3VictoryConditions.Count; i++)
                    {
                        if (IMatch3VictoryConditions[i].Type == VictoryType.VICTORY_ITEM_PATH_TARGET)
                        {
                            m_PathTargetImage.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteItemPathTarget();
                            m_PathTargetGameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the goal text's content is set here; the reward text's content depends on the level
    /// type and is written in OnEnable, so just its font is set.
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextGoalComplete, WrapperUILocalization.Instance.GetLabelM3GoalsComplete(), false, Localization.IsIranStore());
        m_TextGoalComplete.font = Localization.GetCurrentFont;
        m_TextReward.font = Localization.GetCurrentFont;
    }
}
