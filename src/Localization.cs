/*
 * Holds the current language's key-to-text table and UI font for the whole game. It picks a
 * language from the profile, saved preferences, the device language or the store platform, then
 * loads and parses a language XML into the table. Listeners on OnLanguageChage are notified after
 * each load attempt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;


public static class Localization
{
	#region Fields

	static readonly string localizationPath;
	static readonly string baseLocalizationPath = "Localization/";
	static readonly string defaultFont = "ALS Malina";

	static Dictionary<string,string> listLocalization;
	static Font _currentFont;
	public static Action OnLanguageChage;

	#endregion

	#region Ctor

	/// <summary>
	/// The static constructor runs before first use. It loads the default font and a language from
	/// the Resources copy, without touching the profile.
	/// </summary>
	static Localization()
	{
		localizationPath = Application.streamingAssetsPath + "/Assets/Localization/";
		listLocalization = new Dictionary<string, string>();
		_currentFont = new Font();

		SetLocalizationSettings(false);
	}

	public static bool IsIranStore()
	{
		// True only when the build targets the Cafe Bazaar store platform.
		if ( ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR )
		{
			return true;
		}
		return false;
	}

	#endregion

	#region Public methods

	public static void SetLocalizationSettings(bool usingDatabase = true)
	{
		string baseFontName = defaultFont;
		if ( usingDatabase )
		{
			baseFontName = Profile.GetProfileModel.name_current_font;
		}

		_currentFont = Resources.Load<Font>("Fonts/" + baseFontName) ;

		// A language stored in the profile wins and is read from the StreamingAssets XML.
		// Otherwise the code falls back to saved PlayerPrefs, then the device language.
		if ( usingDatabase && Profile.GetProfileModel.language_localization != string.Empty )
		{
			LoadLocalization(Profile.GetProfileModel.language_localization);
		}
		else
		{
			// на ранних версиях нет настроек в таблице - сетаем по умолчанию
			string localizationName = "EN";
			if ( PlayerPrefsControll.GetStringValuePleyerPrefs(PlayerPrefsControll.ePlayerPrefsStringKey.localization_language) != "" )
			{
				localizationName = PlayerPrefsControll.GetStringValuePleyerPrefs(PlayerPrefsControll.ePlayerPrefsStringKey.localization_language);
			}
			else
			{
				if ( Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian )
					localizationName = "RU";
				
				else if ( Application.systemLanguage == SystemLanguage.Spanish )
					localizationName = "ES";
				
				else if ( Application.systemLanguage == SystemLanguage.German )
					localizationName = "DE";
				
				else if ( Application.systemLanguage == SystemLanguage.French )
					localizationName = "FR";
				
				else if ( Application.systemLanguage == SystemLanguage.Portuguese )
					localizationName = "PT";

				else if ( Application.systemLanguage == SystemLanguage.Italian )
					localizationName = "IT";

				else
					localizationName = "EN";
			}
			// The Cafe Bazaar store forces "IR", overriding both the saved preference and the
			// device language.
			if( ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR )
			{
				localizationName = "IR";
			}

			if ( usingDatabase )
			{
				Profile.EditLanguageLocalization(localizationName);
			}
			// usingDatabase also picks the source: true reads StreamingAssets XML, false reads the
			// Resources TextAsset.
			LoadLocalization(localizationName, usingDatabase);
		}
	}

	/// <summary>
	/// Loads the localization.
	/// </summary>
	/// <param name="fileName">Path to localization file.</param>
	public static void LoadLocalization(string fileName, bool fromAssetBundle = true)
	{
		// Clearing first means a failed load leaves an empty table, so every lookup then logs an
		// error and returns an empty string.
		listLocalization.Clear();
		try
		{
			string dataText;
			byte[] data;
			if (fromAssetBundle == true)
			{
				string pathFile = localizationPath + fileName + ".xml";
				// A path containing "://", such as StreamingAssets on Android, cannot be read with
				// File. It is fetched through WWW and this thread waits until the request is done.
				if (pathFile.Contains("://"))
				{
					var www = new WWW(pathFile);
					while (!www.isDone)
					{
						
					}
					dataText = www.text;
				}
				else
				{
					dataText = File.ReadAllText(pathFile);
				}
				// Turns the double-escaped "&amp;#" back into "&#", so numeric character
				// references in the file are decoded into characters by the XML reader.
				dataText = dataText.Replace("&amp;#","&#");
				data = System.Text.Encoding.UTF8.GetBytes(dataText);
			}
			else
			{
				string pathFile = baseLocalizationPath + fileName;
				var textAsset = Resources.Load<TextAsset>(pathFile);
				data = textAsset.bytes;
			}

			var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(XMLSerializableLanguage));
			var memoryStream = new System.IO.MemoryStream(data );
			// DTD processing is set to ignore and XmlResolver to null, so the reader does not
			// fetch external resources while parsing.
			var xmlReader = System.Xml.XmlReader.Create(memoryStream, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore, XmlResolver = null });

			XMLSerializableLanguage serializableLanguage = xmlSerializer.Deserialize(xmlReader) as XMLSerializableLanguage;

			ConvertDictionary(serializableLanguage);
		}
		catch(System.Exception e)
		{
			Debug.Log("no localization");
		}
		
		// Listeners are notified even when loading failed.
		if(OnLanguageChage != null)
			OnLanguageChage.Invoke();
	}

	private static void ConvertDictionary(XMLSerializableLanguage serializableLanguage)
	{
		foreach (var element in serializableLanguage.language)
		{
			// Dictionary.Add throws on a repeated key. The catch in LoadLocalization then leaves
			// the table holding only the entries added before the duplicate.
			listLocalization.Add(element.key, element.value);
		}
	}

	/// <summary>
	/// Find correct localization for string from dictionary
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string GetLocalizationStrign(string key)
	{
		// A missing key returns string.Empty instead of null, so callers can assign the result
		// straight to UI text.
		if (listLocalization.ContainsKey(key))
		{
			return listLocalization[key];
		}
		Debug.LogError("[Localization:GetLocalizationString]: No localization for key: " + key);

		return string.Empty;
	}

	public static Font GetCurrentFont
	{
		get {return _currentFont;}
	}

	public static string[] FindAllOf(string tamplate)
	{
		// Matches by substring anywhere in the key, not by prefix, and returns the keys in the
		// dictionary's enumeration order.
		var keys = listLocalization.Keys.Where(key => key.Contains(tamplate));

		return keys.ToArray();
	}
	#endregion
}
