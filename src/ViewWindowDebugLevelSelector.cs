/*
 * Debug window that sets the player's current level, flags a location for unlock, resets progress
 * and adds fixed amounts of currency and resources on each tap: 100 soft, 50 hard, and 10 of each
 * of five resources. The level field is filled from the profile on enable and checked when editing
 * ends. Apply writes the checked value to the profile, saves it, and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowDebugLevelSelector : WindowViewBase
{
    [SerializeField]
    private Button m_ApplyButton;

    [SerializeField]
    private InputField m_LevelInputField;

    [SerializeField]
    private InputField locationInputField;

    [SerializeField]
    private Button applyUnlockButton;

    [SerializeField]
    private Button resetProgressButton;

    [SerializeField]
    private Button addSoftButton;

    [SerializeField]
    private Button addHardButton;

    [SerializeField]
    private Button addRes1Button;

    [SerializeField]
    private Button addRes2Button;

    [SerializeField]
    private Button addRes3Button;

    [SerializeField]
    private Button addRes4Button;

    [SerializeField]
    private Button addRes5Button;

    public GameObject buttonStartLevel;

    private int m_CurrentLevel;

    private int addSoftCount = 100;
    private int addHardCount = 50;
    private int addRes1Count = 10;
    private int addRes2Count = 10;
    private int addRes3Count = 10;
    private int addRes4Count = 10;
    private int addRes5Count = 10;

    public override void Start()
    {
        base.Start();

        if(buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        m_ApplyButton.onClick.AddListener(OnApply);
        // The lambda ignores the string it is passed and reads the field itself.
        m_LevelInputField.onEndEdit.AddListener(delegate (string a) { OnLevelInputEndEdit(m_LevelInputField); });

        applyUnlockButton.onClick.AddListener(OnApplyUnlock);
        resetProgressButton.onClick.AddListener(OnClickResetProgress);

        addSoftButton.onClick.AddListener(OnClickAddSoft);
        addHardButton.onClick.AddListener(OnClickAddHard);
        addRes1Button.onClick.AddListener(OnClickAddRes1);
        addRes2Button.onClick.AddListener(OnClickAddRes2);
        addRes3Button.onClick.AddListener(OnClickAddRes3);
        addRes4Button.onClick.AddListener(OnClickAddRes4);
        addRes5Button.onClick.AddListener(OnClickAddRes5);
    }

    public sealed override void OnAndroidBackButton()
    {
        Close();
    }

    private void OnClickAddSoft()
    {
        Profile.EditSoftCurrencyCount(addSoftCount, false);
    }

    private void OnClickAddHard()
    {
        Profile.EditHeadCurrencyCount(addHardCount);
    }

    private void OnClickAddRes1()
    {
        Profile.EditCountResource(eResource.resource_1, addRes1Count);
    }

    private void OnClickAddRes2()
    {
        Profile.EditCountResource(eResource.resource_2, addRes2Count);
    }

    private void OnClickAddRes3()
    {
        Profile.EditCountResource(eResource.resource_3, addRes3Count);
    }

    private void OnClickAddRes4()
    {
        Profile.EditCountResource(eResource.resource_4, addRes4Count);
    }

    private void OnClickAddRes5()
    {
        Profile.EditCountResource(eResource.resource_5, addRes5Count);
    }

    private void OnClickResetProgress()
    {
        PlaySound_ButtonClick();
        GameManager.Instance.ResetProgress();
    }

    private void OnLevelInputEndEdit(InputField LevelInputField)
    {
        // An empty field falls back to the profile's current level. Text that is not a whole
        // number makes int.Parse throw here, since nothing catches it.
        if (LevelInputField.text == string.Empty)
        {
            LevelInputField.text = Profile.GetProfileModel.current_level.ToString();
        }
        SetCurrentLevel(int.Parse(LevelInputField.text));
    }
    
    private void SetCurrentLevel(int level)
    {
        // Clamps to at least 1 and writes the result back to the field: 0 or -5 become 1, and 7
        // stays 7.
        m_CurrentLevel = level > 0 ? level : 1;
        m_LevelInputField.text = m_CurrentLevel.ToString();
    }

    public override void Close()
    {
        CloseDialog();
    }

    private void OnApply()
    {
        Profile.GetProfileModel.current_level = m_CurrentLevel;
        Profile.UpdateProfile();
        // Clears the restart flag in PlayerPrefs after the new level is saved to the profile.
        PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, 0);
        PlaySound_ButtonClick();
        CloseDialog();

        // Turning the button off and on again reruns its disable and enable handlers.
        buttonStartLevel.SetActive(false);
        buttonStartLevel.SetActive(true);
    }

    private void OnApplyUnlock()
    {
        int number = 0;
        try
        {
            // A non-numeric entry resets the field to 0 and does nothing else; zero or negative
            // numbers are ignored below.
            number = int.Parse(locationInputField.text);
        }
        catch (System.FormatException)
        {
            locationInputField.text = "0";
            return;
        }
        
        if (number <= 0)
        {
            return;
        }

        // Example: if the viewed location's enum value is 2, nextLocationName is 3 and a fallback
        // record gets location_id 4.
        eNameLocation nextLocationName = (eNameLocation)(int)(GameManager.Instance.LocatioinManager.VievLocation.Location + 1);
        ModelInfoPlanet infoPlanet;
        System.Collections.Generic.List<ModelInfoPlanet> listInfo = RequestPlanet.GetInfoPlanetByNumber(0);
        // The typed number only selects an existing record by location_id; when none matches, a
        // new record is built for the location after the viewed one and the number goes unused.
        infoPlanet = listInfo.Find(item => item.location_id == number);

        if (infoPlanet == null)
        {
            infoPlanet = new ModelInfoPlanet();
            infoPlanet.location_id = (int)nextLocationName + 1;
            infoPlanet.location_activate = false;
            infoPlanet.location_enable = false;
            infoPlanet.location_name = nextLocationName;
            infoPlanet.need_unlock = false;
            infoPlanet.progress = 0;
        }

        // Only a location that is not yet enabled is flagged for unlock and saved back; an enabled
        // one is left unchanged.
        if (!infoPlanet.location_enable)
        {
            infoPlanet.need_unlock = true;
            RequestPlanet.UpdateInfoPlanet(infoPlanet);
        }
    }

    private void CloseDialog()
    {
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowDebugLevelSelector.ToString(), this.GetUnityPoolElement);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        SetCurrentLevel(Profile.GetProfileModel.current_level);
    }

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }
}
