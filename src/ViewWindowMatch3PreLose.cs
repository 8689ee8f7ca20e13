/*
 * Shows the out-of-moves dialog of a match-3 level. On enable it fills the victory-condition rows,
 * the offered boosters and the continue price, and dims the continue button when the player's head
 * currency is below that price. Paying deducts the price and, once the window deactivates, buys
 * extra moves. Cancelling closes the window and, when the marathon point count is zero or below,
 * ends the level after deactivation. Each follow-up action is hooked to OnDeactivateWindowEvent
 * before the window is pushed back to the pool, and each handler removes itself so it runs once
 * per close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One victory-condition row: Init hides it, Show fills icon, label and counter and recolors both
/// texts, and SetFont swaps the font of both texts. ViewWindowMatch3PreLose.OnEnable calls Init on
/// every row, then writes the fields of the first rows directly instead of calling Show.
/// </summary>
[Serializable]
public class ConditionMatch3PreLoseWindowUI
{
    /// <summary>Ссылка на игровой объект условия победы</summary>
    [Tooltip("Ссылка на игровой объект условия победы")] [SerializeField]
    public GameObject conditionGameObject;

    /// <summary>Ссылка на рисунок условия победы</summary>
    [Tooltip("Ссылка на рисунок условия победы")] [SerializeField]
    public Image imageCondition;

    /// <summary>Ссылка на текстовое поле условия победы</summary>
    [Tooltip("Ссылка на текстовое поле условия победы")] [SerializeField]
    public Text textCondition;

    /// <summary>Ссылка на текстовое поле счетчика победы</summary>
    [Tooltip("Ссылка на текстовое поле счетчика победы")] [SerializeField]
    public Text textCounterCondition;

    /// <summary>
    /// Инициализация данных
    /// </summary>
    public void Init()
    {
        conditionGameObject.SetActive(false);
    }

    /// <summary>
    /// Отображения данных условия
    /// </summary>
    /// <param name="sprite">Спрайт изображения</param>
    /// <param name="aTextCondition">Текстовое поле условиия победы</param>
    /// <param name="aTextCounterCondition">Текстовое поле счетчика условия победы</param>
    /// <param name="useDefaultColor">Использоваиь дефолтный цвет</param>
    public void Show(Sprite sprite, string aTextCondition, string aTextCounterCondition, bool useDefaultColor)
    {
        conditionGameObject.SetActive(true);
        imageCondition.sprite = sprite;
        textCondition.SetTextAndWrap(aTextCondition,false,Localization.IsIranStore());
        textCounterCondition.SetTextAndWrap(aTextCounterCondition,false,Localization.IsIranStore());

        // Both branches set the same text color; only the outline differs, blue when
        // useDefaultColor is true and red otherwise.
        if (useDefaultColor)
        {
            SetTextColor(UIConstant.COLOR_RED_TEXT);
            SetOutlineColor(UIConstant.COLOR_BLUE_OUTLINE_FOR_WHITE_TEXT);
        }
        else
        {
            SetTextColor(UIConstant.COLOR_RED_TEXT);
            SetOutlineColor(UIConstant.COLOR_RED_OUTLINE_FOR_RED_TEXT);
        }
    }

    /// <summary>
    /// Уствновка цвета обводки инфы
    /// </summary>
    /// <param name="outlineColor">Цвет обводки</param>
    private void SetOutlineColor(Color outlineColor)
    {
        // The Outline component is optional on each text; a text without one just keeps its
        // current outline state and only gets the new text color from SetTextColor.
        Outline outlineText = textCondition.GetComponent<Outline>();
        if (outlineText != null)
        {
            outlineText.effectColor = outlineColor;
        }

        Outline outlineCounter = textCounterCondition.GetComponent<Outline>();
        if (outlineCounter != null)
        {
            outlineCounter.effectColor = outlineColor;
        }
    }

    /// <summary>
    /// Установка цвета текста инфы
    /// </summary>
    /// <param name="color">Цвет</param>
    private void SetTextColor(Color color)
    {
        textCondition.color = color;
        textCounterCondition.color = color;
    }

    /// <summary>
    /// Установка шрифта локализации
    /// </summary>
    /// <param name="font">Ссылка на шрифт</param>
    public void SetFont(Font font)
    {
        textCondition.font = font;
        textCounterCondition.font = font;
    }
}

/// <summary>
/// One slot for a booster offered with the extra moves; Init hides it and Show reveals it with the
/// sprite for the given booster type.
/// </summary>
[Serializable]
public class PurchaseBoosterPreLoseWindowUI
{
    /// <summary>Ссылка на игровой объект</summary>
    [Tooltip("Ссылка на игровой объект")] [SerializeField]
    public GameObject m_BoosterGameObject;

    /// <summary>Ссылка на рисунок бустера</summary>
    [Tooltip("Ссылка на рисунок бустера")] [SerializeField]
    public Image m_BoosterImage;

    /// <summary>
    /// Инициализация данных
    /// </summary>
    public void Init()
    {
        m_BoosterGameObject.SetActive(false);
    }

    /// <summary>
    /// Отображения данных условия
    /// </summary>
    /// <param name="type">Тип бустера</param>
    public void Show(eBooster type)
    {
        m_BoosterGameObject.SetActive(true);
        // The sprite is looked up through Match3Manager, so Show needs Match3Manager.Instance and
        // its GamePieceInstance to exist.
        m_BoosterImage.sprite = Match3Manager.Instance.GamePieceInstance.GetPurchaseComboFromOutOfMoves(type);
    }
}

public class ViewWindowMatch3PreLose : WindowViewBase
{
    /// <summary>Ссылка на кнопку играть</summary>
    [Tooltip("Ссылка на кнопку играть")] [SerializeField]
    private Button m_ButtonContinue;

    /// <summary>
    /// Wired to Close in Start, so this button takes the same cancel path as the optional close
    /// button.
    /// </summary>
    [SerializeField] private Button m_ButtonOk;

    /// <summary>Ссылка на текстовое поле номера уровня</summary>
    [Tooltip("Ссылка на текстовое поле номера уровня")] [SerializeField]
    private Text m_TextHeader;

    [SerializeField] private Text m_TextHeaderHard;
    
    [SerializeField]
    private GameObject m_HeaderHardGO;

    /// <summary>Ссылка на текстовое поле бустера ходов</summary>
    [Tooltip("Ссылка на текстовое поле бустера ходов")] [SerializeField]
    private Text m_TextMoveLimit;

    /// <summary>Ссылка на текстовое поле кнопки продолжить</summary>
    [Tooltip("Ссылка на текстовое поле кнопки продожить")] [SerializeField]
    private Text m_TextContinueButton;

    [SerializeField] private Text m_TextOkButton;

    /// <summary>Ссылка на текстовое поле цены покупки</summary>
    [Tooltip("Ссылка на текстовое поле цены покупки")] [SerializeField]
    private Text m_TextContinuePrice;
    /// <summary>
    /// Active only on three-step event levels, decided once in Start from LevelDescription.
    /// </summary>
    [SerializeField] private GameObject m_GameEventThreeStepsGO;
    [SerializeField] private Text m_TextGameEventThreeStepsInfo;

    /// <summary>Ссылка на покупаемые бустера</summary>
    [Tooltip("Ссылка на покупаемые бустера")] [SerializeField]
    private PurchaseBoosterPreLoseWindowUI[] m_Boosters;

    /// <summary>Ссылка на условия победы</summary>
    [Tooltip("Ссылка на условия победы")] [SerializeField]
    private ConditionMatch3PreLoseWindowUI[] m_ConditionUI;

    /// <summary>
    /// Цена за продолжения игры
    /// </summary>
    private int m_ContinuePrice;

    /// <summary>
    /// Показывается ли окно магазина
    /// </summary>
    private static bool IS_SHOW_SHOP_WINDOW = false;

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

        // Cancelling leads to ShowLose, which may end the level; only m_ButtonContinue leads to
        // buying moves.
        m_ButtonOk.onClick.AddListener(Close);

        m_ButtonContinue.onClick.AddListener(PurchaseContinue);
        m_GameEventThreeStepsGO.SetActive(LevelDescription.Instance.IsLevelGameEventThreeStep());
    }

    /// <summary>
    /// Закрывает диалог
    /// </summary>
    public sealed override void Close()
    {
        PlaySound_ButtonClick();
        ShowLose();
    }

    /// <summary>
    /// Событие возвращение на кнопку хардварная на андроиде
    /// </summary>
    public sealed override void OnAndroidBackButton()
    {
        ShowLose();
    }

    private void ShowLose()
    {
        // With marathon points above zero the window only closes and no lose handler is queued; at
        // zero or below the three-step progress is reset now and LoseGame runs after deactivation.
        if (Match3Manager.GameEventMarathonPointsCount <= 0)
        {
            Match3Manager.Instance.ResetGameEventThreeStepProgress();
            OnDeactivateWindowEvent += LoseGame;
        }

        // Clearing the static flag lets the next open of this window play its opening sound again.
        IS_SHOW_SHOP_WINDOW = false;
        CloseDialog();
    }
    
    /// <summary>
    /// Продолжить игру
    /// </summary>
    private void ContinueGame()
    {
        IS_SHOW_SHOP_WINDOW = false;
        // Subscribed before CloseDialog so StartGame is already attached when the pool push
        // deactivates the window.
        OnDeactivateWindowEvent += StartGame;
        CloseDialog();
    }

    /// <summary>
    /// Показать магазин
    /// </summary>
    private void ShowShop()
    {
        // Sets the static flag read by PlaySound_OpenWindow, so the next open of this window plays
        // no sound; nothing is queued on deactivation, so the game state is left as it is.
        IS_SHOW_SHOP_WINDOW = true;
        CloseDialog();
    }

    /// <summary>
    /// Покупка продолжения игры
    /// </summary>
    private void PurchaseContinue()
    {
        // When playing from the editor the price is neither checked nor charged.
        if (Match3Manager.Instance.IsPlayFromEditor)
        {
            ContinueGame();
            return;
        }

        // Example: price 900 and balance 1000 deduct 900, leaving 100, and continue; a balance of
        // 500 takes the shop path with a plain click sound and no charge.
        if (Profile.GetProfileModel.head_currency_count >= m_ContinuePrice)
        {
            PlaySound_ButtonPurchaseClick();
            Profile.EditHeadCurrencyCount(-m_ContinuePrice);
            ContinueGame();
        }
        else
        {
            PlaySound_ButtonClick();
            ShowShop();
        }
    }

    /// <summary>
    /// Закрытие диалога
    /// </summary>
    private void CloseDialog()
    {
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3PreLose.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Проиграть игру
    /// </summary>
    private void LoseGame()
    {
        // Removing the handler first keeps a later close of this pooled window from running it
        // again.
        OnDeactivateWindowEvent -= LoseGame;
        Lose();
    }
    
    public void Lose()
    {
        // Three-step event levels skip the Lose state: a life is taken and the location scene
        // loads directly; other levels hand over to the manager's Lose state.
        if (LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            Match3Manager.Instance.RemoveLifeFromLose();
            Match3Manager.Instance.LoadLocationScene();
        }
        else
        {
            Match3Manager.Instance.SetGameState(State.Lose);
        }
    }

    /// <summary>
    /// Старт игры
    /// </summary>
    private void StartGame()
    {
        // PurchaseMoveLimit runs only after deactivation, once the price has already been deducted
        // in PurchaseContinue.
        OnDeactivateWindowEvent -= StartGame;
        Match3Manager.Instance.PurchaseMoveLimit();
    }

    /// <summary>
    /// Воспроизводит звук при открытие окна
    /// </summary>
    protected sealed override void PlaySound_OpenWindow()
    {
        // Suppressed only while the static flag from ShowShop is set; ShowLose and ContinueGame
        // clear it.
        if (IS_SHOW_SHOP_WINDOW == false)
        {
            WrapperUISound.Instance.PlaySound_WindowOpenPreLose();
        }
    }

    /// <summary>
    /// Событие при включение окна
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();

        // Every row and booster slot is hidden first, so slots beyond the current data stay hidden
        // after reuse from the pool.
        for (int i = 0; i < m_ConditionUI.Length; i++)
        {
            m_ConditionUI[i].Init();
        }

        for (int i = 0; i < m_Boosters.Length; i++)
        {
            m_Boosters[i].Init();
        }

        List<Match3VictoryCondition> serverCondition = Match3Manager.Instance.GetMatch3VictoryCondition();

        m_TextGameEventThreeStepsInfo.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelM3LoseProgressAndLife(),false,Localization.IsIranStore());
        if (serverCondition != null)
        {
            // Row i is filled for condition i, so m_ConditionUI needs at least as many entries as
            // the server sends conditions.
            for (int i = 0; i < serverCondition.Count; i++)
            {
                m_ConditionUI[i].conditionGameObject.SetActive(true);
                m_ConditionUI[i].imageCondition.sprite =
                    Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(serverCondition[i].Type);
                m_ConditionUI[i].textCondition.SetTextAndWrap(
                    WrapperUILocalization.Instance.GetLabelM3PreLoseAndExitCondition(serverCondition[i].Type,
                        serverCondition[i].CurrentValue >= serverCondition[i].NeedValue),false,Localization.IsIranStore());
                // Example: CurrentValue 7 and NeedValue 10 show "7/10", and the label is chosen
                // with the met flag false; at 10 of 10 the flag is true.
                m_ConditionUI[i].textCounterCondition.SetTextAndWrap(
                    serverCondition[i].CurrentValue + "/" + serverCondition[i].NeedValue,false,Localization.IsIranStore());
            }
        }

        // Must run before the balance check below, because it sets m_ContinuePrice; before its
        // first run the field is zero.
        ShowAdditionMovePanel();

      
         // The hard-level header is shown only when the level difficulty is the hard type.
         m_HeaderHardGO.SetActive(LevelDescription.Instance.LevelDifficult==LevelDifficultType.LEVEL_DIFFICULT_HARD);
        

        // Button state is fixed here at enable time from the balance and price; it is not
        // refreshed while the window stays open.
        if (Profile.GetProfileModel.head_currency_count >= m_ContinuePrice)
        {
            m_ButtonContinue.interactable = true;
            m_TextContinueButton.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonContinue(),false,Localization.IsIranStore());
            // The parse result is ignored, and the parsed colors are written to the button image
            // and the price text.
            ColorUtility.TryParseHtmlString("#FFFFFFFF", out var btnColor);
            m_ButtonContinue.gameObject.GetComponent<Image>().color = btnColor;
            ColorUtility.TryParseHtmlString("#FFFFFFFF", out var textColor);
            m_TextContinuePrice.color = textColor;
        } 
        else
        {
            m_ButtonContinue.interactable = false;
            ColorUtility.TryParseHtmlString("#41B5FF92", out var btnColor);
            m_ButtonContinue.gameObject.GetComponent<Image>().color = btnColor;
            ColorUtility.TryParseHtmlString("#FF5454FF", out var textColor);
            m_TextContinuePrice.color = textColor;
        }
    }

    /// <summary>
    /// Показывает панель продолжения выйгрыша за окуп
    /// </summary>
    private void ShowAdditionMovePanel()
    {
        // Price, move limit and booster types all come from the same PurchaseOutOfMoves properties
        // object.
        PurchaseOutOfMovesProperties purchaseOutOfMoves = PurchaseOutOfMoves.GetPurchaseOutOfMoves();

        m_ContinuePrice = purchaseOutOfMoves.Price;
        m_TextContinuePrice.SetTextAndWrap(m_ContinuePrice.ToString(),false,Localization.IsIranStore());
        // Example: a MoveLimit of 5 displays "+5".
        m_TextMoveLimit.SetTextAndWrap("+" + purchaseOutOfMoves.MoveLimit,false,Localization.IsIranStore());

        // Slot i shows booster type i, so m_Boosters needs at least as many entries as there are
        // booster types.
        for (int i = 0; i < purchaseOutOfMoves.GetPurchaseOutOfMovesType().Length; i++)
        {
            m_Boosters[i].Show(purchaseOutOfMoves.GetPurchaseOutOfMovesType()[i]);
        }
    }

    /// <summary>
    /// Воспроизведения звука нажатия кнопок
    /// </summary>
    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    /// <summary>
    /// Воспроизведения звука нажатия кнопки покупки
    /// </summary>
    private void PlaySound_ButtonPurchaseClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClickPurchase();
    }

    /// <summary> Установка локализуемых данных </summary>
    public sealed override void SetLocalizationElements()
    {
        // Static captions are set here, while condition texts, price and move count are set in
        // OnEnable; every text also gets the current localization font.
        m_TextHeader.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderM3OutOfMoves(),false,Localization.IsIranStore());
        m_TextContinueButton.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonContinue(),false,Localization.IsIranStore());
         m_TextHeaderHard.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderHard(),false,Localization.IsIranStore());
        m_TextOkButton.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonCancel(),false,Localization.IsIranStore());

        m_TextHeader.font = Localization.GetCurrentFont;
         m_TextHeaderHard.font = Localization.GetCurrentFont;
        m_TextMoveLimit.font = Localization.GetCurrentFont;
        m_TextContinueButton.font = Localization.GetCurrentFont;
        m_TextContinuePrice.font = Localization.GetCurrentFont;
        m_TextGameEventThreeStepsInfo.font = Localization.GetCurrentFont;
        m_TextOkButton.font = Localization.GetCurrentFont;

        for (int i = 0; i < m_ConditionUI.Length; i++)
        {
            m_ConditionUI[i].SetFont(Localization.GetCurrentFont);
        }
    }
}
