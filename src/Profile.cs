/*
 * Static store of the player's profile, resource and booster models, filled by
 * LoadAllDataProfileModel, which must run before any other member is used. Each edit method
 * changes the cached model and saves it through the matching request class. It then raises the
 * matching static Action so listeners can refresh. Currency, resource and booster edits refuse any
 * change that would drive a count below zero. Some of them play a sound on a positive change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model;
using DG.Tweening;

public class Profile {

	public static int completedTutorialByLocation = 0;

	public static Action onEditHeadCurrencyCount;
	public static Action onEditSoftCurrencyCount;
	public static Action onEditResourceCurrencyCount;
	public static Action onEditLifeCount;
	public static Action onEditLifeControl;
	public static Action onEditCurrentLevel;
	public static Action onEditLocalNameUser;
	public static Action onEditLanguageLocalization;
	public static Action<int,eBooster> onEditCountBooster;
	public static Action<string> onEditLifeTimer;

	/// <summary>
	/// Null until LoadAllDataProfileModel runs; every edit method dereferences it.
	/// </summary>
	static ModelProfile m_profileModel;
	
	static List<ModelResources> m_modelResources;
	static List<ModelBooster> m_modelBooster;

	static public void EditLanguageLocalization(string languageLocalization)
	{
		m_profileModel.language_localization = languageLocalization;

		PlayerPrefsControll.SetStringValuePleyerPrefs (PlayerPrefsControll.ePlayerPrefsStringKey.localization_language, languageLocalization);
		UserProfileRequest.UpdateProfile (m_profileModel);
	}

	static public void LoadAllDataProfileModel()
	{
		m_profileModel = UserProfileRequest.LoadUserProfile();
		m_modelResources = ResourcesRequest.GetAllResources();
		m_modelBooster = BoosterRequest.GetAllBooster ();
	}
	
	static public bool EditHeadCurrencyCount (int count)
	{
		// A change that would leave the balance negative is refused with no save or event: with 50
		// coins, count -60 returns false.
		if (m_profileModel.head_currency_count + count >= 0)
		{
		    if (count > 0)
            {
				WrapperUISound.Instance.PlaySound_AddHardCurrency();
		    }

			m_profileModel.head_currency_count += count;

			UserProfileRequest.UpdateProfile(m_profileModel);

			if (onEditHeadCurrencyCount != null)
			{
				onEditHeadCurrencyCount();
			}
			
			return true;
		}
		return false;
	}

	public static void AddCountSesion ()
	{
		m_profileModel.count_session++;

		UserProfileRequest.UpdateProfile(m_profileModel);
	}

	/// <summary>
	/// With check true only affordability is tested: the result tells whether the change fits, and
	/// nothing is changed, saved or announced.
	/// </summary>
	static public bool EditSoftCurrencyCount(int count, bool check = false)
	{
		if (m_profileModel.soft_currency_count + count >= 0)
		{
		    if (!check)
            {
                if (count > 0)
                {
					WrapperUISound.Instance.PlaySound_AddSoftCurrency();
                }

				m_profileModel.soft_currency_count += count;

				UserProfileRequest.UpdateProfile(m_profileModel);

				if (onEditSoftCurrencyCount != null) {
					onEditSoftCurrencyCount ();
				}
            }
			
			return true;
		}

		return false;
	}

	static public void Setlast_time_enter_game(string time)
	{
		// A null time keeps the previous value, but the profile is still saved.
		if (time != null) {
			m_profileModel.last_time_enter_game = time;
		}
		UserProfileRequest.UpdateProfile (m_profileModel);
	}

	static public void EditLocalNameUser(string userName)
	{
		m_profileModel.local_name_user = userName;
		
		if (onEditLocalNameUser != null)
		{
			onEditLocalNameUser();
		}
		
		UserProfileRequest.UpdateProfile(m_profileModel);
	}

	/// <summary>
	/// The timer text is not stored on the profile; it is only forwarded to listeners before the
	/// profile is saved.
	/// </summary>
	static public void EditLIfeTimer(string lifeTimer)
	{
		if (onEditLifeTimer != null)
		{
			onEditLifeTimer(lifeTimer);
		}
		
		UserProfileRequest.UpdateProfile(m_profileModel);
	}

	/// <summary>
	/// Soft and hard map to the two currencies. Any other value is routed by its name to the
	/// resource or booster enum member of the same name, and a name defined in both enums edits
	/// both.
	/// </summary>
	public static void EditCountCollectables(eCollectables rewardType, int value)
	{
		if (rewardType == eCollectables.soft)
		{	
			Profile.EditSoftCurrencyCount(value);
		}
		
		if (rewardType == eCollectables.hard){	
			Profile.EditHeadCurrencyCount(value);
		}
		
		if (Enum.IsDefined(typeof(eResource), rewardType.ToString()))
		{
			Profile.EditCountResource((eResource)Enum.Parse(typeof(eResource), rewardType.ToString()), value);
		}
		
		if (Enum.IsDefined(typeof(eBooster), rewardType.ToString()))
		{
			Profile.EditCountBooster((eBooster)Enum.Parse(typeof(eBooster), rewardType.ToString()), value);
		}
	}

	public static void UpdateProfile()
	{
		UserProfileRequest.UpdateProfile(m_profileModel);
	}
	
	public static void EditCountResource(eResource resource, int count)
	{
		ModelResources modelData = m_modelResources.Find(x=>x.name == resource.ToString());
		
		if (modelData.count + count >= 0)
		{
            if (count > 0)
            {
				WrapperUISound.Instance.PlaySound_AddResources();
            }

			modelData.count += count;
			ResourcesRequest.UpdateResources(modelData);
			if (onEditResourceCurrencyCount != null)
			{
				onEditResourceCurrencyCount();
			}
		
		} else {
		}
	}

	/// <summary>
	/// Unlike the enum overload, this one plays no sound and can test affordability with check
	/// true, returning whether the change fits.
	/// </summary>
	public static bool EditCountResource(string resource, int count, bool check = false)
	{
		ModelResources modelData = m_modelResources.Find(x=>x.name == resource);
		
		if (modelData.count + count >= 0)
		{
            if (!check)
            {
				modelData.count += count;
				ResourcesRequest.UpdateResources(modelData);
				if (onEditResourceCurrencyCount != null)
				{
					onEditResourceCurrencyCount();
				}
            }

			return true;
		
		}

		return false;
	}

	/// <summary>
	/// Boosters follow the same non-negative rule but play no sound, and listeners receive the new
	/// count together with the booster.
	/// </summary>
	public static void EditCountBooster(eBooster booster, int count)
	{
		ModelBooster modelData = m_modelBooster.Find(x=>x.name == booster.ToString());
		
		if (modelData.count + count >= 0)
		{
			modelData.count += count;
			BoosterRequest.UpdateBooster(modelData);
			if (onEditCountBooster != null)
			{
				onEditCountBooster(modelData.count, booster);
			}
		
		} else {
		}
	}

	public static ModelProfile GetProfileModel
	{
		get {return m_profileModel;}
	}
	
	public static List<ModelResources> GetModelResources
	{
		get {return m_modelResources;}
	}
	
	public static List<ModelBooster> GetModelBooster
	{
		get {return m_modelBooster;}
	}
}
