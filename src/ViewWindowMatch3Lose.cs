using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Loss dialog. Every way of closing it takes a life. Retry then restarts the level if any lives
/// remain, otherwise it returns to the location.
/// </summary>
public class ViewWindowMatch3Lose : WindowViewBase
{
    /// <summary>Ссылка на кнопку попробовать снова</summary>
    [Tooltip("Ссылка на кнопку попробовать снова")] [SerializeField]
    private Button m_ButtonRetry;

    /// <summary>Ссылка на текстовое поле номера уровня</summary>
    [Tooltip("Ссылка на текстовое поле номера уровня")] [SerializeField]
    private Text m_TextHeader;

    /// <summary>Ссылка на текстовое поле проиграша и отнимания жизни</summary>
    [Tooltip("Ссылка на текстовое поле проиграша и отнимания жизни")] [SerializeField]
    private Text m_TextLose;

    /// <summary>Ссылка на текстовое поле кнопки попробовать еще раз</summary>
    [Tooltip("Ссылка на текстовое поле кнопки попробовать еще раз")] [SerializeField]
    private Text m_TextRetryButton;

    [SerializeField] private Text m_TextLife;
    [SerializeField] private GameObject m_HeartUnlimitedGO;

    /// <summary>
    /// Старт
    /// </summary>
    public sealed override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        m_ButtonRetry.onClick.AddListener(PlayAgain);
    }

    /// <summary>
    /// Закрывает диалог
    /// </summary>
    public sealed override void Close()
    {
        // The close button and the back button both leave to the location; only the button plays
        // the click sound.
        PlaySound_ButtonClick();
        CloseDialogAndLoadLocation();
    }

    /// <summary>
    /// Закрытия диалога и загрузка локации
    /// </summary>
    private void CloseDialogAndLoadLocation()
    {
        // Subscribing after the push still works only if the deactivate event is raised later than
        // Push returns.
        CloseDialog();
        OnDeactivateWindowEvent += LoadLocationScene;
    }

    /// <summary>
    /// Событие возвращение на кнопку хардварная на андроиде
    /// </summary>
    public sealed override void OnAndroidBackButton()
    {
        CloseDialogAndLoadLocation();
    }

    /// <summary>
    /// Попробовать снова
    /// </summary>
    private void PlayAgain()
    {
        PlaySound_ButtonClick();
        CloseDialog();
        OnDeactivateWindowEvent += RestartLevelOrGoToLocation;
    }

    /// <summary>
    /// Закрытие диалога
    /// </summary>
    private void CloseDialog()
    {
        GameEventManager.Instance.CloseGameEventDialog();
        // The life is taken before RestartLevelOrGoToLocation checks life_count, so that check
        // sees the count after the loss.
        Match3Manager.Instance.RemoveLifeFromLose();
        
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Lose.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Загрузка сцены локации 
    /// </summary>
    private void LoadLocationScene()
    {
        OnDeactivateWindowEvent -= LoadLocationScene;
        Match3Manager.Instance.LoadLocationScene();
    }

    /// <summary>
    /// Перезагрузка уровня или идем на локацию
    /// </summary>
    private void RestartLevelOrGoToLocation()
    {
        OnDeactivateWindowEvent -= RestartLevelOrGoToLocation;
        // With zero lives left after the loss, the player goes to the location with the
        // no-more-lives window flagged instead of restarting.
        if (Profile.GetProfileModel.life_count > 0)
        {
            Match3Manager.Instance.SetGameState(State.RestartIntro);
        }
        else
        {
            GameManager.Instance.needShowWindowNoMoreLife = true;
            Match3Manager.Instance.LoadLocationScene();
        }
    }

    /// <summary>
    /// Воспроизводит звук при открытие окна
    /// </summary>
    protected sealed override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowOpenLose();
    }

    /// <summary>
    /// Событие при включение окна
    /// </summary>
    public sealed override void OnEnable()
    {
        base.OnEnable();
        GameEventManager.Instance.ShowGameEventDialog();
        m_TextHeader.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderM3LevelWithNumber(),false,Localization.IsIranStore());
        // Marathon points are reset whenever the loss window shows.
        Match3Manager.ResetMarathonPointsCount();
    }

    /// <summary>
    /// Воспроизведения звука нажатия кнопок
    /// </summary>
    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    /// <summary>
    /// Установка локализуемых данных
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        m_TextLose.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelM3Lose(),false,Localization.IsIranStore());
        m_TextRetryButton.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonRetry(),false,Localization.IsIranStore());

        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextLose.font = Localization.GetCurrentFont;
        m_TextRetryButton.font = Localization.GetCurrentFont;
        // m_TextLife only gets its font set here; its text is not set anywhere in this class.
        m_TextLife.font = Localization.GetCurrentFont;
    }
}
