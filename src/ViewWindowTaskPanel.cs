/*
 * Keeps a side panel of task cells, each cloned from a hidden template, and animates cells in and
 * out as tasks are added and finished. allViewCell and _allViewCellTaskGreed are parallel lists,
 * so an index in one names the same task in the other. DestroyCell does not animate at once: it
 * queues a completion-icon action that runs after IShowWindow slides the panel in, and only then
 * does the cell fly to the progress bar while the rest move up. Cells added while the panel is
 * hidden wait in allShowCell and are later revealed one after another by ShowCell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

public class ViewWindowTaskPanel : WindowViewBase
{

    /// <summary>
    /// Parent of every task cell; its VerticalLayoutGroup is on when new cells need placing and off
    /// while cells are tweened by hand, since the layout would fight the tweens.
    /// </summary>
    [SerializeField]
    private Transform _cell_container;

    /// <summary>
    /// Template cell cloned by ISetNewCell; Start hides it so only its clones show.
    /// </summary>
    [SerializeField]
    private ViewCellTaskWindowPanel viewCell;

    /// <summary>
    /// Only its x is used: HideWindow slides the content there.
    /// </summary>
    [SerializeField]
    private Transform _targetMoveTo;

    /// <summary>
    /// Its x is where the content slides back to; DestroyCell's reveal of queued cells runs only
    /// when this x is not 0.
    /// </summary>
    [SerializeField]
    private Transform _startPos;
    /// <summary>
    /// Holds the completion actions queued by DestroyCell, one per removed cell, until IOnComplate
    /// runs and clears them.
    /// </summary>
    private Action _onShowWindowPanel;
	/// <summary>
	/// Fired at most once, when a finished cell's animation starts with no cells left, then set to
	/// null.
	/// </summary>
	public System.Action OnFinishAllAnimation;
    /// <summary>
    /// Index i here belongs to allViewCell[i]; ISetNewCell adds to both and DestroyCell removes
    /// from both at the same index.
    /// </summary>
    private List<ViewCellTaskGreed> _allViewCellTaskGreed = new List<ViewCellTaskGreed>();
    private List<ViewCellTaskWindowPanel> allViewCell = new List<ViewCellTaskWindowPanel>();
    /// <summary>
    /// Cells waiting to be revealed by ShowCell, in the order they were added.
    /// </summary>
    private List<ViewCellTaskWindowPanel> allShowCell = new List<ViewCellTaskWindowPanel>();
    [SerializeField]
    private List<Vector2> _allPositionElement = new List<Vector2>();
    /// <summary>
    /// Set by HideWindow and cleared by DestroyCell's reveal; while it is true, ISetNewCell also
    /// queues new cells in allShowCell.
    /// </summary>
    private bool test;

    public override void OnEnable()
    {
        ShowWindow();
        // Puts the panel at child index 2 among its siblings, which fixes its draw order against
        // the other UI at that level.
        gameObject.transform.SetSiblingIndex(2);

        for (int i = 0; i < allShowCell.Count; i++)
        {
            // Every queued cell gets a CanvasGroup in ISetNewCell, so this lookup finds one;
            // ShowCell fades from this alpha.
            allShowCell[i].gameObject.GetComponent<CanvasGroup>().alpha = 1;
        }

        if (GameManager.Instance.LocatioinManager != null)
        {
            // One second later, the tutorial checks whether the first cell is the starting task.
            StartCoroutine(IStartTutorial(1));
        }
    }


    public override void Start()
    {
        // Any change to either currency count re-checks every cell's activation through
        // ControllActivateTask.
        Profile.onEditSoftCurrencyCount += ControllActivateTask;
        Profile.onEditResourceCurrencyCount += ControllActivateTask;
        viewCell.gameObject.SetActive(false);
    }

    public void OnDestroy()
    {
        // Unsubscribing stops the static Profile events from calling into a destroyed panel.
        Profile.onEditSoftCurrencyCount -= ControllActivateTask;
        Profile.onEditResourceCurrencyCount -= ControllActivateTask;

        // The deficit is worked out last, from the cells still listed when the panel goes away.
        GetDeficit();
    }

    public override void OnDisable()
    {
    }

    /// <summary>
    /// First sums the required count of each currency over all listed tasks, then keeps each
    /// currency the profile owns fewer of than that sum. For example, tasks needing 30 and 50 of
    /// one currency give 80; if 60 are owned, 60 - 80 &lt; 0, so that currency is stored with 60,
    /// the amount owned. Currencies with no profile entry by that name are left out.
    /// </summary>
    public void GetDeficit()
    {

        Dictionary<World.WorldConstance.Currency, int> _tempDictResources = new Dictionary<World.WorldConstance.Currency, int>();
        Dictionary<World.WorldConstance.Currency, int> res = new Dictionary<World.WorldConstance.Currency, int>();

        foreach (var item in _allViewCellTaskGreed)
        {
            for (int i = 0; i < item.ListCurrency.Count; i++)
            {
                if (_tempDictResources.ContainsKey(item.ListCurrency[i]))
                {
                    _tempDictResources[item.ListCurrency[i]] += item.ListCountCurrency[i];
                }
                else
                {
                    _tempDictResources.Add(item.ListCurrency[i], item.ListCountCurrency[i]);
                }
            }
        }

        foreach (var item in _tempDictResources.Keys)
        {
            // Profile resources are matched by the enum value's name.
            Model.ModelResources temp = Profile.GetModelResources.Find(x => x.name == item.ToString());
            if (temp != null)
            {
                if (temp.count - _tempDictResources[item] < 0)
                {
                    res.Add(item, temp.count);
                }
            }
        }
        GameManager.Instance.GetInfoDeficitResourcess = res;
    }


    public bool NeedShowWindowTaskSelect()
    {
        // True as soon as any cell's activation check passes; false on an empty list.
        var item = allViewCell.Find(x => x.CheckActivateTask());
        if (item != null)
        {
            return true;
        }
        return false;
    }

    public void ShowWindowTaskSelect()
    {
        // Starts only the first cell whose activation check passes; does nothing if none do.
        var item = allViewCell.Find(x => x.CheckActivateTask());
        if (item != null)
        {
            item.OnButtonStartTask();
        }
    }

    private IEnumerator IStartTutorial(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The tutorial runs only when the first cell is this exact task.
        if (allViewCell.Count > 0 && allViewCell[0].nameTask == "Task_Loc_01_Bungalo_Stones")
        {
            ViewWindowForSelectObjectInTutorial _viewForTurorialWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial).GetViewWindow() as ViewWindowForSelectObjectInTutorial;

            _viewForTurorialWindow.SetMaskSprite(eMaskSprite.Circular);
            // A circular 300 by 300 mask is centred on the first cell, with the arrow turned to
            // point up and placed 1.2 units below it and the hint text 4.5 units to its right.
            _viewForTurorialWindow.SetPositionMaskForTaskTutorial(allViewCell[0].transform.position, new Vector2(300,300));
            _viewForTurorialWindow.GetArrow.transform.right = Vector3.up;

            _viewForTurorialWindow.GetArrow.transform.position = new Vector3(allViewCell[0].transform.position.x, allViewCell[0].transform.position.y - 1.2f, 0f);

            _viewForTurorialWindow.GetViewTutorialWindow.Init(new Vector3(allViewCell[0].transform.position.x + 4.5f, allViewCell[0].transform.position.y, 0f), WrapperUILocalization.Instance.GetTutorial_ChooseTask());


            UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial);


            // A copy of the first cell is put inside the tutorial window, so there is something to
            // click there while the overlay covers the real cell.
            GameObject _taskCell = Instantiate(allViewCell[0].gameObject);
            _taskCell.transform.SetParent(_viewForTurorialWindow.transform, false);
            _taskCell.transform.position = allViewCell[0].transform.position;

            ViewWindowTaskSelect _viewSelectTaskWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskSelect).GetViewWindow() as ViewWindowTaskSelect;

            _taskCell.transform.SetAsFirstSibling();

            _taskCell.GetComponent<ViewCellTaskWindowPanel>().GetAnimationIconAvailableTask.gameObject.SetActive(true);

            // Removing the cell script leaves the copy as a visual with a Button; its click is
            // rewired just below.
            Destroy(_taskCell.GetComponent<ViewCellTaskWindowPanel>());

            _taskCell.GetComponent<Button>().onClick.RemoveAllListeners();
            _taskCell.GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(_taskCell);
                _viewForTurorialWindow.Close();
                allViewCell[0].GetButtonStartTask.onClick.Invoke();
                _viewForTurorialWindow.SetMaskSprite(eMaskSprite.Rectangular);

                _viewSelectTaskWindow.ViewWindowController.OnShowWindowEvent += () =>
                {
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial);
                    _viewForTurorialWindow.SetPositionMaskForTaskTutorial(new Vector2(_viewSelectTaskWindow.GetWindowContent.transform.position.x, _viewSelectTaskWindow.GetWindowContent.transform.position.y), new Vector2(1710f, 1185f));
                    _viewForTurorialWindow.GetViewTutorialWindow.Init(new Vector2(_viewSelectTaskWindow.GetWindowContent.transform.position.x + 4.2f, _viewSelectTaskWindow.GetWindowContent.transform.position.y + 3f), WrapperUILocalization.Instance.GetTutorial_CompleteTask());
                    _viewForTurorialWindow.GetArrow.transform.right = Vector3.right;
                    _viewForTurorialWindow.GetArrow.transform.position = new Vector3(_viewSelectTaskWindow.GetBtnToDo.transform.position.x - 2.2f, _viewSelectTaskWindow.GetBtnToDo.transform.position.y, 0f);
                    _taskCell = Instantiate(_viewSelectTaskWindow.GetBtnToDo.gameObject);
                    _taskCell.transform.SetParent(_viewForTurorialWindow.transform, false);
                    _taskCell.transform.position = _viewSelectTaskWindow.GetBtnToDo.gameObject.transform.position;
                    _taskCell.transform.SetAsFirstSibling();
                    // Raised to the last child so the tutorial window draws over the task-select
                    // window.
                    _viewForTurorialWindow.transform.SetAsLastSibling();

                    _taskCell.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        _viewForTurorialWindow.Close();
                        _viewSelectTaskWindow.OnToDo();
                    });
                };
            });
        }
    }

    public override void OnPush()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        // The click sound plays before the panel is deactivated.
        DeactivateWindow();
    }


    /// <summary>
    /// Records every child's local position as a slot, in child order, then destroys each child not
    /// named "Cell". Destroy takes effect at the end of the frame, so the loop still sees all
    /// children, and slot positions are taken before any are removed.
    /// </summary>
    public override void StartPush()
    {
        _allPositionElement.Clear();
        _cell_container.GetComponent<VerticalLayoutGroup>().enabled = false;
        if (_allPositionElement.Count == 0)
        {
            foreach (Transform item in _cell_container)
            {
                _allPositionElement.Add(item.transform.localPosition);
                if (item.gameObject.name != "Cell")
                {
                    Destroy(item.gameObject);
                }
            }
        }
        _cell_container.GetComponent<VerticalLayoutGroup>().enabled = true;

        gameObject.SetActive(true);
    }

    public void SetNewCell(NodeInspector.DialogueNodes.eNameImageForTask nameSpriteTask, string nameTask, Func<bool> checkActivateTask, ViewCellTaskGreed ViewCellTaskGreed)
    {
        // Runs as a coroutine because the cell's final position is only known a frame after it
        // joins the layout.
        StartCoroutine(ISetNewCell(nameSpriteTask, nameTask, checkActivateTask, ViewCellTaskGreed));
    }

    public void ControllActivateTask()
    {
        // Refreshes every cell; wired to the currency events in Start.
        foreach (var item in allViewCell)
        {
            item.ActivateTask();
        }
    }

    private IEnumerator ISetNewCell(NodeInspector.DialogueNodes.eNameImageForTask nameSpriteTask, string nameTask, Func<bool> checkActivateTask, ViewCellTaskGreed ViewCellTaskGreed)
    {
        // The layout must be on so the new cell is placed below the existing ones.
        _cell_container.GetComponent<VerticalLayoutGroup>().enabled = true;
        GameObject temp = Instantiate(viewCell.gameObject);
        temp.SetActive(true);
        temp.transform.SetParent(_cell_container, false);
        ViewCellTaskWindowPanel viewObj = temp.GetComponent<ViewCellTaskWindowPanel>();
        // checkActivateTask is the test that NeedShowWindowTaskSelect and ShowWindowTaskSelect
        // later call on this cell.
        viewObj.SetInfo(nameSpriteTask, nameTask, checkActivateTask);
        allViewCell.Add(viewObj);
        _allViewCellTaskGreed.Add(ViewCellTaskGreed);
        temp.SetActive(true);
        // Waiting to the end of the frame lets the layout place the cell before its position is
        // read.
        yield return new WaitForEndOfFrame();
        // This laid-out position is where ShowCell later moves the cell to.
        viewObj.finishPosition = temp.transform.localPosition;
        // DestroyCell, ShowCell and IShowWindow fade this cell through the CanvasGroup added here.
        viewObj.gameObject.AddComponent<CanvasGroup>();
        if (test) allShowCell.Add(viewObj);

        // TaskManager is handed the whole list after each addition, not just the new entry.
        TaskManager.Instance.GetNotifiTaskFromName(_allViewCellTaskGreed);
    }

    /// <summary>
    /// If onStart is given, nameTask must name a listed cell, or _viewCell is null when the action
    /// is set. The cell's index is looked up only when it is clicked, because DestroyCell can shift
    /// indices before then.
    /// </summary>
    public void OnButtonStartTask(string nameTask, string nameIconTask, System.Action onStart)
    {
        ViewCellTaskWindowPanel _viewCell = allViewCell.Find(x => x.nameTask == nameTask);

		if (onStart != null)
		{
			_viewCell.BtnOnStartTask = () =>
			{
				_allViewCellTaskGreed[allViewCell.IndexOf(_viewCell)].GetIconTask.name = nameIconTask;
				ViewWindowTaskSelect _viewSelectTaskWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskSelect).GetViewWindow() as ViewWindowTaskSelect;
				_viewSelectTaskWindow.Initialize(_allViewCellTaskGreed[allViewCell.IndexOf(_viewCell)], onStart);
			};
		}
    }

    /// <summary>
    /// An unknown name does nothing. Otherwise the cell leaves every list now, but its animation
    /// waits for its completion icon, which is only shown by the action queued at the end.
    /// </summary>
    public void DestroyCell(string nameCell)
    {
        ViewCellTaskWindowPanel viewParent = allViewCell.Find(x => x.nameTask == nameCell);
        if (viewParent == null) return;

        // IndexOf must run before Remove, or the parallel entry would be lost or the wrong one
        // removed.
        _allViewCellTaskGreed.RemoveAt(allViewCell.IndexOf(viewParent));
        allViewCell.Remove(viewParent);
        viewParent.DisableButtonStartTask();
        ViewCellTaskWindowPanel temp = allShowCell.Find(x => x.nameTask == nameCell);

        if (temp != null) allShowCell.Remove(temp);

        // Runs when the completion icon's DOTweenAnimation finishes.
        viewParent.GetIconComplateTask.GetComponent<DOTweenAnimation>().onComplete.AddListener(() =>
        {
            // SetParent keeps the world position here, so the cell starts its flight from where it
            // was on screen.
            viewParent.gameObject.transform.SetParent(ViewProgressBarrOnLocation.Instance.gameObject.transform);

            Vector3[] curvePoint = new Vector3[3];
            curvePoint[0] = viewParent.gameObject.transform.localPosition;
            curvePoint[2] = ViewProgressBarrOnLocation.Instance.MoveIconTaskTarget.transform.localPosition;
            // The path goes from the cell to the progress bar's target, through a middle point
            // that BezierPath works out from both ends.
            curvePoint[1] = BezierPath.GetCurvePoint(
                viewParent.gameObject.transform.localPosition,
                ViewProgressBarrOnLocation.Instance.MoveIconTaskTarget.transform.localPosition,
                -100,
                0.5f);

            viewParent.gameObject.transform.DOLocalPath(curvePoint, 0.5f, DG.Tweening.PathType.Linear).SetEase(Ease.Linear);

            viewParent.gameObject.transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 0.4f).SetEase(Ease.Linear);


            // The 0.65 s fade outlasts the 0.5 s flight and the 0.4 s scale, so the cell is
            // destroyed and progress is updated only after both finish.
            Sequence sequence = DOTween.Sequence();

            sequence.Append(
                DOTween.To(() => viewParent.GetComponent<CanvasGroup>().alpha,
                i => viewParent.GetComponent<CanvasGroup>().alpha = i,
                0, 0.65f)
            ).OnComplete(() =>
            {
                viewParent.UnloadIconTaskSprite();
                Destroy(viewParent.gameObject);
                WrapperUISound.Instance.PlaySound_AddCompleteTask();
                ViewProgressBarrOnLocation.Instance.UpdateProgress(true);
            });

            // Each remaining cell eases to the slot for its new index. Only the last one's
            // completion starts the reveal of queued cells, after their finishPosition is
            // refreshed from the final positions.
            for (int i = 0; i < allViewCell.Count; i++)
            {
                if (i == allViewCell.Count - 1)
                {
                    allViewCell[i].transform.DOLocalMove(_allPositionElement[i], 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        if (_startPos.localPosition.x != 0)
                        {
                            for (int j = 0; j < allViewCell.Count; j++)
                            {
                                ViewCellTaskWindowPanel cell = allShowCell.Find(x => x.nameTask == allViewCell[j].nameTask);
                                if (cell != null)
                                {
                                    cell.finishPosition = allViewCell[j].gameObject.transform.localPosition;
                                }
                            }

                            test = false;
                            // The content slides back in, and only then is the layout turned off
                            // and the first queued cell revealed; ShowCell chains the rest.
                            content.transform.DOLocalMoveX(_startPos.transform.localPosition.x, 0.5f).OnComplete(() =>
                            {


                                _cell_container.GetComponent<VerticalLayoutGroup>().enabled = false;
                                if (allShowCell.Count > 0)
                                {
                                    StartCoroutine(ShowCell(allShowCell[0]));
                                }
                                else
                                {
                                    Debug.LogError("[ViewWindowTaskPanel:DestroyCell]: Empty allShowCell list");
                                }
                            });
                        }
                    });
                }
                else
                {
                    allViewCell[i].transform.DOLocalMove(_allPositionElement[i], 0.5f).SetEase(Ease.OutBack);
                }

            }
            // Checked when the icon animation ends, so it sees the list as it is then; with no
            // cells left, the loop above did nothing.
            if (allViewCell.Count == 0 && OnFinishAllAnimation != null)
			{
				OnFinishAllAnimation();
				OnFinishAllAnimation = null;
			}
        });

        // Each removed cell adds its own action, so every pending cell gets its completion icon.
        _onShowWindowPanel += () =>
        {
            viewParent.ActivateIconComplateTask();
            WrapperUISound.Instance.PlaySound_TaskCheck();
        };
    }

    public void HideWindow()
    {
        // The content slides out to _targetMoveTo's x in 0.5 s.
        content.transform.DOLocalMoveX(_targetMoveTo.localPosition.x, 0.5f);
        // While this flag is set, cells added by ISetNewCell are queued for reveal.
        test = true;
    }

    private IEnumerator IOnComplate(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (_onShowWindowPanel != null)
        {
            // The delegate is detached before it runs, so actions queued during the call start a
            // new delegate and each action runs once.
            Action onShow = _onShowWindowPanel;
            _onShowWindowPanel = null;
            onShow();
        }
    }

    public IEnumerator IShowWindow()
    {
        // The layout is on for one frame to place all cells, then off so later tweens can move
        // cells freely.
        _cell_container.GetComponent<VerticalLayoutGroup>().enabled = true;
        yield return new WaitForEndOfFrame();
        _cell_container.GetComponent<VerticalLayoutGroup>().enabled = false;
        yield return new WaitForEndOfFrame();

        // If completions are pending, queued cells are hidden and their buttons turned off; they
        // will be revealed after the finished cells leave.
        if (_onShowWindowPanel != null)
        {
            for (int i = 0; i < allShowCell.Count; i++)
            {
                allShowCell[i].gameObject.GetComponent<CanvasGroup>().alpha = 0;
                allShowCell[i].DisableButtonStartTask();
            }
        }

        content.transform.DOLocalMoveX(_startPos.transform.localPosition.x, 0.5f).OnComplete(() =>
        {
            // After the 0.5 s slide and a further 0.3 s, the queued completion actions run.
            StartCoroutine(IOnComplate(0.3f));
        });
    }

    /// <summary>
    /// Puts the cell at its start point, removes it from the queue and starts the next queued cell
    /// 0.1 s later, so three queued cells begin at about 0, 0.1 and 0.2 s. Cells with a successor
    /// fade in over 0.65 s. The last one turns the layout back on after it lands, and each cell's
    /// button comes back only when it arrives.
    /// </summary>
    private IEnumerator ShowCell(ViewCellTaskWindowPanel viewObj, float delay = 0f)
    {
        // The sequence is made before the wait but only gets a tween in the branch with a
        // successor.
        Sequence sequence = DOTween.Sequence();
        yield return new WaitForSeconds(delay);
        viewObj.gameObject.transform.position = viewObj.startPosition.transform.position;
        viewObj.gameObject.SetActive(true);

        Action onFinishMoveComplate = null;
        viewObj.DeactivateTask();
        allShowCell.Remove(viewObj);

        if (allShowCell.Count > 0)
        {
            StartCoroutine(ShowCell(allShowCell[0], 0.1f));
            sequence.Append(
                DOTween.To(() => viewObj.GetComponent<CanvasGroup>().alpha,
                    i => viewObj.GetComponent<CanvasGroup>().alpha = i,
                    1, 0.65f)
                );
        }
        else
        {
            onFinishMoveComplate += () =>
            {
                _cell_container.GetComponent<VerticalLayoutGroup>().enabled = true;
            };
        }

        viewObj.transform.DOLocalMove(viewObj.finishPosition, 0.55f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            viewObj.ActivateTask();
            if (onFinishMoveComplate != null)
            {
                onFinishMoveComplate();
            }
            viewObj.EnableButtonStartTask();
        });
    }
}
