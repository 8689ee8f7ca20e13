/*
 * Lists the match-3 levels already passed as cells cloned from a hidden template. Picking one
 * stores it as the selected level, loads it, opens the intro window and closes this one. The
 * intro's start action then loads the match-3 scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowSelectMatch3Level : WindowViewBase
{
	[SerializeField]
	private Text textHeader;

	[SerializeField]
	private Transform contentTransform;

	[SerializeField]
	private GameObject levelSelectCellObject;

	public void Awake()
	{
		// Built in Awake, so the list reflects the level reached when this instance was created.
		this.PrepareLevelSelectCellList();
	}

	public override void Start()
	{
		base.Start();
		this.buttonClose.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Close));
	}

	private void PrepareLevelSelectCellList()
	{
		// The template stays hidden; only its clones are activated.
		this.levelSelectCellObject.SetActive(false);
		int current_level = Profile.GetProfileModel.current_level;
		// Covers levels 1 to current_level − 1: a current_level of 5 gives cells 1–4, and a
		// current_level of 1 or less gives none.
		for (int i = 1; i <= current_level - 1; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.levelSelectCellObject, this.contentTransform);
			gameObject.GetComponent<WindowSelectMatch3LevelCell>().Init(this, i);
			gameObject.SetActive(true);
		}
	}

	public void OnSelectLevel(int levelNumber)
	{
		// The choice is stored as a string before LoadLevel runs.
		PlayerPrefsRequest.SetString("Selected_Match3_Level", levelNumber.ToString());
		LevelDescription.Instance.LoadLevel(false);
		ViewWindowMatch3Intro viewWindowMatch3Intro = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro).GetViewWindow() as ViewWindowMatch3Intro;
		viewWindowMatch3Intro.Initialize();
		UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro);
		// The scene load waits for the intro window's start action; this window closes right away.
		viewWindowMatch3Intro.OnStartGameAction += delegate()
		{
			GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Match3Scene, 0f);
		};
		this.Close();
	}

	public override void Close()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowSelectMatch3Level, this.GetUnityPoolElement);
	}

	public sealed override void SetLocalizationElements()
	{
		TextEx.SetTextAndWrap(this.textHeader, WrapperUILocalization.Instance.GetHeaderChooseLevel(), false, Localization.IsIranStore());
		this.textHeader.font = Localization.GetCurrentFont;
	}
}
