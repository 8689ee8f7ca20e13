/*
 * Runs the splash sequence: prepares the user database on first launch, picks the splash and logo
 * variants, then fades two logo groups one after the other and chooses the next scene. Awake does
 * the setup, and Start begins the fade chain. In that chain each group waits 3.5 s, fades over 0.5
 * s, hides and hands off to the next group, and the chain ends in StartNextScene. Clicking a logo
 * kills the running tween so the chain moves on early, and logoCompanyTweener holds whichever fade
 * is currently pending.
 */
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewLogoCompany : MonoBehaviour
{
    /// <summary>
    /// When true, the Russian splash can be chosen, and the second of the two logo objects is shown
    /// instead of the first.
    /// </summary>
    public static readonly bool ITS_RALLEZA_VERSION = true;

    [SerializeField] private CanvasGroup logoCompanyPartnerCanvasGroup;
	[SerializeField] private CanvasGroup logoCompanyNorretorCanvasGroup;
	[SerializeField] GameObject logoCompanyPellaRa;
	[SerializeField] GameObject logoCompanyDalvetra;
	[SerializeField] GameObject m_TritosAdventureGO;
	[SerializeField] GameObject m_TritosAdventureRUGO;
	private Tweener logoCompanyTweener;
	private float logoCompanyPartnerFadeDelayTime = 3.5f;
	private float logoCompanyNorretorFadeDelayTime = 3.5f;
	private float logoCompanyFadeDuration = 0.5f;

	void Awake ()
	{
		m_TritosAdventureRUGO.SetActive (false);
		// A missing database copy marks first launch. The bundled template is copied from
		// streaming assets and all PlayerPrefs are cleared, so old preferences never outlive a
		// fresh database. The Russian splash is chosen here from the system language.
		if (!File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
		{
			Directory.CreateDirectory (Application.persistentDataPath + "/Assets/Data/");
			File.Copy (Application.streamingAssetsPath + "/SaveData/user_db.bytes", Application.persistentDataPath + "/Assets/Data/user_db.bytes");
			PlayerPrefs.DeleteAll ();
			if (ITS_RALLEZA_VERSION && Application.systemLanguage == SystemLanguage.Russian)
			{
				ActivateRallezaRussianSplashScreen ();
			}
		}

		// This is also true right after the copy above, so a fresh install reads the cursor and
		// language settings too. The Russian splash is chosen when the saved language is RU,
		// whichever branch ran.
		if(File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
		{

			DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect ();
			GameManager.Instance.EnableDisableCursor (!PlayerPrefsRequest.GetBool ("Show_Default_Cursor"));
			if (ITS_RALLEZA_VERSION && PlayerPrefsControll.GetStringValuePleyerPrefs(PlayerPrefsControll.ePlayerPrefsStringKey.localization_language) == "RU")
			{
				ActivateRallezaRussianSplashScreen ();
			}
			DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect ();
		}

		logoCompanyPartnerCanvasGroup.gameObject.SetActive (true); 
		logoCompanyNorretorCanvasGroup.gameObject.SetActive (true);
		logoCompanyPellaRa.SetActive (!ITS_RALLEZA_VERSION);
		logoCompanyDalvetra.SetActive (ITS_RALLEZA_VERSION);
	}

	void ActivateRallezaRussianSplashScreen()
	{
		m_TritosAdventureGO.SetActive (false);
		m_TritosAdventureRUGO.SetActive (true);
	}

	void Start ()
	{
		logoCompanyPartnerCanvasGroup.GetComponent<Button>().onClick.AddListener(() => { OnLogoCompanyButtonClick(logoCompanyPartnerCanvasGroup); });
		logoCompanyNorretorCanvasGroup.GetComponent<Button>().onClick.AddListener(() => { OnLogoCompanyButtonClick(logoCompanyNorretorCanvasGroup); });
		FadeLogoCompanyPartner ();
	}

	private void FadeLogoCompanyPartner()
	{
		// OnKill runs both when a click kills the tween and when a finished tween is killed. The
		// activeSelf check keeps it from repeating the hand-off after OnComplete has already
		// hidden the group.
		logoCompanyTweener = logoCompanyPartnerCanvasGroup.DOFade(0, logoCompanyFadeDuration).SetDelay(logoCompanyPartnerFadeDelayTime).OnComplete(() => { EndFadeLogoCompanyPartner(); }).OnKill(()=> { if (logoCompanyPartnerCanvasGroup.gameObject.activeSelf) EndFadeLogoCompanyPartner(); });
	}

	private void EndFadeLogoCompanyPartner()
	{
		// A near-transparent group hides at once. Otherwise the rest of the fade takes time in
		// proportion to the alpha left: alpha 0.6 gives 0.6 × 0.5 = 0.3 s, so a click mid-fade
		// keeps the same fade speed.
		if(logoCompanyPartnerCanvasGroup.alpha < 0.05f)
		{
			logoCompanyPartnerCanvasGroup.gameObject.SetActive(false);
			FadeLogoCompanyNorretor();
		}
		else
		{
			logoCompanyPartnerCanvasGroup.DOFade(0, logoCompanyPartnerCanvasGroup.alpha * logoCompanyFadeDuration).OnComplete(() => 
			{
				logoCompanyPartnerCanvasGroup.gameObject.SetActive(false);
				FadeLogoCompanyNorretor();
			});
		}
	}

	private void FadeLogoCompanyNorretor()
	{
		logoCompanyTweener = logoCompanyNorretorCanvasGroup.DOFade(0, logoCompanyFadeDuration).SetDelay(logoCompanyNorretorFadeDelayTime).OnComplete(()=> { EndFadeLogoCompanyNorretor(); }).OnKill(()=> { if (logoCompanyNorretorCanvasGroup.gameObject.activeSelf) EndFadeLogoCompanyNorretor(); });
	}

	/// <summary>
	/// Mirrors EndFadeLogoCompanyPartner, but its last step loads the next scene instead of
	/// starting another fade.
	/// </summary>
	private void EndFadeLogoCompanyNorretor()
	{
		if(logoCompanyNorretorCanvasGroup.alpha < 0.05f)
		{
			logoCompanyNorretorCanvasGroup.gameObject.SetActive(false);
			StartNextScene ();
		}
		else
		{
			logoCompanyNorretorCanvasGroup.DOFade(0, logoCompanyNorretorCanvasGroup.alpha * logoCompanyFadeDuration).OnComplete(() => 
			{
				logoCompanyNorretorCanvasGroup.gameObject.SetActive(false);
				StartNextScene ();
			});
		}
	}

	private void OnLogoCompanyButtonClick(CanvasGroup logoCompany)
	{
		// Clearing the tweener makes any later click do nothing, including clicks during the
		// remaining fade. Disabling the button also blocks further clicks on that logo.
		if(logoCompanyTweener != null)
		{
			logoCompanyTweener.Kill();
			logoCompanyTweener = null;
			logoCompany.GetComponent<Button>().interactable = false;
		}
	}

	private void StartNextScene()
	{
        // Defaults to GameLoading. Intro1 is chosen only when the database exists and its intro
        // flag, set by ViewIntro1, is still false.
        bool flagMethod = false;
        if (File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
        {

            DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
            if (!PlayerPrefsRequest.GetBool("Flag_ExecutedVideo_Intro1"))
            {
                flagMethod = true;
            }

            DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect();
        }
        if (flagMethod)
        {
            GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Intro1, 0);
        }
        else
        {
          LoadGame();
        }
	}

	private void LoadGame()
	{
        GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.GameLoading, 0);
	}
}
