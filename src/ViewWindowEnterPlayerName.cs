/*
 * Lets the player type a name, keeps the confirm button usable only while the trimmed text is
 * non-empty, and saves the name to player prefs before the window goes back to the pool. OnEnable
 * fills the field from the saved "Player_Name" entry and shows the placeholder. Start wires the
 * button and the field's events. Each edit re-checks the button, cuts the text to 15 characters
 * and strips every '>'.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowEnterPlayerName : WindowViewBase
{
	[SerializeField]
	private Text m_TextHeader;

	[SerializeField]
	private Button m_ButtonConfirm;

	[SerializeField]
	private Text m_TextButonConfirmActive;

	[SerializeField]
	private Text m_TextButonConfirmDisable;

	[SerializeField]
	private Text m_TextInfo;

	[SerializeField]
	private InputField inputField;

	[SerializeField]
	private Text placeholder;

	public ViewWindowEnterPlayerName()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		this.inputField.text = PlayerPrefsRequest.GetString("Player_Name");
		this.placeholder.gameObject.SetActive(true);
		// The button is disabled first and turned on only if the prefilled text has non-whitespace
		// content, so a saved name of "   " leaves it off.
		this.SetButtonConfirmDisable();
		string text = string.Copy(this.inputField.text);
		if (text.Trim().Length > 0)
		{
			this.SetButtonConfirmActive();
		}
	}

	public override void Start()
	{
		base.Start();
		// Added in Start rather than OnEnable, which runs again each time the object is
		// re-enabled.
		this.m_ButtonConfirm.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnButtonConfirm));
		this.inputField.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnEditField));
		this.inputField.onEndEdit.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnEditEnd));
	}

	/// <summary>
	/// Called by WindowEnterPlayerNameInputFieldScript when the field is pressed.
	/// </summary>
	public  void HidePlaceholder()
	{
		if (this.placeholder.gameObject.activeSelf)
		{
			this.placeholder.gameObject.SetActive(false);
		}
	}

	private void SetButtonConfirmActive()
	{
		this.m_ButtonConfirm.interactable = true;
		this.m_TextButonConfirmActive.gameObject.SetActive(true);
		this.m_TextButonConfirmDisable.gameObject.SetActive(false);
	}

	private void SetButtonConfirmDisable()
	{
		this.m_ButtonConfirm.interactable = false;
		this.m_TextButonConfirmActive.gameObject.SetActive(false);
		this.m_TextButonConfirmDisable.gameObject.SetActive(true);
	}

	private void OnEditEnd(string s)
	{
	}

	private void OnEditField(string s)
	{
		string text = string.Copy(this.inputField.text);
		// The button state is decided on the text as it stands before the truncation and '>'
		// removal below.
		if (text.Trim().Length > 0)
		{
			this.SetButtonConfirmActive();
		}
		else
		{
			this.SetButtonConfirmDisable();
		}
		// Truncation happens before '>' removal: a 16-character entry with one '>' among its first
		// 15 becomes 15 characters, then 14.
		if (inputField.text.Length > 15)
		{
			this.inputField.text = this.inputField.text.Substring(0,15);
		}
		this.inputField.text = this.inputField.text.Replace(">", string.Empty);
	}

	private void OnButtonConfirm()
	{
		this.PlaySound_ButtonClick();
		this.SavePlayerName();
		this.Close();
	}

	private void SavePlayerName()
	{
		// TrimStart with an empty char array strips leading whitespace only, so trailing spaces
		// are saved as typed.
		PlayerPrefsRequest.SetString("Player_Name", this.inputField.text.TrimStart(new char[0]));
	}

	public override void Close()
	{
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowEnterPlayerName,this);
	}

	private void PlaySound_ButtonClick()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
	}

	public sealed override void  SetLocalizationElements()
	{
		// Both button labels get the same continue text, since only one of them is visible at a
		// time.
		TextEx.SetTextAndWrap(this.m_TextHeader, WrapperUILocalization.Instance.GetHeaderHello(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(this.m_TextButonConfirmActive, WrapperUILocalization.Instance.GetButtonContinue(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(this.m_TextButonConfirmDisable, WrapperUILocalization.Instance.GetButtonContinue(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(this.m_TextInfo, WrapperUILocalization.Instance.GetLabelYourName(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(this.placeholder, WrapperUILocalization.Instance.GetLabelEnterYourName(), false, Localization.IsIranStore());
		this.m_TextHeader.font = Localization.GetCurrentFont;
		this.m_TextButonConfirmActive.font = Localization.GetCurrentFont;
		this.m_TextButonConfirmDisable.font = Localization.GetCurrentFont;
		this.m_TextInfo.font = Localization.GetCurrentFont;
		this.placeholder.font = Localization.GetCurrentFont;
	}
}
