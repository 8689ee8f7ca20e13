using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the pooled window views. A ViewWindowControllerBase creates the view inactive; enabling it
/// shows the window (content scales in, then the show events fire), and OnPush fades it out, disables it
/// and fires the deactivate events. Escape acts as the back button of the window opened last.
/// </summary>
public class WindowViewBase : MonoBehaviour
{
	private const float PUSH_FADE_DURATION = 0.25f;

	private static readonly List<WindowViewBase> m_ShownWindows = new List<WindowViewBase>();

	/// <summary>
	/// Unlike the controller's one-shot events, handlers stay subscribed until removed.
	/// </summary>
	public event Action OnShowWindowEvent;
	public event Action OnDeactivateWindowEvent;

	[SerializeField]
	protected GameObject content;

	[SerializeField]
	protected Button buttonClose;

	[SerializeField]
	protected Vector3 scaleFrom = new Vector3(0.5f, 0.5f, 0.5f);

	/// <summary>
	/// Scale units per second of the opening animation.
	/// </summary>
	[SerializeField]
	protected float speed = 5f;

	protected CanvasGroup cg;
	protected Tweener pushTweener;
	protected eWindowState _windowState = eWindowState.closeWindow;

	private ViewWindowControllerBase m_ViewWindowController;
	private Action m_OnShowWindowController;
	private Action m_OnDeactivateWindowController;
	private readonly List<Action> m_OnceDeactivateActions = new List<Action>();
	private bool m_IsWindowShown;
	private int m_ShownFrame;

	public static bool IsThereAnyOpenWindows
	{
		get
		{
			m_ShownWindows.RemoveAll(window => window == null);
			return m_ShownWindows.Count > 0;
		}
	}

	public bool IsWindowShown
	{
		get { return m_IsWindowShown; }
		protected set
		{
			m_IsWindowShown = value;
			m_ShownWindows.Remove(this);
			if (value)
			{
				m_ShownWindows.Add(this);
				m_ShownFrame = Time.frameCount;
			}
		}
	}

	public eWindowState GetWindowState
	{
		get { return _windowState; }
	}

	public Button GetButtonClose
	{
		get { return buttonClose; }
	}

	public GameObject GetWindowContent
	{
		get { return content; }
	}

	public ViewWindowControllerBase ViewWindowController
	{
		get { return m_ViewWindowController; }
	}

	public UnityPoolObject GetUnityPoolElement
	{
		get { return m_ViewWindowController; }
	}

	public void InitViewWindow(ViewWindowControllerBase viewWindowController, Action onShowWindow, Action onDeactivateWindow)
	{
		m_ViewWindowController = viewWindowController;
		m_OnShowWindowController = onShowWindow;
		m_OnDeactivateWindowController = onDeactivateWindow;
	}

	/// <summary>
	/// The action runs once, at the next deactivation.
	/// </summary>
	public void AddOnDeactivateWindowEvent(Action action)
	{
		m_OnceDeactivateActions.Add(action);
	}

	public virtual void Initialize()
	{
	}

	public virtual void Start()
	{
		InitCanvasGroup();
	}

	public virtual void OnEnable()
	{
		_windowState = eWindowState.openingWindow;
		IsWindowShown = true;
		InitCanvasGroup();
		cg.blocksRaycasts = true;
		cg.interactable = true;
		transform.SetAsLastSibling();
		PlaySound_OpenWindow();
		if (content != null)
		{
			content.transform.DOScale(scaleFrom, speed).From().SetSpeedBased().OnComplete(OnContentShown);
		}
		else
		{
			OnContentShown();
		}
	}

	public virtual void OnDisable()
	{
		IsWindowShown = false;
	}

	public virtual void Update()
	{
		if (IsWindowShown && m_ShownFrame < Time.frameCount && Input.GetKeyDown(KeyCode.Escape)
			&& m_ShownWindows[m_ShownWindows.Count - 1] == this)
		{
			OnAndroidBackButton();
		}
	}

	public virtual void OnAndroidBackButton()
	{
		Close();
	}

	public virtual void Close()
	{
		OnPush();
	}

	public virtual void StartPush()
	{
	}

	/// <summary>
	/// Fades the window out, then disables it, restores scale, alpha and input for the next show and
	/// fires the deactivate events. A push while hidden or already fading does nothing.
	/// </summary>
	public virtual void OnPush()
	{
		if (pushTweener != null || !gameObject.activeInHierarchy)
		{
			return;
		}
		InitCanvasGroup();
		PlaySound_CloseWindow();
		cg.blocksRaycasts = false;
		cg.interactable = false;
		pushTweener = cg.DOFade(0f, PUSH_FADE_DURATION).OnComplete(() =>
		{
			pushTweener = null;
			UnityPoolObjectOnPush();
			if (content != null)
			{
				content.transform.localScale = Vector3.one;
			}
			cg.alpha = 1f;
			DeactivateWindow();
			_windowState = eWindowState.closeWindow;
			cg.blocksRaycasts = true;
			cg.interactable = true;
		});
	}

	public virtual void SetLocalizationElements()
	{
	}

	protected void InitCanvasGroup()
	{
		if (cg == null)
		{
			cg = GetComponent<CanvasGroup>();
			if (cg == null)
			{
				cg = gameObject.AddComponent<CanvasGroup>();
			}
		}
	}

	protected void ShowWindow()
	{
		if (OnShowWindowEvent != null)
		{
			OnShowWindowEvent();
		}
		if (m_OnShowWindowController != null)
		{
			m_OnShowWindowController();
		}
	}

	protected void DeactivateWindow()
	{
		IsWindowShown = false;
		if (OnDeactivateWindowEvent != null)
		{
			OnDeactivateWindowEvent();
		}
		Action[] onceActions = m_OnceDeactivateActions.ToArray();
		m_OnceDeactivateActions.Clear();
		foreach (Action action in onceActions)
		{
			action();
		}
		if (m_OnDeactivateWindowController != null)
		{
			m_OnDeactivateWindowController();
		}
	}

	/// <summary>
	/// What UnityPoolObject.OnPush does for a pooled object: the view itself is disabled.
	/// </summary>
	protected void UnityPoolObjectOnPush()
	{
		gameObject.SetActive(false);
	}

	protected virtual void PlaySound_OpenWindow()
	{
		WrapperUISound.Instance.PlaySound_WindowOpen();
	}

	protected virtual void PlaySound_ShowWindow()
	{
	}

	protected virtual void PlaySound_CloseWindow()
	{
		WrapperUISound.Instance.PlaySound_WindowClose();
	}

	private void OnContentShown()
	{
		PlaySound_ShowWindow();
		ShowWindow();
	}
}
