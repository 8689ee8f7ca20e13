/*
 * Tells the player they lack energy or resources. InitWindow chooses which: it swaps the header
 * and info texts, shows or hides the resources object and sets the energy icon's alpha. The
 * play-now button closes the window and adds a handler to OnDeactivateWindowEvent. When that event
 * fires, the handler checks the player's lives. With lives and an existing level it opens the
 * match-3 intro; with lives and no level it opens the to-be-continued window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowNeedEnergyOrResources : WindowViewBase
{
    [SerializeField]
    private Text m_TextHeader;
    [SerializeField]
    private Button m_ButtonPlayNow;
    [SerializeField]
    private Text m_ButtonTextPlayNow;
    [SerializeField]
    private Text m_TextInfo;
    [SerializeField]
    private GameObject m_NeedResourcesGO;
    [SerializeField]
    private Image m_NeedEnergy;

    public override void Start()
    {
        base.Start();
        // The close button and the Android back button both lead to Close, which plays the click
        // sound before pooling.
        buttonClose.onClick.AddListener(Close);
        m_ButtonPlayNow.onClick.AddListener(OnButtonPlayNow);
    }

    public sealed override void OnAndroidBackButton()
    {
        Close();
    }

    public override void Close()
    {
        PlaySound_ButtonClick();
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowNeedEnergyOrResources, this);
    }

    private void OnButtonPlayNow()
    {
        // The window is closed first; the handler added next runs later, when the inherited
        // OnDeactivateWindowEvent is raised.
        Close();
        OnDeactivateWindowEvent += () =>
        {
            // With zero lives the handler does nothing, so the player is left on the screen behind
            // this window.
            if (Profile.GetProfileModel.life_count > 0)
            {
                if (LevelDescription.Instance.IsLevelExist())
                {
                        // The intro is initialized before it is popped from the pool.
                        // OnStartGameAction is hooked afterwards and loads Match3Scene with
                        // argument 0.
                        ViewWindowMatch3Intro windowObjectViewBase = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro)
                            .GetViewWindow() as ViewWindowMatch3Intro;
                        windowObjectViewBase.Initialize();
                        UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro);
                        windowObjectViewBase.OnStartGameAction += () => GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Match3Scene, 0);
                    
                }
                else
                {
                    // When no next level exists, the to-be-continued window gets its last-level
                    // texts before it is popped.
                    ViewWindowToBeContinued windowObjectViewBase = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued)
                        .GetViewWindow() as ViewWindowToBeContinued;
                    windowObjectViewBase.InitLastLevel();

                    UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
                }
            }
        };
    }

    public sealed override void SetLocalizationElements()
    {
        // Only the button label is localized here; InitWindow sets the header and info texts,
        // while the fonts for all three are set below.
        TextEx.SetTextAndWrap(m_ButtonTextPlayNow, WrapperUILocalization.Instance.GetButtonPlayNow(),false,Localization.IsIranStore());

        m_TextHeader.font =Localization.GetCurrentFont;
        m_ButtonTextPlayNow.font = Localization.GetCurrentFont;
        m_TextInfo.font = Localization.GetCurrentFont;
    }

    public void InitWindow(bool showWindowNeedEnergy)
    {
        // If showWindowNeedEnergy is true, the resources object is hidden, the energy icon alpha
        // is 1 and the energy texts are used. If it is false, the object is shown, the alpha is
        // 0.5 and the resource texts are used.
        m_NeedResourcesGO.SetActive(!showWindowNeedEnergy);

        // Color is a struct, so it is read into a copy, changed and assigned back; changing
        // m_NeedEnergy.color.a directly would not compile.
        var color = m_NeedEnergy.color;
        color.a = showWindowNeedEnergy ? 1f : 0.5f;
        m_NeedEnergy.color = color;

        if (showWindowNeedEnergy)
        {
            TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderNeedEnergy(),false,Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_TextInfo, WrapperUILocalization.Instance.GetLabelBeatLevelsToEarnEnergy(),false,Localization.IsIranStore());
        }
        else
        {
            TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderNeedResources(),false,Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_TextInfo, WrapperUILocalization.Instance.GetLabelBeatLevelsToEarnResources(),false,Localization.IsIranStore());
        }
    }

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }
}
