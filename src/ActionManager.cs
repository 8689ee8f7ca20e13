using NodeInspector.DialogueNodes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the story graph (DialogueSequence) of the active task or background task: the nodes run on
/// this component from the start node on, each starting the next; a skip plays the rest of the graph
/// at once behind the "some time later" window.
/// </summary>
public class ActionManager : MonoBehaviour
{
	public static ActionManager Instance { get; private set; }

	[SerializeField]
	private Button m_ButtonSkip;

	private DialogueSequence m_Action;

	public DialogueSequence GetActivateAction
	{
		get { return m_Action; }
	}

	private void Awake()
	{
		Instance = this;
		if (m_ButtonSkip != null)
			m_ButtonSkip.onClick.AddListener(SkipAction);
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void LoadAction(DialogueSequence action)
	{
		m_Action = action;
	}

	/// <summary>
	/// Every node is reset and linked to the nodes before it, then the start node runs. A task's story
	/// hides the buttons and blocks the camera until EventAllComplate ends the chain; a background
	/// story only holds the player's camera and catches taps on the location.
	/// </summary>
	public void StartAction()
	{
		if (m_Action == null || m_Action.StartItem == null)
		{
			Debug.LogError("[ActionManager:StartAction]: No action to start.");
			return;
		}
		m_Action.Items.ForEach(node => node.Init());
		m_Action.Items.ForEach(node => node.monoBehaviour = this);

		if (TaskManager.Instance.GetActiveTaskNodeBase is BackgroundTaskNode)
		{
			MoveCamera.SetCameraStateControl(ControlMark.BackgroundAction, CameraStateMark.controlledByPlayer, false, false);
			ViewUIButtons.Instance.GetInterceptorOfLocationClickEvents.EnableDamper();
		}
		else
		{
			// The first story of a chain; the following ones of the same chain keep its state.
			if (EventAllComplate.onFinishTaskChain == null)
			{
				ViewUIButtons.Instance.SetUIButtonState(ViewUIButtons.UIButtonStateControlMark.actionMode, false);
				MoveCamera.SetCameraStateControl(ControlMark.Action, CameraStateMark.autoControlledOutsideTheAction, false, false);
			}
			UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowDamper);
		}

		foreach (ViewEventBaseObjectController controller in ObjectsManager.GetViewEventObjectController)
			controller.OnStartPlayEvent();

		m_Action.StartItem.StartEvent();
	}

	/// <summary>
	/// Opens the "some time later" window, kept open, and once it shows skips the graph from its start
	/// node; each node finishes its work at once and EventAllComplate closes the window.
	/// </summary>
	public void SkipAction()
	{
		if (m_Action == null || TaskManager.Instance.GetActiveTaskNode == null)
			return;
		DialogueSequence action = m_Action;
		ViewWindowControllerBase window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater);
		ViewWindowSomeTimeLater view = window.GetViewWindow() as ViewWindowSomeTimeLater;
		view.autoClose = false;
		if (window.IsWindowShown)
		{
			action.StartItem.SkipEvent();
			return;
		}
		window.OnShowWindowEvent += () =>
		{
			// The story may have ended by itself while the window faded in: nothing is left to skip.
			if (m_Action == action && TaskManager.Instance.GetActiveTaskNode != null)
				action.StartItem.SkipEvent();
			else
			{
				view.autoClose = true;
				view.Close();
			}
		};
		UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater);
	}

	/// <summary>
	/// Stops a playing background story (when the location is left), giving the camera and the taps
	/// back; immediately also hides its speech bubbles at once.
	/// </summary>
	public void StopBackgroundAction(bool immediately)
	{
		if (!(TaskManager.Instance != null && TaskManager.Instance.GetActiveTaskNodeBase is BackgroundTaskNode))
			return;
		StopAllCoroutines();
		if (immediately)
			ViewDialogueCanvas.DeactivateAllMessageImmediately();
		TaskManager.Instance.GetActiveTaskNodeBase = null;
		m_Action = null;
		MoveCamera.SetCameraStateControl(ControlMark.BackgroundAction, CameraStateMark.controlledByPlayer, true, false);
		if (ViewUIButtons.Instance != null)
			ViewUIButtons.Instance.GetInterceptorOfLocationClickEvents.DisableDamper();
	}
}
