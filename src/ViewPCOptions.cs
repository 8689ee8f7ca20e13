/*
 * Drives the PC options panel inside the options window: it wires buttons, toggles and sliders to
 * audio, fullscreen, cursor, language, rename and quit actions, and keeps their visuals matched to
 * the audio player, the screen and a stored cursor preference. ViewWindowOptions calls Init with
 * itself, and later forwards localization refreshes here. OnEnable reads the current state into
 * the controls, and Update keeps the fullscreen toggle in step with the screen. The toggles are
 * cast to ToggleSpriteSwap, so each must be that component or the cast yields null and the call
 * throws.
 */
using AudioSystem;
using UnityEngine;
using UnityEngine.UI;

public class ViewPCOptions : MonoBehaviour
{
    [SerializeField] private Button _buttonClose;
    [SerializeField] private Text m_TextHeader;

    [SerializeField] private Button m_ButtonChangeLanguage;
    [SerializeField] private Image _imageLanguage;
    [SerializeField] private Text m_TextButtonChangeLanguage;

    [SerializeField] private Button m_ButtonChangeName;
    [SerializeField] private Text m_TextButtonChangeName;

    [SerializeField] private Button m_ButtonQuit;
    [SerializeField] private Text m_TextButtonQuit;

    [SerializeField] private Toggle m_Sound;
    [SerializeField] private Slider m_SoundSlider;

    [SerializeField] private Toggle m_Music;
    [SerializeField] private Slider m_MusicSlider;

    [SerializeField] private Toggle m_Fullscreen;
    [SerializeField] private Text m_FullscreenText;
    [SerializeField] private Toggle m_Cursor;

    [SerializeField] private ViewWindowSelectLanguage _viewWindowSelectLanguage;

    #region != INTERNAL ==

    /// <summary>
    /// Owner window, set only by Init and used by Close, so Close called before Init throws.
    /// </summary>
    private ViewWindowOptions _viewWindowOptions;

    #endregion



    #region != PROPERTY ==

    public Image GetImageLanguage => _imageLanguage;

    #endregion

    // ========== INITIALIZATION ====================


    public void Init(ViewWindowOptions viewWindowOptions)
    {
        // Activating the object runs OnEnable, which fills the controls from the current audio,
        // screen and cursor state.
        _viewWindowOptions = viewWindowOptions;
        gameObject.SetActive(true);
    }

    #region LYFECYCLE
    // Use this for initialization
    void Start ()
    {
        m_ButtonChangeLanguage.onClick.AddListener(OnChangeLanguage);
        // A second listener on the same button; OnLanguageButton opens the language selector.
        m_ButtonChangeLanguage.onClick.AddListener(OnLanguageButton);
        m_ButtonChangeName.onClick.AddListener(OnChangeNameButton);
        m_ButtonQuit.onClick.AddListener(OnButtonQuit);

        m_Sound.onValueChanged.AddListener(OnSoundToggle);
        m_SoundSlider.onValueChanged.AddListener(OnSoundVolumeChange);

        m_Music.onValueChanged.AddListener(OnMusicToggle);
        m_MusicSlider.onValueChanged.AddListener(OnMusicVolumeChange);

        (m_Fullscreen as ToggleSpriteSwap).onPointerDown.AddListener(SetFullscreen);
        m_Cursor.onValueChanged.AddListener(SetCursorImage);
        _buttonClose.onClick.AddListener(OnCloseButton);
    }

    void OnEnable()
    {
        UpdateAudioToggleState();
        // Listeners are added in Start, which runs after the first OnEnable, so these assignments
        // reach the volume handlers only on later enables, and only when the value differs.
        m_SoundSlider.value = AudioManager.Instance.AudioPlayer.SfxVolume;
        m_MusicSlider.value = AudioManager.Instance.AudioPlayer.MusicVolume;
        _viewWindowSelectLanguage.SetIconLanguageOnStart();
        _buttonClose.gameObject.SetActive(true);
        ChangeFullscreenGraphics();
        ChangeCursorGraphics();
    }

    private void Update()
    {
        // Polled every frame so that a fullscreen change made outside this panel still updates the
        // toggle.
        ChangeFullscreenGraphics();
    }
    #endregion

    #region != UPDATE DATA ==

    private void UpdateAudioToggleState()
    {
        (m_Music as ToggleSpriteSwap).ChangeValueWithoutEvent(AudioManager.Instance.AudioPlayer.MusicVolume < 0.01 ? false : true);
        (m_Sound as ToggleSpriteSwap).ChangeValueWithoutEvent(AudioManager.Instance.AudioPlayer.SfxVolume < 0.01 ? false : true);

        (m_Music as ToggleSpriteSwap).SetSprite();
        (m_Sound as ToggleSpriteSwap).SetSprite();
    }

