/*
 * Drives the match-3 HUD: the move counter, the victory-condition counters, the three booster
 * buttons with their counts, the charged-booster fill bar and the shell reward progress slider.
 * Awake caches each booster button's Button, Canvas and CanvasGroup and subscribes to profile
 * booster-count changes; Start subscribes to Match3Manager events and prepares the fade panels;
 * Init then resets the view for the current level. Manager events push new values in, and two
 * coroutines animate the fill bar and the reward slider a fixed step per frame. Using a booster
 * dims everything but that button until the booster finishes or the game ends; every subscription
 * is removed in OnDestroy.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ViewMatch3HUD : MonoBehaviour
{
    /// <summary>
    /// Canvas sorting orders used by the booster dimming: ActivateBoosterFade drops the HUD and
    /// booster canvases to UI_SORTING_ORDER_BELOW (-2) and lifts only the chosen button back to
    /// this value (0), so it is drawn above the others.
    /// </summary>
    private readonly int UI_SORTING_ORDER_OVER = 0;
    /// <summary>
    /// Fill added to the charged-booster bar per frame; at 0.02 an empty bar needs about 50 frames
    /// to fill.
    /// </summary>
    private readonly float FILL_CHARGED_BOOSTER_STEP = 0.02f;
    private readonly float FILL_REWARD_PROGRESS_STEP = 0.02f;
    private readonly int UI_SORTING_ORDER_BELOW = -2;
    /// <summary>
    /// Seconds taken by the dimming panels to fade in or out when a booster is chosen or finished.
    /// </summary>
    private readonly float TIME_FADE_BOOSTER_PANEL = 1f;
    /// <summary>
    /// Public so other code can match the timing of the booster buttons fading out before the
    /// reward HUD appears.
    /// </summary>
    public static readonly float TIME_HIDE = 0.8f;
    public static readonly float TIME_UNHIDE = 0.8f;
    /// <summary>
    /// Reward percentages read once in Awake; OnEditRewardProgress uses both to bend the mapping
    /// from raw progress to slider position.
    /// </summary>
    private float m_PercentMoveLimitForReward_2;
    private float m_PercentMoveLimitForReward_3;

    #region UI Элементы
    [Tooltip("Ссылка на текстовое поле номера уровня")]
    [SerializeField]
    private Text m_LevelNumberText;

    [Tooltip("Ссылка на текстовое поле лимита ходов")]
    [SerializeField]
    private Text m_MoveLimitText;

    [Tooltip("Ссылка на рисунок заполнения заряжаемого бустера")]
    [SerializeField]
    private Image m_ChargeBoosterProgressBar;


    #region Бустеры
    [Tooltip("Ссылка на канвас HUD")]
    [SerializeField]
    private Canvas m_CanvasHUD;

    [Tooltip("Ссылка на бустер молоток")]
    [SerializeField]
    private GameObject m_BoosterButtonHummerGO;

    [SerializeField]
    private GameObject m_BoosterHummerCounter;

    [Tooltip("Ссылка на бустер обмена")]
    [SerializeField]
    private GameObject m_BoosterButtonChangeItemGO;

    [SerializeField]
    private GameObject m_BoosterChangeItemCounter;

    [Tooltip("Ссылка на бустер заряжаемого")]
    [SerializeField]
    private GameObject m_BoosterChargedButtonGO;

    [Tooltip("Ссылка на RectTransform заряжаемого")]
    [SerializeField]
    private RectTransform m_BoosterChargedRectTransform;

    [Tooltip("Ссылка на GameObject RewardHUD")]
    [SerializeField]
    private GameObject m_RewardHUDGameObject;
    #endregion
    #region Покупка бустеров
    #region Молоток
    [Tooltip("Ссылка на объект докупить молоток")]
    [SerializeField]
    private GameObject m_AddHummerBooster;

    [Tooltip("Ссылка на объект коунтера молотка")]
    [SerializeField]
    private GameObject m_HummerBoosterCounter;

    [Tooltip("Ссылка на тестое поле счетчик молотка")]
    [SerializeField]
    private Text m_BoosterTextHammer;
    #endregion

    #region Обмен
    [Tooltip("Ссылка на объект докупить бустер смены фишки")]
    [SerializeField]
    private GameObject m_AddChangeItemBooster;

    [Tooltip("Ссылка на объект коунтера смены айтемов")]
    [SerializeField]
    private GameObject m_ChangeItemBoosterCounter;

    [Tooltip("Ссылка на тестое поле счетчик обмена фишек")]
    [SerializeField]
    private Text m_BoosterTextChange;
    #endregion
    #endregion

    [Tooltip("Ссылка на фейд UI CanvasGroup")]
    [SerializeField]
    private CanvasGroup m_FadeUIPanel;

    [Tooltip("Ссылка на фейд бекраунда CanvasGroup")]
    [SerializeField]
    private CanvasGroup m_FadeBackgroundPanel;

    [Tooltip("Ссылка на кнопку настроек CanvasGroup")]
    [SerializeField]
    private CanvasGroup m_SettingsButtonFade;

    [Tooltip("Ссылка на CanvasGroup RewardHUD")]
    [SerializeField]
    private Slider m_RewardSlider;

    [Tooltip("Ссылка на спрайт закрытой ракушки")]
    [SerializeField]
    private Sprite m_RewardShellClosedSprite;

    [Tooltip("Ссылка на спрайт открытой ракушки")]
    [SerializeField]
    private Sprite m_RewardShellSprite;

    [SerializeField]
    private ParticleSystem m_RewardParticle;

    [SerializeField]
    private GameObject m_ParticleGO;

    [SerializeField]
    private ViewMatch3TritoCangrats m_Match3TritoCangrats;

    [SerializeField]
    private ViewMatch3ShrimpCongrats m_Match3ShrimpCongrats;

    [Tooltip("Черно белый материал для туторила")]
    [SerializeField]
    private Material m_UIM3TutorialGreyScale;

    [SerializeField]
    private GameObject m_Match3BigBossGO;

    [SerializeField]
    private Slider m_Match3BigBossSlider;

    [SerializeField]
    private Image m_Match3BigBossItemImage;

    [Tooltip("Массив ссылок на условия победы")]
    [SerializeField]
    private ConditionViewMatch3HUDUI[] m_ConditionUI;

    [Tooltip("Массив ссылок на условия победы")]
    [SerializeField]
    private RewardViewMatch3HUD[] m_RewardViewMatch3HUD;
    #endregion

    #region Переменные зарядки бустера
    /// <summary>
    /// Handle of the running fill animation, kept so a new charge can stop it before starting a
    /// fresh one from the current fill.
    /// </summary>
    private Coroutine m_FillChargeBoosterCoroutine;
    /// <summary>
    /// Non-null only while the reward slider is animating; IsRewardProgressFilling reports on it.
    /// </summary>
    private Coroutine m_FillRewardProgressCoroutine;
    #endregion

    #region private переменные
    /// <summary>
    /// Cached in Awake from the serialized GameObjects: the Canvas fields are the sorting-order
    /// targets of the dimming, and the CanvasGroup fields are the alpha targets of the fades.
    /// </summary>
    private Button m_BoosterButtonHummer;
    private Canvas m_BoosterButtonHummerCanvas;
    private CanvasGroup m_BoosterButtonHummerCanvasGroup;
    private Button m_BoosterButtonChangeItem;
    private Canvas m_BoosterButtonChangeItemCanvas;
    private CanvasGroup m_BoosterButtonChangeItemCanvasGroup;
    private Button m_BoosterChargedButton;
    private Canvas m_BoosterChargedButtonCanvas;
    private CanvasGroup m_BoosterChargedButtonCanvasGroup;
    private CanvasGroup m_RewardHUDCanvasGroup;

    /// <summary>
    /// Target fill of the charged-booster bar; it can go above 1, and each time the bar fills
    /// completely 1 is taken off it.
    /// </summary>
    private float m_TotalFillChargedBooster;
    /// <summary>
    /// Reward progress mapped to slider units, where 1 or more means the slider should be full.
    /// </summary>
    private float m_RewardProgress;
    #endregion

    #region Awake-Start
    /// <summary>
    /// Each booster GameObject must carry a Button, a Canvas and a CanvasGroup, since later code
    /// uses the cached components without null checks.
    /// </summary>
    private void Awake()
    {
        m_BoosterButtonHummer = m_BoosterButtonHummerGO.GetComponent<Button>();
        m_BoosterButtonHummerCanvas = m_BoosterButtonHummerGO.GetComponent<Canvas>();
        m_BoosterButtonHummerCanvasGroup = m_BoosterButtonHummerGO.GetComponent<CanvasGroup>();
        m_BoosterButtonChangeItem = m_BoosterButtonChangeItemGO.GetComponent<Button>();
        m_BoosterButtonChangeItemCanvas = m_BoosterButtonChangeItemGO.GetComponent<Canvas>();
        m_BoosterButtonChangeItemCanvasGroup = m_BoosterButtonChangeItemGO.GetComponent<CanvasGroup>();
        m_BoosterChargedButton = m_BoosterChargedButtonGO.GetComponent<Button>();
        m_BoosterChargedButtonCanvas = m_BoosterChargedButtonGO.GetComponent<Canvas>();
        m_BoosterChargedButtonCanvasGroup = m_BoosterChargedButtonGO.GetComponent<CanvasGroup>();

        m_BoosterButtonHummer.onClick.AddListener(OnBoosterHammerClick);
        m_BoosterButtonChangeItem.onClick.AddListener(OnBoosterChangeClick);
        m_BoosterChargedButton.onClick.AddListener(OnBoosterChargedClick);

        m_RewardHUDCanvasGroup = m_RewardHUDGameObject.GetComponent<CanvasGroup>();

        // Profile's event is static, so this subscription outlives the object unless
        // UnsibscribeFromAction removes it in OnDestroy.
        Profile.onEditCountBooster += OnEditCountBooster;

        m_PercentMoveLimitForReward_2 = RequestM3RewardProgressInfo.GetPercentRewardProgress_2();
        m_PercentMoveLimitForReward_3 = RequestM3RewardProgressInfo.GetPercentRewardProgress_3();
    }
    /// <summary>
    /// Ignores which booster changed and by how much; both counters are re-read from the profile.
    /// </summary>
    private void OnEditCountBooster(int count, eBooster eBooster)
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so this skips
        // callbacks that arrive after destruction or while the HUD is inactive.
        if (this != null && gameObject != null && gameObject.activeInHierarchy)
        {
            UpdateBoostersCount();
        }
    }
    public void OnDestroy()
    {
        UnsibscribeFromAction();
    }
    /// <summary>
    /// Needs Match3Manager.Instance to exist at this point.
    /// </summary>
    private void Start()
    {
        Match3Manager.Instance.OnEditMoveLimitAction += SetMoveLimit;
        Match3Manager.Instance.OnEditConditionAction += UpdateCondition;
        Match3Manager.Instance.OnBoosterCompleteAction += OnBoosterComplete;
        Match3Manager.Instance.OnEditChargeBoosterAction += OnEditChargedBooster;
        Match3Manager.Instance.OnEditRewardProgressAction += OnEditRewardProgress;
        Match3Manager.Instance.OnHideConditionAndShowRewardProgressAction += OnShowRewardProgress;
        Match3Manager.Instance.OnGameStateChangedAction += OnGameStateChanged;

        // Panels start fully transparent but active, so the later DOFade calls can animate their
        // alpha without first enabling them.
        m_FadeUIPanel.alpha = 0f;
        m_FadeBackgroundPanel.alpha = 0f;
        m_SettingsButtonFade.alpha = 0f;

        m_FadeUIPanel.gameObject.SetActive(true);
        m_FadeBackgroundPanel.gameObject.SetActive(true);
        m_SettingsButtonFade.gameObject.SetActive(true);

    }

    /// <summary>
    /// Public so the handlers can be detached before destruction; the manager handlers are removed
    /// only if the manager still exists, while the profile handler is always removed.
    /// </summary>
    public void UnsibscribeFromAction()
    {
        if (Match3Manager.Instance != null)
        {
            Match3Manager.Instance.OnEditMoveLimitAction -= SetMoveLimit;
            Match3Manager.Instance.OnEditConditionAction -= UpdateCondition;
            Match3Manager.Instance.OnBoosterCompleteAction -= OnBoosterComplete;
            Match3Manager.Instance.OnEditChargeBoosterAction -= OnEditChargedBooster;
            Match3Manager.Instance.OnEditRewardProgressAction -= OnEditRewardProgress;
            Match3Manager.Instance.OnHideConditionAndShowRewardProgressAction -= OnShowRewardProgress;
            Match3Manager.Instance.OnGameStateChangedAction -= OnGameStateChanged;
        }
        Profile.onEditCountBooster -= OnEditCountBooster;
    }
    #endregion

    /// <summary>
    /// Resets the HUD for a level: every condition slot is hidden and reset, then one slot per
    /// victory condition is filled, so m_ConditionUI needs at least as many entries as the level
    /// has conditions.
    /// </summary>
    public void Init()
    {
        for (int index = 0; index < m_ConditionUI.Length; index++)
        {
            m_ConditionUI[index].conditionGameObject.SetActive(false);
            m_ConditionUI[index].Reset();
        }

        m_RewardHUDGameObject.SetActive(false);
        ResetBoosterButton();
        ResetChargedBooster();

        // Fourth argument is Localization.IsIranStore() here and in every other text call, so all
        // HUD texts are wrapped the same way for that store.
        TextEx.SetTextAndWrap(m_LevelNumberText, WrapperUILocalization.Instance.GetHeaderM3LevelShortWithNumber(), false,Localization.IsIranStore());

        if (Match3Manager.Instance)
        {
            var VictoryCondition = Match3Manager.Instance.GetMatch3VictoryCondition();
            if (VictoryCondition != null)
            {
                // Starting move count comes from the level description, not from the manager's
                // event.
                SetMoveLimit(LevelDescription.Instance.MoveLimit);
                for (int index = 0; index < VictoryCondition.Count; index++)
                {
                    m_ConditionUI[index].Type = VictoryCondition[index].Type;
                    // Activation must precede UpdateCondition, because UpdateCondition only writes
                    // to slots that are active in the hierarchy.
                    m_ConditionUI[index].conditionGameObject.SetActive(true);
                    m_ConditionUI[index].imageCondition.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryCondition[index].Type);
                    // Called with the condition's current value, often 0, which shows "0/need"
                    // without a sound, since sounds need a non-zero value.
                    UpdateCondition(VictoryCondition[index].Type, VictoryCondition[index].CurrentValue, VictoryCondition[index].NeedValue);
                }
            }
            UpdateBoostersCount();
        }

        // Boss panel stays hidden until TryInitBigBossUI finds a boss block.
        m_Match3BigBossGO.SetActive(false);
    }

    /// <summary>
    /// Alpha is restored to 1 because HideBoosterButtonAndShowRewardHUD fades these buttons to 0 at
    /// the end of a level.
    /// </summary>
    private void ResetBoosterButton()
    {
        m_BoosterButtonHummerCanvasGroup.alpha = 1f;
        m_BoosterButtonChangeItemCanvasGroup.alpha = 1f;
        m_BoosterChargedButtonCanvasGroup.alpha = 1f;
        m_BoosterButtonHummerGO.SetActive(true);
        m_BoosterButtonChangeItemGO.SetActive(true);
        m_BoosterChargedButtonGO.SetActive(true);

        // Tutorial state decides availability; the hammer and change buttons also hide their
        // counters when unavailable, while the charged button has no counter.
        SetInteractibleAndColor(m_BoosterButtonHummerGO, m_BoosterButtonHummer, Match3TutorialManager.Instance.IsBoosterHummerAvailable());
        m_BoosterHummerCounter.SetActive(Match3TutorialManager.Instance.IsBoosterHummerAvailable());
        
        SetInteractibleAndColor(m_BoosterButtonChangeItemGO, m_BoosterButtonChangeItem, Match3TutorialManager.Instance.IsBoosterChangeItemAvailable());
        m_BoosterChangeItemCounter.SetActive(Match3TutorialManager.Instance.IsBoosterChangeItemAvailable());

        SetInteractibleAndColor(m_BoosterChargedButtonGO, m_BoosterChargedButton, Match3TutorialManager.Instance.IsBoosterChargedAvailable());
    }

    /// <summary>
    /// Sets interactable either way, but swaps materials only when the button is unavailable: every
    /// active Image and Text under the button then gets the greyscale tutorial material.
    /// </summary>
    private void SetInteractibleAndColor(GameObject buttonGO, Button button, bool isAvailible)
    {
        button.interactable = isAvailible;
        Material mat = isAvailible ? null : m_UIM3TutorialGreyScale;
        if(!isAvailible)
        {
            Image[] imgs = buttonGO.GetComponentsInChildren<Image>();
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].material = mat;
            }
            Text[] texts = buttonGO.GetComponentsInChildren<Text>();
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].material = mat;
            }
        }
        
    }

    private void SetMoveLimit(int limit)
    {
        // Negative limits show as 0, so -1 moves left displays "0".
        limit = limit >= 0 ? limit : 0;
        TextEx.SetTextAndWrap(m_MoveLimitText, limit.ToString(), false,Localization.IsIranStore());
    }

    /// <summary>
    /// Updates every active slot whose type matches; the text shows "current/need", for example
    /// "3/10".
    /// </summary>
    private void UpdateCondition(VictoryType type, int currentValue, int needValue)
    {
        for (int index = 0; index < m_ConditionUI.Length; index++)
        {
            if (m_ConditionUI[index].conditionGameObject.activeInHierarchy == true && m_ConditionUI[index].Type == type)
            {
                // A sound plays only for partial progress: 3/10 plays one, while 0/10 from Init
                // and 10/10 do not. Types in neither list below play nothing.
                if (currentValue != 0 && currentValue < needValue)
                {
                    if (type == VictoryType.VICTORY_ITEM ||
                        type == VictoryType.VICTORY_ITEM_2 ||
                        type == VictoryType.VICTORY_ITEM_3 ||
                        type == VictoryType.VICTORY_ITEM_4 ||
                        type == VictoryType.VICTORY_ITEM_5 ||
                        type == VictoryType.VICTORY_ITEM_6 ||
                        type == VictoryType.VICTORY_ITEM_TRASH ||
                        type == VictoryType.VICTORY_CAGE ||
                        type == VictoryType.VICTORY_MARK ||
                        type == VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR ||
                        type == VictoryType.VICTORY_COVER_TRAVELER ||
                        type == VictoryType.VICTORY_BLOCK_GROW_COLOR)
                    {
                        WrapperMatch3Sound.Instance.PlaySound_SimpleItemReachedHUDGoal();
                    }
                    else if (type == VictoryType.VICTORY_INGREDIENT_1 ||
                        type == VictoryType.VICTORY_INGREDIENT_2 ||
                        type == VictoryType.VICTORY_INGREDIENT_3 ||
                        type == VictoryType.VICTORY_ITEM_GOLD ||
                        type == VictoryType.VICTORY_ITEM_PATH_TARGET ||
                        type == VictoryType.VICTORY_TREASURE ||
                        type == VictoryType.VICTORY_BLOCK_ROTATION ||
                        type == VictoryType.VICTORY_BIG_BOSS)
                    {
                        WrapperMatch3Sound.Instance.PlaySound_GamePieceReachedHUDGoal();
                    }
                }
                TextEx.SetTextAndWrap(m_ConditionUI[index].textCondition, currentValue + "/" + needValue, false,Localization.IsIranStore());

                // Occupant goals replace the "current/need" text just written with the needed
                // value alone.
                if(type == VictoryType.VICTORY_OCCUPANT || type == VictoryType.VICTORY_TILE_OCCUPANT_COVER)
                {
                    TextEx.SetTextAndWrap(m_ConditionUI[index].textCondition, needValue.ToString(), false, Localization.IsIranStore());
                }

                // Completion needs exact equality, so 10/10 calls ConditionComplete and 11/10 does
                // not.
                if (currentValue == needValue)
                {
                    m_ConditionUI[index].ConditionComplete();
                }
            }
        }
    }

    #region Бустеры
    /// <summary>
    /// Works only in playing or tutorial state. With hammers left it dims the HUD around this
    /// button and enters the hammer state; with none it switches to the purchase state and opens
    /// the shop.
    /// </summary>
    private void OnBoosterHammerClick()
    {
        if (Match3Manager.Instance.IsPlayingState || Match3Manager.Instance.IsTutorialState)
        {
            PlaySound_ButtonClick();
            if (GetBoosterHummerCount() > 0)
            {
                ActivateBoosterFade(m_BoosterButtonHummerCanvas);
                Match3Manager.Instance.SetGameState(State.BoosterHammer);
            }
            else
            {
                Match3Manager.Instance.SetGameState(State.PurchaseBoosters);

                // Shop window is popped from the pool first and its view is then fetched to
                // register a close callback.
                UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowShop.ToString());
                ViewWindowShop viewWindow = UnityPoolManager.Instance.
                                                            GetBaseWindowObject<ViewWindowControllerBase>(
                                                                                LoadWindowManager.eLoadCommonWindow.WindowShop).GetViewWindow() as ViewWindowShop;
                // When the shop closes, the manager is told to leave the purchase state.
                viewWindow.AddOnDeactivateWindowEvent(() =>
                {
                    Match3Manager.Instance.CloseMatch3PurchaseBoosterWindow();
                });
            }
        }
    }
    
    /// <summary>
    /// Same flow as the hammer click, using the change-item count, canvas and state.
    /// </summary>
    private void OnBoosterChangeClick()
    {
        if (Match3Manager.Instance.IsPlayingState || Match3Manager.Instance.IsTutorialState)
        {
            PlaySound_ButtonClick();
            if (GetBoosterChangeItemCount() > 0)
            {
                ActivateBoosterFade(m_BoosterButtonChangeItemCanvas);
                Match3Manager.Instance.SetGameState(State.BoosterChange);
            }
            else
            {
                Match3Manager.Instance.SetGameState(State.PurchaseBoosters);
                UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowShop.ToString());

                ViewWindowShop viewWindow = UnityPoolManager.Instance.
                                                            GetBaseWindowObject<ViewWindowControllerBase>(
                                                                                LoadWindowManager.eLoadCommonWindow.WindowShop).GetViewWindow() as ViewWindowShop;

                viewWindow.AddOnDeactivateWindowEvent(() =>
                {
                    Match3Manager.Instance.CloseMatch3PurchaseBoosterWindow();
                });
            }
        }
    }
    
    /// <summary>
    /// Unlike the other boosters this one responds only in playing state, not tutorial; the window
    /// is anchored at the button's position and is not opened a second time while shown.
    /// </summary>
    private void OnBoosterChargedClick()
    {
        if (Match3Manager.Instance.IsPlayingState)
        {
            PlaySound_ButtonClick();
            ViewWindowMatch3Charged viewWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Charged).GetViewWindow() as ViewWindowMatch3Charged;
            if (!viewWindow.IsWindowShown)
            {
                viewWindow.Init(m_BoosterChargedButtonGO.transform.position);
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Charged.ToString());
            }            
        }
    }

    /// <summary>
    /// Fired by the manager when a booster has been used: counts are refreshed and the dimming
    /// undone.
    /// </summary>
    private void OnBoosterComplete()
    {
        UpdateBoostersCount();
        DeactivateBoosterFade();
    }

    private void UpdateBoostersCount()
    {
        UpdateHammerCount();
        UpdateChangeCount();
    }

    /// <summary>
    /// Exactly one of counter and "add" button is shown: the counter for a count above 0, the "add"
    /// button for 0 or below.
    /// </summary>
    private void UpdateHammerCount()
    {
        int hummerCount = GetBoosterHummerCount();
        TextEx.SetTextAndWrap(m_BoosterTextHammer, hummerCount.ToString(), false,Localization.IsIranStore());
        m_HummerBoosterCounter.SetActive(hummerCount > 0);
        m_AddHummerBooster.SetActive(hummerCount <= 0);
    }

    private void UpdateChangeCount()
    {
        int changeItemCount = GetBoosterChangeItemCount();
        TextEx.SetTextAndWrap(m_BoosterTextChange, changeItemCount.ToString(), false,Localization.IsIranStore());
        m_ChangeItemBoosterCounter.SetActive(changeItemCount > 0);
        m_AddChangeItemBooster.SetActive(changeItemCount <= 0);
    }

    /// <summary>
    /// Looks up the profile entry whose name equals the enum value's name; that entry must exist,
    /// as the result's count is read directly.
    /// </summary>
    private int GetBoosterHummerCount()
    {
        return Profile.GetModelBooster.Find(x => x.name == eBooster.booster_Hummer.ToString()).count;
    }

    private int GetBoosterChangeItemCount()
    {
        return Profile.GetModelBooster.Find(x => x.name == eBooster.booster_ChangeItem.ToString()).count;
    }
    #endregion

    /// <summary>
    /// Ending states undo the dimming, so the board is not left faded if the game ends while a
    /// booster is chosen.
    /// </summary>
    private void OnGameStateChanged(State state)
    {
        if (state == State.PreLose || state == State.PreWin || state == State.Win || state == State.Lose)
        {
            DeactivateBoosterFade();
        }
    }


    private void ResetChargedBooster()
    {
        m_ChargeBoosterProgressBar.fillAmount = 0;
        m_TotalFillChargedBooster = 0f;
    }

    /// <summary>
    /// Adds the charge to the target, stops any running fill, spawns a pooled charge effect aimed
    /// at the charged button, and restarts the fill from the bar's current amount.
    /// </summary>
    private void OnEditChargedBooster(float value)
    {
        m_TotalFillChargedBooster += value;

        if (m_FillChargeBoosterCoroutine != null)
        {
            StopCoroutine(m_FillChargeBoosterCoroutine);
        }

        float oldFillAmount = m_ChargeBoosterProgressBar.fillAmount;

        GameObject chargeEffectGameObject = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsChargeChargedBooster(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Effects currentEffects = chargeEffectGameObject.GetComponent<Effects>();
        currentEffects.Init(m_BoosterChargedButtonGO.transform,false);

        m_FillChargeBoosterCoroutine = StartCoroutine(FillChargeBooster());
    }

    /// <summary>
    /// Animates toward m_TotalFillChargedBooster. Example: fill 0.9, target 1.2. After about five
    /// steps of 0.02 the value reaches 1, so a sound plays, the value wraps to 0, the target drops
    /// to 0.2 and a charged combo item is requested; about ten more steps then reach 0.2 and the
    /// loop ends.
    /// </summary>
    private IEnumerator FillChargeBooster()
    {
        float fillValue = m_ChargeBoosterProgressBar.fillAmount;
        while (m_ChargeBoosterProgressBar.fillAmount < m_TotalFillChargedBooster)
        {
            fillValue += FILL_CHARGED_BOOSTER_STEP;
            if (fillValue >= 1f)
            {
                WrapperMatch3Sound.Instance.PlaySound_ChargedBoosterFill();
                fillValue -= 1f;
                m_TotalFillChargedBooster -= 1f;
                
                // Size passed to the board is the button's width converted from UI pixels to world
                // units via PIXEL_PER_UNIT.
                Match3Manager.Instance.GameBoard.TryCreateComboItemCharged(m_BoosterChargedButtonGO.transform, m_BoosterChargedRectTransform.rect.width / Match3Manager.PIXEL_PER_UNIT);
            }
            m_ChargeBoosterProgressBar.fillAmount = fillValue;
            // Clamping to the target both stops overshoot past it and makes the loop condition
            // false on the next check.
            if (m_ChargeBoosterProgressBar.fillAmount >= m_TotalFillChargedBooster)
            {
                m_ChargeBoosterProgressBar.fillAmount = m_TotalFillChargedBooster;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Maps raw progress to slider units. With P = MoveLimit × p3 / TOTAL_PERCENT_REWARD_PROGRESS
    /// and a = p3 / (2·p2), the Sign term is 0 below P/2, giving value·a/P; from P/2 on it is 1,
    /// giving value/P·(2−a) + a − 1. Example with p2 = 20, p3 = 60: a = 1.5, so P/4 → 0.375, P/2 →
    /// 0.75, 3P/4 → 0.875, P → 1.
    /// </summary>
    private void OnEditRewardProgress(float value)
    {
        float percentRewardProgress = LevelDescription.Instance.MoveLimit * (m_PercentMoveLimitForReward_3 / ShellRewardManager.TOTAL_PERCENT_REWARD_PROGRESS);

        m_RewardProgress = value  * m_PercentMoveLimitForReward_3 / (percentRewardProgress * m_PercentMoveLimitForReward_2 * 2) -
           ((value - percentRewardProgress / 2) / (percentRewardProgress / 2) * (m_PercentMoveLimitForReward_3 / (m_PercentMoveLimitForReward_2 * 2) - 1) * System.Math.Sign((int)(value * 2 / percentRewardProgress)));

        // m_RewardProgress is still updated when the slider is already full, so
        // GetTotalPercentRewardProgress stays current.
        if (m_RewardSlider.value == m_RewardSlider.maxValue)
        {
            return;
        }

        if (m_FillRewardProgressCoroutine != null)
        {
            StopCoroutine(m_FillRewardProgressCoroutine);
        }

        // An interrupted fill never reaches its own cleanup, so its loop sound is stopped here.
        WrapperUISound.Instance.StopPlayLoopSound_RewardProgress();
        m_FillRewardProgressCoroutine = null;

        // Any mapped value of 1 or more fills the slider to its maximum.
        float newFillAmount = m_RewardProgress < 1 ? m_RewardProgress : m_RewardSlider.maxValue;

        float oldFillAmount = m_RewardSlider.value;

        // Only increases animate; an equal or lower target leaves the slider where it is and the
        // handle null.
        if (oldFillAmount < newFillAmount)
        {
            m_FillRewardProgressCoroutine = StartCoroutine(FillRewardProgressCoroutine(oldFillAmount, newFillAmount));
        }
    }

    /// <summary>
    /// Converts the mapped progress back to the percent scale; the int cast truncates toward zero.
    /// </summary>
    public int GetTotalPercentRewardProgress()
    {
        return (int)(m_RewardProgress * ShellRewardManager.TOTAL_PERCENT_REWARD_PROGRESS);
    }

    /// <summary>
    /// Moves the slider 0.02 per frame up to the target with a loop sound playing. Each step gives
    /// every shell the previous and new slider values so it can open when its threshold is crossed;
    /// the particle object turns on for an opened shell and off if it is the last one.
    /// </summary>
    private IEnumerator FillRewardProgressCoroutine(float oldFillAmount, float newFillAmount)
    {
        WrapperUISound.Instance.PlayLoopSound_RewardProgress();
        while (m_RewardSlider.value < newFillAmount)
        {
            float previousRewardValue = m_RewardSlider.value;
            m_RewardSlider.value += FILL_REWARD_PROGRESS_STEP;
            if (m_RewardSlider.value >= newFillAmount)
            {
                m_RewardSlider.value = newFillAmount;
            }

            for (int i = 0; i < m_RewardViewMatch3HUD.Length; i++)
            {
                bool isTryOpen = m_RewardViewMatch3HUD[i].TryOpenReward(previousRewardValue, m_RewardSlider.value, m_RewardShellSprite, i);
                if (isTryOpen)
                {
                    m_ParticleGO.SetActive(i != m_RewardViewMatch3HUD.Length - 1);
                }
            }
            yield return null;
        }

        if (m_FillRewardProgressCoroutine != null)
        {
            StopCoroutine(m_FillRewardProgressCoroutine);
        }
        // Stopping the sound and clearing the handle makes IsRewardProgressFilling report false
        // once the target is reached.
        WrapperUISound.Instance.StopPlayLoopSound_RewardProgress();
        m_FillRewardProgressCoroutine = null;
    }

    public bool IsRewardProgressFilling()
    {
        return !(m_FillRewardProgressCoroutine == null);
    }

    #region UIFade
    /// <summary>
    /// Puts every HUD and booster canvas back at the normal order and fades the dimming panels out.
    /// </summary>
    private void DeactivateBoosterFade()
    {
        m_CanvasHUD.sortingOrder = UI_SORTING_ORDER_OVER;
        m_BoosterButtonHummerCanvas.sortingOrder = UI_SORTING_ORDER_OVER;
        m_BoosterButtonChangeItemCanvas.sortingOrder = UI_SORTING_ORDER_OVER;
        m_BoosterChargedButtonCanvas.sortingOrder = UI_SORTING_ORDER_OVER;

        m_FadeUIPanel.DOFade(0f, TIME_FADE_BOOSTER_PANEL);
        m_FadeBackgroundPanel.DOFade(0f, TIME_FADE_BOOSTER_PANEL);
        m_SettingsButtonFade.DOFade(0f, TIME_FADE_BOOSTER_PANEL);
    }

    /// <summary>
    /// Fades the dimming panels in and sends the HUD and all booster canvases below them; the
    /// chosen canvas is raised last so its own lowering is overridden.
    /// </summary>
    private void ActivateBoosterFade(Canvas m_ActiveCanvas)
    {
        m_FadeUIPanel.DOFade(1f, TIME_FADE_BOOSTER_PANEL);
        m_FadeBackgroundPanel.DOFade(1f, TIME_FADE_BOOSTER_PANEL);
        m_SettingsButtonFade.DOFade(1f, TIME_FADE_BOOSTER_PANEL);

        m_CanvasHUD.sortingOrder = UI_SORTING_ORDER_BELOW;
        m_BoosterButtonHummerCanvas.sortingOrder = UI_SORTING_ORDER_BELOW;
        m_BoosterButtonChangeItemCanvas.sortingOrder = UI_SORTING_ORDER_BELOW;
        m_BoosterChargedButtonCanvas.sortingOrder = UI_SORTING_ORDER_BELOW;
        m_ActiveCanvas.sortingOrder = UI_SORTING_ORDER_OVER;
    }
    #endregion

    private void OnShowRewardProgress()
    {
        HideBoosterButtonAndShowRewardHUD();
    }

    /// <summary>
    /// Resets the slider, closes every shell with its threshold from REWARD_PERCENT_PROGRESS, which
    /// needs an entry per shell, then fades out the booster buttons.
    /// </summary>
    private void HideBoosterButtonAndShowRewardHUD()
    {
        m_RewardSlider.value = m_RewardSlider.minValue;
        for (int index = 0; index < m_RewardViewMatch3HUD.Length; index++)
        {
            m_RewardViewMatch3HUD[index].Init(m_RewardShellClosedSprite, ShellRewardManager.REWARD_PERCENT_PROGRESS[index]);

        }

        m_BoosterButtonHummerCanvasGroup.DOFade(0f, TIME_HIDE);
        m_BoosterButtonChangeItemCanvasGroup.DOFade(0f, TIME_HIDE);

        // Only the charged button's fade drives the chain: once it ends, the reward HUD fades in
        // from alpha 0, then the particle plays and progress 0 is applied, which maps to 0.
        m_BoosterChargedButtonCanvasGroup.DOFade(0f, TIME_HIDE).OnComplete(() =>
        {
            m_RewardHUDCanvasGroup.alpha = 0f;
            m_RewardHUDGameObject.SetActive(true);
            m_RewardHUDCanvasGroup.DOFade(1f, TIME_UNHIDE).OnComplete(() => 
            {
                m_RewardParticle.Play();
                OnEditRewardProgress(0f);
            });
        });
    }

    /// <summary>
    /// Needs a CanvasGroup on this object; the whole HUD fades with an InOutBack ease over the
    /// given time.
    /// </summary>
    public void HideUI(float timeHide)
    {
        m_RewardParticle.Stop();
        gameObject.GetComponent<CanvasGroup>().DOFade(0f, timeHide).SetEase(Ease.InOutBack);
    }

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    public void ShowTritoCongrats()
    {
        m_Match3TritoCangrats.Activate();
    }

    public void ShowShimpCongrats()
    {
        m_Match3ShrimpCongrats.Activate();
    }

    public void DeactivateShimpCongrats()
    {
        m_Match3ShrimpCongrats.Deactivate();
    }

    /// <summary>
    /// Does nothing without a boss block. Otherwise it projects the block's world position through
    /// the main camera to screen space, converts that to this HUD's local space to place the panel,
    /// and shows the sprite of the board's boss item type.
    /// </summary>
    public void TryInitBigBossUI()
    {
        if(BlockBigBoss.BLOCK_BIG_BOSS != null)
        {
            m_Match3BigBossGO.SetActive(true);
            Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, BlockBigBoss.BLOCK_BIG_BOSS.transform.position);
            Vector2 localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenPosition, Camera.main, out localPosition);
            m_Match3BigBossGO.transform.localPosition = localPosition;

            m_Match3BigBossItemImage.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite((int)Match3Manager.Instance.GameBoard.BossDataItemType);
        }
    }

    /// <summary>
    /// Panel hides when the value reaches exactly 0.
    /// </summary>
    public void UpdateBigBlockBossSliderUI(float value)
    {
        m_Match3BigBossSlider.value = value;
        if(value == 0f)
        {
            m_Match3BigBossGO.SetActive(false);
        }
    }
}
