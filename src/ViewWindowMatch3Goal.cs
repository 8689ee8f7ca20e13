using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A row in the goal intro window. Its fields are public and set directly by the window.
/// </summary>
[Serializable]
public class ConditionMatch3GoalWindowUI
{
    /// <summary> Ссылка на игровой объект условия победы</summary>
    [Tooltip("Ссылка на игровой объект условия победы")] public GameObject conditionGameObject;

    /// <summary> Ссылка на рисунок условия победы</summary>
    [Tooltip("Ссылка на рисунок условия победы")] public Image imageCondition;

    /// <summary> Ссылка на текстовое поле условия победы</summary>
    [Tooltip("Ссылка на текстовое поле условия победы")] public Text textCondition;

    /// <summary>
    /// Установка шрифта локализации
    /// </summary>
    /// <param name="font">Ссылка на шрифт</param>
    public void SetFont(Font font)
    {
        textCondition.font = font;
    }
}

/// <summary>
/// Goal intro window. It closes on its own after TIME_SHOW_DIALOG seconds or earlier on a tap, and
/// on deactivation it moves the game to purchased-booster generation.
/// </summary>
public class ViewWindowMatch3Goal : ViewWindowMovesBase
{
    [SerializeField] private Button m_HideButton;

    /// <summary> Массив условий победы</summary>
    [Tooltip("Массив условий победы")] [SerializeField]
    private ConditionMatch3GoalWindowUI[] m_ConditionUI;

    /// <summary>
    /// This is true from enable until the first close, so a tap after closing cannot push the
    /// window a second time.
    /// </summary>
    private bool m_CanHideDialog = false;
    /// <summary>
    /// Counted in scaled time, so it would not finish while Time.timeScale is 0.
    /// </summary>
    private readonly float TIME_SHOW_DIALOG = 2f;

    /// <summary>
    /// Старт
    /// </summary>
    public override void Start()
    {
        base.Start();
        m_HideButton.onClick.AddListener(OnHideDialog);
    }

    /// <summary>
    /// Закрывает диалог
    /// </summary>
    private void OnHideDialog()
    {
        // This ignores taps after the window has already been closed by a tap or by the timer.
        if (m_CanHideDialog == false)
        {
            return;
        }

        m_CanHideDialog = false;
        // This passes a new enumerator that was never started, so the running timer is not matched
        // by it. Closing still relies on m_CanHideDialog and the pool deactivation.
        StopCoroutine(CloseDialogCoroutine());
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Goals.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Отображения диалога
    /// </summary>
    private void ShowDialog()
    {
        StartCoroutine(CloseDialogCoroutine());
    }

    /// <summary>
    /// Закрытия диалога с задержкой
    /// </summary>
    private IEnumerator CloseDialogCoroutine()
    {
        yield return new WaitForSeconds(TIME_SHOW_DIALOG);
        // The flag is cleared before pushing, so a tap arriving in the same frame is ignored.
        m_CanHideDialog = false;
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Goals.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Закрывает диалог
    /// </summary>
    public override void Close()
    {
    }

    /// <summary>
    /// Старт игры
    /// </summary>
    private void StartGame()
    {
        // Unsubscribing here keeps the handler from piling up, since OnEnable subscribes it again
        // on every show.
        OnDeactivateWindowEvent -= StartGame;
        Match3Manager.Instance.SetGameState(State.GeneratePurchasedBooster);
    }

    /// <summary>
    /// Воспроизведение звука перед показом окна
    /// </summary>
    protected sealed override void PlaySound_ShowWindow()
    {
        WrapperUISound.Instance.PlaySound_ShowWindowGoal();
    }

    /// <summary>
    /// Воспроизводит звук при закрытие окна
    /// </summary>
    protected sealed override void PlaySound_CloseWindow()
    {
        WrapperUISound.Instance.PlaySound_PopupClose();
    }

    /// <summary>
    /// Воспроизводит звук при открытие окна
    /// </summary>
    protected sealed override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_PopupOpen();
    }

    /// <summary>
    /// Событие при включение окна
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();

        // Each show re-arms the tap-to-close.
        m_CanHideDialog = true;
        OnDeactivateWindowEvent += StartGame;
        OnShowWindowEvent += ShowDialog;

        for (int i = 0; i < m_ConditionUI.Length; i++)
        {
            m_ConditionUI[i].conditionGameObject.SetActive(false);
        }

        // This guard lets the window enable without a Match3Manager. In that case all rows stay
        // hidden.
        if (Match3Manager.Instance)
        {
            List<Match3VictoryCondition> serverCondition = Match3Manager.Instance.GetMatch3VictoryCondition();

            if (serverCondition != null)
            {
                // As in the exit window, the number of conditions must not exceed the number of
                // rows.
                for (int i = 0; i < serverCondition.Count; i++)
                {
                    m_ConditionUI[i].conditionGameObject.SetActive(true);
                    m_ConditionUI[i].imageCondition.sprite =
                        Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(serverCondition[i].Type);
                    m_ConditionUI[i].textCondition.SetTextAndWrap(
                        WrapperUILocalization.Instance.GetLabelM3IntroAndGoalVictoryCondition(
                            serverCondition[i].Type, serverCondition[i].NeedValue),false,Localization.IsIranStore());
                }
            }
        }
    }

    /// <summary>
    /// Установка локализуемых данных
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        for (int i = 0; i < m_ConditionUI.Length; i++)
        {
            m_ConditionUI[i].SetFont(Localization.GetCurrentFont);
        }
    }
}
