/*
 * A task cell in the task panel window. SetInfo loads the icon and stores a predicate.
 * ActivateTask runs on enable and on start. When the predicate returns true it shows the light and
 * the available-task animation; otherwise it hides both. The start button runs BtnOnStartTask if
 * one is set, then pops the task-select window.
 */
using DG.Tweening;
using NodeInspector.DialogueNodes;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewCellTaskWindowPanel : MonoBehaviour
{
	[SerializeField]
	private Image _iconTask;
	[SerializeField]
	private Button _buttonStartTask;
	[SerializeField]
	private GameObject _light;
	[SerializeField]
	private GameObject _iconComplateTask;
	[SerializeField]
	private DOTweenAnimation _iconAvailableTask;

	public Vector3 finishPosition;
	public Transform startPosition;

	public string nameTask;
	/// <summary>
	/// Null until SetInfo. While it is null, CheckActivateTask returns false and ActivateTask hides
	/// the light.
	/// </summary>
	private Func<bool> _checkActivateTask;

	public Action BtnOnStartTask;

	public Button GetButtonStartTask { get { return _buttonStartTask; } }

	public GameObject GetIconComplateTask
	{
		get
		{
			return _iconComplateTask;
		}

		private set
		{
		}
	}

	public DOTweenAnimation GetAnimationIconAvailableTask
	{
		get
		{
			return _iconAvailableTask;
		}
	}

	private void OnEnable()
	{
		ActivateTask();
	}

	private void Start()
	{
		ActivateTask();
		_buttonStartTask.onClick.AddListener(OnButtonStartTask);
	}

	public void ActivateIconComplateTask()
	{
		// Swaps the available icon for the completed one. If any of the references is missing,
		// only an error is logged.
		if (_iconAvailableTask != null && _iconAvailableTask.gameObject != null && _iconComplateTask != null && _iconComplateTask.gameObject != null)
		{
			_iconAvailableTask.gameObject.SetActive(false);
			_iconComplateTask.gameObject.SetActive(true);
		}
		else
		{
			Debug.LogError("[ViewCellTaskWindowPanel:ActivateIconComplateTask]: iconAvailableTask or iconComplateTask is NULL!");
		}
	}

	public void EnableButtonStartTask()
	{
		_buttonStartTask.interactable = true;
	}

	public void DisableButtonStartTask()
	{
		_buttonStartTask.interactable = false;
	}

	public void OnButtonStartTask()
	{
		if (BtnOnStartTask != null)
		{
			BtnOnStartTask();
		}

		// The pop happens even when no callback is set.
		UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowTaskSelect);
	}

	public bool CheckActivateTask()
	{
		if (_checkActivateTask != null)
		{
			return _checkActivateTask();
		}

		return false;
	}

	public void ActivateTask()
	{
		if (_checkActivateTask != null && _checkActivateTask())
		{
			_light.SetActive(true);

			// The tween restarts only when the icon was hidden, so an icon that is already showing
			// keeps its current animation.
			if (!_iconAvailableTask.gameObject.activeSelf)
			{
				_iconAvailableTask.DORestart();
				_iconAvailableTask.gameObject.SetActive(true);
			}
		}
		else
		{
			_light.SetActive(false);

			_iconAvailableTask.gameObject.SetActive(false);
		}
	}

	public void DeactivateTask()
	{
		_light.SetActive(false);
	}


	public void SetInfo(NodeInspector.DialogueNodes.eNameImageForTask nameSpriteTask, string nameTask, Func<bool> checkActivateTask)
	{
		// Loads the sprite by the enum member's name, with auto-unload.
		_iconTask.sprite = ObjectsManager.LoadSpriteWithAplicationDataPath(nameSpriteTask.ToString(), ObjectsManager.TypeOfDownloadSprite.autoUnload);
		this.nameTask = nameTask;
		_checkActivateTask = checkActivateTask;
	}

	/// <summary>
	/// Clears the sprite, then unloads it by its saved name. When no sprite is set, nothing
	/// happens.
	/// </summary>
	public void UnloadIconTaskSprite()
	{
		if (_iconTask.sprite != null)
		{
			string spriteName = _iconTask.sprite.name;

			_iconTask.sprite = null;

			ObjectsManager.UnloadLoadedSprite(spriteName);
		}
	}
}
