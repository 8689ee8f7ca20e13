/*
 * Closes a finished location. On enable it flags the next location as needing unlock and queues a
 * header animation for when the window is shown. From StartPush its content stays hidden until the
 * location progress bar raises OnFinishAllAnimation; the content then scales in. Closing pushes
 * the window to the pool, and on deactivation it loads the Planets scene if the game DB lists a
 * next location, or opens the to-be-continued window otherwise.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowLocationEnd : WindowViewBase
{
	[SerializeField]
	private Text m_TextButtonContinue;

	[SerializeField]
	private Text _textShareInfo;

	[SerializeField]
	private Image _share;

	[SerializeField]
	private GameObject _header;

	public ViewWindowLocationEnd()
	{
	}

	public override void Start()
	{
		this.StartPush();
		base.Start();
		this.buttonClose.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Close));
		// The content appears only after the progress bar has finished all its animations.
		ViewProgressBarrOnLocation.Instance.OnFinishAllAnimation += new Action(this.ShowContentWindow);
	}

	public override void OnEnable()
	{
		this.UnlockNewLocation();
		// An index equal to childCount places the window last among its siblings, so it draws
		// above them.
		this.gameObject.transform.SetSiblingIndex(this.gameObject.transform.parent.transform.childCount);
		this.IsWindowShown = true;
		// The header starts at scale 1.5 with its first child at zero. Its image fades in over 0.3
		// s while it shrinks to 1 over 0.4 s with overshoot, then the child grows to 1, and only
		// then is the star particle child, found by name, activated.
		this.OnShowWindowEvent += delegate
		{
			this._header.transform.GetChild(0).transform.localScale = Vector3.zero;
			this._header.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			this._header.GetComponent<Image>().DOFade(1f, 0.3f).SetEase(Ease.Linear);
			this._header.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack).OnComplete(delegate
			{
				this._header.transform.GetChild(0).transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack).OnComplete(delegate
				{
					this._header.transform.Find("TA_M3_Particle_Star").gameObject.SetActive(true);
				});
			});
		};
		WrapperUISound.Instance.PlaySound_ChapterCompleteCongrats();
	}

	public override void StartPush()
	{
		base.StartPush();
		this.content.SetActive(false);
	}

	private void ShowContentWindow()
	{
		this.content.SetActive(true);
		if (this.content != null)
		{
			// From() tweens from scaleFrom up to the current scale, and SetSpeedBased makes speed
			// a rate rather than a duration. ShowWindow and the open-box sound wait for the tween
			// to complete.
			this.content.transform.DOScale(this.scaleFrom, this.speed).From<Tweener>().SetSpeedBased<Tweener>().OnComplete(delegate
			{
				this.ShowWindow();
				WrapperUISound.Instance.PlaySound_ChapterCompleteOpenBox();
			});
		}
		else
		{
			this.ShowWindow();
		}
		this.PlaySound_OpenWindow();
	}

	public void SetSpriteShare(Sprite spriteShare, string nameIcon)
	{
		this._share.sprite = spriteShare;
		// The localization key is built from the icon name, e.g. "Moon" gives "Text_Moon".
		string text = "Text_" + nameIcon;
		TextEx.SetTextAndWrap(this._textShareInfo, Localization.GetLocalizationStrign(text), false, Localization.IsIranStore());
	}

	public override void Close()
	{
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowLocationEnd.ToString(), this);
		// The next location is the current enum value plus one, e.g. 2 gives 3; it is matched
		// against the DB by its enum name.
		eNameLocation nextLocation = (eNameLocation)(GameManager.Instance.LocatioinManager.VievLocation.Location + 1);
		List<ModelInfoLocationInGameDB> list = RequestPlanet.GetAllInfoPlanetsInGameDB();
		if (list.Find((ModelInfoLocationInGameDB x) => x.name_location == nextLocation.ToString()) != null)
		{
			// These handlers run when the window deactivates after the pool push, not immediately.
			this.OnDeactivateWindowEvent += delegate
			{
				GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Planets, 0f);
			};
		}
		else
		{
			this.OnDeactivateWindowEvent += delegate
			{
				ViewWindowToBeContinued viewWindowToBeContinued = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued).GetViewWindow() as ViewWindowToBeContinued;
				viewWindowToBeContinued.InitLastLocation();
				UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
			};
		}
	}

	private void UnlockNewLocation()
	{
		eNameLocation nextLocation = (eNameLocation)(GameManager.Instance.LocatioinManager.VievLocation.Location + 1);
		List<ModelInfoPlanet> infoPlanetByNumber = RequestPlanet.GetInfoPlanetByNumber(0);
		ModelInfoPlanet modelInfoPlanet = infoPlanetByNumber.Find((ModelInfoPlanet item) => item.location_name == nextLocation);
		if (modelInfoPlanet == null)
		{
			modelInfoPlanet = new ModelInfoPlanet();
			// The id is one above the enum value, e.g. location 3 gets id 4.
			modelInfoPlanet.location_id = (int)(nextLocation + 1);
			modelInfoPlanet.location_activate = false;
			modelInfoPlanet.location_enable = false;
			modelInfoPlanet.location_name = nextLocation;
			modelInfoPlanet.need_unlock = false;
			modelInfoPlanet.progress = 0;
		}
		// Only a location not yet enabled is flagged and written back; a newly built default
		// record is always written, since its location_enable is false.
		if (!modelInfoPlanet.location_enable)
		{
			modelInfoPlanet.need_unlock = true;
			RequestPlanet.UpdateInfoPlanet(modelInfoPlanet);
		}
	}

	public sealed override void SetLocalizationElements()
	{
		TextEx.SetTextAndWrap(this.m_TextButtonContinue, WrapperUILocalization.Instance.GetButtonContinue(), false, Localization.IsIranStore());
		this.m_TextButtonContinue.font = Localization.GetCurrentFont;
	}
}