    private void SetFullscreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
        ChangeFullscreenGraphics();
        PlaySound_ButtonClick();
    }

    private void ChangeFullscreenGraphics()
    {
        // The toggle is changed only when it disagrees with the screen, so the per-frame call from
        // Update does nothing on most frames.
        if (m_Fullscreen.isOn != Screen.fullScreen)
        {
            (m_Fullscreen as ToggleSpriteSwap).ChangeValueWithoutEvent(Screen.fullScreen);
            (m_Fullscreen as ToggleSpriteSwap).SetSprite();
        }
    }

    private void SetCursorImage(bool value)
    {
        // The toggle's value argument is not read; the stored flag is flipped instead. If the flag
        // was false, it is saved as true, EnableDisableCursor receives false, and the toggle then
        // shows the inverse of the new flag.
        var oldValue = PlayerPrefsRequest.GetBool("Show_Default_Cursor");
        PlayerPrefsRequest.SetBool("Show_Default_Cursor", !oldValue);
        GameManager.Instance.EnableDisableCursor(oldValue);
        ChangeCursorGraphics();
        PlaySound_ButtonClick();
    }

    private void ChangeCursorGraphics()
    {
        (m_Cursor as ToggleSpriteSwap).ChangeValueWithoutEvent(!PlayerPrefsRequest.GetBool("Show_Default_Cursor"));
        (m_Cursor as ToggleSpriteSwap).SetSprite();
    }

    #endregion

    #region != CLOSE METHOD ==

    void Close()
    {
        _viewWindowOptions.Close();
    }

    private void OnCloseButton()
    {
        PlaySound_ButtonClick();
        Close();
    }

    public bool IsAndroidBackButtonAvailable()
    {
        // Closing with the back button is allowed only while the close button is active, and
        // OnEnable turns it on.
        return _buttonClose.gameObject.activeSelf;
    }

    #endregion




    #region != ON CLICK EVENT LISTENERS ==

    private void OnChangeLanguage()
    {
        PlaySound_ButtonClick();
    }

    private void OnChangeNameButton()
    {
        PlaySound_ButtonClick();
        
        // Closes the options window before the name entry window is popped from the pool.
        Close();
        
        UnityPoolManager.Instance.Pop((System.Enum)LoadWindowManager.eWindowNameInLocation.WindowEnterPlayerName);
    }

    private void OnSoundToggle(bool newValue)
    {
        PlaySound_ButtonClick();
        // The slider is read again from SfxVolume after the flag changes; if that gives a
        // different value, OnSoundVolumeChange fires.
        AudioManager.IsSFXEnabled = newValue;
        m_SoundSlider.value = AudioManager.Instance.AudioPlayer.SfxVolume;
    }

    private void OnSoundVolumeChange(float newValue)
    {
        AudioManager.Instance.AudioPlayer.SfxVolume = newValue;
        // Recomputes both audio toggles from the new volume, so dragging the slider below 0.01
        // shows the toggle as off.
        UpdateAudioToggleState();
    }

    private void OnMusicToggle(bool newValue)
    {
        PlaySound_ButtonClick();
        AudioManager.IsMusicEnabled = newValue;
        m_MusicSlider.value = AudioManager.Instance.AudioPlayer.MusicVolume;
    }

    private void OnMusicVolumeChange(float newValue)
    {
        AudioManager.Instance.AudioPlayer.MusicVolume = newValue;
        UpdateAudioToggleState();
    }

    private void OnLanguageButton()
    {
        _viewWindowSelectLanguage.gameObject.SetActive(true);
        PlaySound_ButtonClick();

    }

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    private void OnButtonQuit()
    {
        PlaySound_ButtonClick();
        UnityPoolManager.Instance.Pop((System.Enum)LoadWindowManager.eWindowNameInLocation.WindowExit);
    }
    #endregion
    #region != SET LOCALIZATION ELEMNETS ==

    public void SetLocalizationElements()
    {
        // Each label goes through TextEx.SetTextAndWrap with the Iran store flag, and the fonts
        // below switch to the current language's font.
        TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderOptions(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextButtonChangeLanguage, WrapperUILocalization.Instance.GetButtonChangeLanguage(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextButtonChangeName, WrapperUILocalization.Instance.GetButtonChangeName(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_FullscreenText, WrapperUILocalization.Instance.GetButtonFullscreen(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextButtonQuit, WrapperUILocalization.Instance.GetButtonQuit(), false, Localization.IsIranStore());

        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextButtonChangeLanguage.font = Localization.GetCurrentFont;
        m_TextButtonChangeName.font = Localization.GetCurrentFont;
        m_FullscreenText.font = Localization.GetCurrentFont;
        m_TextButtonQuit.font = Localization.GetCurrentFont;
    }
    #endregion
}
