using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Level intro: the level number and the pair boosters the player may take into the level, each
/// once its level is reached and while one is left. Start takes the chosen boosters from the
/// profile and marks them for the board (refunded if the level is left before the first swap),
/// then raises OnStartGameAction; Close raises OnCloseMatch3IntoWindowAction. The handlers fire
/// once: Initialize clears them before the caller subscribes.
/// </summary>
public class ViewWindowMatch3Intro : WindowViewBase
{
	[SerializeField] private Text m_TextHeader;
	[SerializeField] private Text m_TextSelectBoosters;
	[SerializeField] private Button m_ButtonStart;
	[SerializeField] private Text m_TextStartButton;
	[SerializeField] private Toggle m_ToggleBoosterComboSM;
	[SerializeField] private Text m_TextBoosterComboSMCount;
	[SerializeField] private Toggle m_ToggleBoosterComboXXL;
	[SerializeField] private Text m_TextBoosterComboXXLCount;
	[SerializeField] private Toggle m_ToggleBoosterComboLXXL;
	[SerializeField] private Text m_TextBoosterComboLXXLCount;

	public event Action OnStartGameAction;
	public event Action OnCloseMatch3IntoWindowAction;

	public override void Start()
	{
		base.Start();
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(Close);
		}
		m_ButtonStart.onClick.AddListener(StartGame);
	}

	public override void Initialize()
	{
		OnStartGameAction = null;
		OnCloseMatch3IntoWindowAction = null;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderM3LevelWithNumber(), false, Localization.IsIranStore());
		InitBooster(m_ToggleBoosterComboSM, m_TextBoosterComboSMCount, eBooster.booster_Combo_S_M, Match3Manager.LEVEL_ID_SHOW_BOOSTER_S_M);
		InitBooster(m_ToggleBoosterComboXXL, m_TextBoosterComboXXLCount, eBooster.booster_Combo_XXL, Match3Manager.LEVEL_ID_SHOW_BOOSTER_XXL);
		InitBooster(m_ToggleBoosterComboLXXL, m_TextBoosterComboLXXLCount, eBooster.booster_Combo_L_XXL, Match3Manager.LEVEL_ID_SHOW_BOOSTER_L_XXL);
	}

	private void InitBooster(Toggle toggle, Text textCount, eBooster booster, int levelShowBooster)
	{
		int count = Profile.GetModelBooster.Find(x => x.name == booster.ToString()).count;
		toggle.isOn = false;
		toggle.interactable = Profile.GetProfileModel.current_level >= levelShowBooster && count > 0;
		TextEx.SetTextAndWrap(textCount, count.ToString(), false, Localization.IsIranStore());
	}

	private void TakeBooster(Toggle toggle, eBooster booster)
	{
		if (toggle.isOn && toggle.interactable)
		{
			Profile.EditCountBooster(booster, -1);
			PlayerPrefs.SetInt(booster.ToString(), 1);
		}
	}

	/// <summary>
	/// The level to load is an event level when the intro opens on the event map, or on a restart
	/// of an event level.
	/// </summary>
	private void StartGame()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		TakeBooster(m_ToggleBoosterComboSM, eBooster.booster_Combo_S_M);
		TakeBooster(m_ToggleBoosterComboXXL, eBooster.booster_Combo_XXL);
		TakeBooster(m_ToggleBoosterComboLXXL, eBooster.booster_Combo_L_XXL);
		string scene = SceneManager.GetActiveScene().name;
		bool isGameEventThreeSteps = scene == Match3Manager.GAME_EVENT_THREE_STEPS_SCENE_NAME
			|| (scene == Match3Manager.MATCH3_SCENE_NAME && LevelDescription.Instance.IsLevelGameEventThreeStep());
		PlayerPrefs.SetInt(Match3Manager.PLAYER_PREFS_GAME_EVENT_THREE_STEPS_SCENE_NAME, isGameEventThreeSteps ? 1 : 0);
		Action onStart = OnStartGameAction;
		CloseDialog();
		if (onStart != null)
		{
			onStart();
		}
	}

	public override void Close()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		Action onClose = OnCloseMatch3IntoWindowAction;
		CloseDialog();
		if (onClose != null)
		{
			onClose();
		}
	}

	private void CloseDialog()
	{
		Initialize();
		UnityPoolManager.Instance.Push(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro, GetUnityPoolElement);
	}

	public override void SetLocalizationElements()
	{
		TextEx.SetTextAndWrap(m_TextSelectBoosters, WrapperUILocalization.Instance.GetLabelM3SelectBoosters(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(m_TextStartButton, WrapperUILocalization.Instance.GetButtonPlay(), false, Localization.IsIranStore());
		m_TextHeader.font = Localization.GetCurrentFont;
		m_TextSelectBoosters.font = Localization.GetCurrentFont;
		m_TextStartButton.font = Localization.GetCurrentFont;
	}
}
