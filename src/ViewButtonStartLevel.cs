/*
 * Start-level button that shows the current level number, or a choose-level header when no level
 * exists. It also switches its sprites between normal and hard difficulty. While enabled it
 * bounces every ten seconds for players at level 20 or below. A press with lives left opens the
 * Match3 intro, which loads the Match3 scene when started, or opens level selection when no level
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewButtonStartLevel : MonoBehaviour
{
    [SerializeField]
    private Button buttonStartLevel;
    [SerializeField]
    private Text m_numberLevel;

    [SerializeField]
    private Sprite m_ButtonPlayNormal;
    [SerializeField]
    private Sprite m_ButtonPlayPress;
    [SerializeField]
    private Sprite m_ButtonPlayHardNormal;
    [SerializeField]
    private Sprite m_ButtonPlayHardPress;

    [SerializeField]
    private DOTweenAnimation DOTanimation;

    /// <summary>
    /// Bounce settings: every 10 seconds the button scales to 1.5 over 2 seconds.
    /// </summary>
    private float duration = 2.0f;
    private float scales = 1.5f;
    private float timeBetweenBounce = 10f;
    private float startTime;

    private Image m_Image;

    private void OnEnable()
    {
        if (LevelDescription.Instance.IsLevelExist())
        {
            m_numberLevel.SetTextAndWrap(Profile.GetProfileModel.current_level.ToString(), false, Localization.IsIranStore());
        }
        else
        {
            m_numberLevel.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderChooseLevel(), false, Localization.IsIranStore());
        }
        startTime = Time.time;
        // LoadLevel runs before LevelDifficult is read below.
        LevelDescription.Instance.LoadLevel(false);
        // Hard levels get the hard sprites; normal and any other value get the normal ones.
        // SpriteState is a struct, so the copy is edited and assigned back, with disabled and
        // highlighted sprites cleared.
        switch (LevelDescription.Instance.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL:
                m_Image.sprite = m_ButtonPlayNormal;
                SpriteState spriteStateN = new SpriteState();
                spriteStateN = buttonStartLevel.spriteState;
                spriteStateN.pressedSprite = m_ButtonPlayPress;
                spriteStateN.disabledSprite = null;
                spriteStateN.highlightedSprite = null;
                buttonStartLevel.spriteState = spriteStateN;
                break;
            case LevelDifficultType.LEVEL_DIFFICULT_HARD:
                m_Image.sprite = m_ButtonPlayHardNormal;
                SpriteState spriteStateH = new SpriteState();
                spriteStateH = buttonStartLevel.spriteState;
                spriteStateH.pressedSprite = m_ButtonPlayHardPress;
                spriteStateH.disabledSprite = null;
                spriteStateH.highlightedSprite = null;
                buttonStartLevel.spriteState = spriteStateH;
                break;
            default:
                m_Image.sprite = m_ButtonPlayNormal;
                SpriteState spriteState = new SpriteState();
                spriteState = buttonStartLevel.spriteState;
                spriteState.pressedSprite = m_ButtonPlayPress;
                spriteState.disabledSprite = null;
                spriteState.highlightedSprite = null;
                buttonStartLevel.spriteState = spriteState;
                break;
        }
    }

    /// <summary>
    /// Awake runs before OnEnable, so m_Image is set when OnEnable swaps the sprite.
    /// </summary>
    private void Awake()
    {
        buttonStartLevel.onClick.AddListener(OnButtonStartLevel);
        m_Image = GetComponent<Image>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Example: enabled at time 3, the first bounce fires once Time.time passes 13, and the
        // timer then restarts from that moment.
        if (Time.time > startTime + timeBetweenBounce)
        {
            startTime = Time.time;
            ShowButtonBounce();
        }
    }

    private void ShowButtonBounce()
    {
        if (Profile.GetProfileModel.current_level <= 20)
        {
            gameObject.GetComponent<RectTransform>().DOScale(scales, duration).SetEase(DOTanimation.easeCurve);
        }
    }

    private void OnButtonStartLevel()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        // With zero or fewer lives, a press only plays the click sound.
        if (Profile.GetProfileModel.life_count > 0)
        {
            if (LevelDescription.Instance.IsLevelExist())
            {

                // The intro is initialized before it is popped, and the start handler loads the
                // Match3 scene.
                ViewWindowMatch3Intro view = (UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro).GetViewWindow()) as ViewWindowMatch3Intro;
                view.Initialize();
                UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro);

                view.OnStartGameAction += () =>
                {
                    GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Match3Scene, 0f);
                };
                
            }
            else
            {
                // No level to play, so the level selection window opens instead.
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowSelectMatch3Level);
            }
        }
    }

}
