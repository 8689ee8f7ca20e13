/*
 * A language picker whose buttons are the children of _contentButton; each child is named with a
 * language code and holds a selection marker as its second child. Start wires every child to
 * SelectLanguage with its name, and OnEnable and SetIconLanguageOnStart mark the profile's current
 * language. Selecting a language saves the code to the profile, moves the marker, copies the
 * button's sprite to the options window's language image, loads the localization and refreshes
 * every pooled window that exists.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ViewWindowSelectLanguage : WindowViewBase
{
    [SerializeField] private Text m_TextHeader;
    [SerializeField] private GameObject _contentButton;
    [SerializeField] private ViewWindowOptions _viewWindowOptions;

    #region != INIT ==

    public override void Start()
    {
        base.Start();
        buttonClose.onClick.AddListener(Close);
        // Children are read once here, so buttons added later get no listener.
        foreach (Transform child in _contentButton.transform)
        {
            child.gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                PlaySound_ButtonClick();
                SelectLanguage(child.gameObject.name);
            });
        }
    }

    #endregion

    #region != METHODS ==

    public override void OnEnable()
    {
        base.OnEnable();
        SetLocalizationElements();
        // Only these nine codes get a marker; any other code leaves the markers unchanged.
        switch (Profile.GetProfileModel.language_localization)
        {
            case "EN":
                _contentButton.transform.Find("EN").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "RU":
                _contentButton.transform.Find("RU").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "DE":
                _contentButton.transform.Find("DE").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "FR":
                _contentButton.transform.Find("FR").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "IT":
                _contentButton.transform.Find("IT").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "ES":
                _contentButton.transform.Find("ES").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "PT":
                _contentButton.transform.Find("PT").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "JAP":
                _contentButton.transform.Find("JAP").transform.GetChild(1).gameObject.SetActive(true);
                break;
            case "CHN":
                _contentButton.transform.Find("CHN").transform.GetChild(1).gameObject.SetActive(true);
                break;
        }

    }

    public void SetIconLanguageOnStart()
    {
        // The stored code must name a child of _contentButton, or Find returns null and this line
        // throws.
        _contentButton.transform.Find(Profile.GetProfileModel.language_localization).transform.GetChild(1).gameObject.SetActive(true);
        _viewWindowOptions.GetImageLanguage.sprite = _contentButton.transform.Find(Profile.GetProfileModel.language_localization).GetComponent<Image>().sprite;
    }

    private void SelectLanguage(string nameLanguage)
    {
        // Clears every marker first so that only the chosen one ends up active.
        foreach (Transform child in _contentButton.transform)
        {
            if (child.GetChild(1).gameObject.activeSelf)
            {
                child.GetChild(1).gameObject.SetActive(false);
            }
        }
        Profile.EditLanguageLocalization(nameLanguage);
        _contentButton.transform.Find(nameLanguage).transform.GetChild(1).gameObject.SetActive(true);
        _viewWindowOptions.GetImageLanguage.sprite = _contentButton.transform.Find(nameLanguage).GetComponent<Image>().sprite;

        // Loaded before the refresh loops below, which ask each window to set its localized
        // elements.
        Localization.LoadLocalization(nameLanguage, true);

		// Walks both window enums and skips any value for which the pool returns no window.
		foreach (LoadWindowManager.eWindowNameInLocation item in System.Enum.GetValues(typeof(LoadWindowManager.eWindowNameInLocation)))
		{
			if (UnityPoolManager.Instance.GetBaseWindowObject((System.Enum)item) != null)
			{
				UnityPoolManager.Instance.GetBaseWindowObject((System.Enum)item).GetComponent<UnityPoolObject>().SetLocalizationElements();
			}
		}
		foreach (LoadWindowManager.eLoadCommonWindow item in System.Enum.GetValues(typeof(LoadWindowManager.eLoadCommonWindow)))
		{
			if (UnityPoolManager.Instance.GetBaseWindowObject((System.Enum)item) != null)
			{
				UnityPoolManager.Instance.GetBaseWindowObject((System.Enum)item).GetComponent<UnityPoolObject>().SetLocalizationElements();
			}
		}
		// The picker refreshes its own header last.
		SetLocalizationElements();
	}

    public override void Close()
    {
		this.PlaySound_ButtonClick();
		// Closes through the base class's OnPush rather than through a named pool push.
		this.OnPush();
    }
    #endregion

    #region != LOCALIZATION ==

    public sealed override void SetLocalizationElements()
    {
        // The header uses the Iran store wrap flag and the current language's font.
        TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderSelectLanguage(), false, Localization.IsIranStore());
        m_TextHeader.font = Localization.GetCurrentFont;
    }
    #endregion
    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }
}
