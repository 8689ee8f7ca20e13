/*
 * Ends a dialogue event chain and, unless the active task is a background one, closes out that
 * task. It marks the task model complete, fires finish callbacks, restores the camera and fish,
 * and queues the windows collected during the chain so they open one after another. StartEvent
 * runs the chain end once per Init: it waits m_Delay, then calls FinishEvent. SkipEvent instead
 * runs two skip coroutines and hooks the follow-up work onto the deactivation of the
 * some-time-later window. The static lists and actions are shared by every instance: other code
 * adds windows and completion keys, and both FinishEvent and SkipEvent clear the completion keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Controller;
using Model;
using Movements;
using AI;

namespace NodeInspector.DialogueNodes
{
	public class EventAllComplate : DialogueNode
	{
		[TextArea(3, 5)]
		public string Description;
		/// <summary>
		/// When set, FinishEvent leaves the damper window open, and HandleEndOfTask ends by loading
		/// the Match3 scene with argument 0.
		/// </summary>
		public bool startGame;
        /// <summary>
        /// Checked only when HandleEndOfTask finds no next task that sets showTaskWithout; then the
        /// camera is sent back to its start position.
        /// </summary>
        public bool resetCamera = true;


        /// <summary>
        /// Window queue shared by all nodes. AddWindowForShowAfterTaskChain appends to it, and
        /// ShowWindowsAfterTaskChain drains and clears it. Duplicates are kept, and each one is
        /// opened.
        /// </summary>
        public static List<LoadWindowManager.eWindowNameInLocation> windowsForShowAfterTaskChain = new List<LoadWindowManager.eWindowNameInLocation>();
        /// <summary>
        /// Keys of standard events already run in this chain. IsItAllowedToRunThisEvent returns
        /// false for any key in the list, and FinishEvent and SkipEvent clear it.
        /// </summary>
        public static List<string> listOfCompletedStandardEventExecution = new List<string>();

        /// <summary>
        /// HandleEndOfTask invokes this and then sets it to null, but only when no next task sets
        /// showTaskWithout. Until then, subscribers stay attached into a later chain.
        /// </summary>
        public static Action onFinishEventChain;
        /// <summary>
        /// Each HandleEndOfTask call adds a handler that passes that task's ModelTask to
        /// TaskRequest.UpdateTaks. The action is invoked and reset under the same condition as
        /// onFinishEventChain, so handlers from several tasks can build up until then.
        /// </summary>
        public static Action onFinishTaskChain;

        /// <summary>
        /// Damper window view fetched from the pool in Init. FinishEvent and SkipEvent close it
        /// through this field, so Init must have run first.
        /// </summary>
        VeiwWindowDamper _veiwWindowDamper;

		public EventAllComplate()
		{
		}

        /// <summary>
        /// Lets StartEvent start the coroutine at most once until Init resets this flag.
        /// </summary>
        bool isComplate { get; set; }

// Инициализация параметров эвента
		public override void Init ()
		{
			isComplate = false;

            _veiwWindowDamper = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowDamper).GetViewWindow<VeiwWindowDamper>();

            base.Init ();
		}

		public override void EventUpdate (GameObject actor, GameObject opponent)
		{
		}

		// Стартуем данный эвент
		public override void StartEvent ()
		{
            Debug.Log("---- FinishEvent - 1 "+ CheckStartEvent() +" "+ isComplate);

			// A failed check returns before the flag is set, so a later StartEvent can still run
			// the chain end.
			if (!CheckStartEvent ())
				return;

            if (isComplate)
                return;

            isComplate = true;

            monoBehaviour.StartCoroutine(DoEvent());
        }

        IEnumerator DoEvent()
        {
            yield return new WaitForSeconds(m_Delay);

            // Location clicks are unblocked before the task is closed out; SkipEvent unblocks them
            // directly.
            GameManager.Instance.LocatioinManager.BlockClickAtPlayAction(false);
            
            FinishEvent();
        }

        // Завершение данного эвента
        public override bool FinishEvent()
        {
            // Clearing the keys first lets any standard event recorded in this chain run again in
            // the next chain.
            ClearListOfCompletedStandardEventExecution();

            Debug.Log("---- FinishEvent - 1");

            FinishEventObjectController();

            // With no active task node, only the object controllers are notified and the damper is
            // closed. A background task is simply dropped and the camera handed back to the
            // player. Any other task goes through HandleEndOfTask with isSkipped false.
            if (TaskManager.Instance.GetActiveTaskNodeBase != null)
            {
                if (TaskManager.Instance.GetActiveTaskNodeBase is BackgroundTaskNode)
                {
                    TaskManager.Instance.GetActiveTaskNodeBase = null;

                    MoveCamera.SetCameraStateControl(ControlMark.BackgroundAction, CameraStateMark.controlledByPlayer, true);

                    ViewUIButtons.Instance.GetInterceptorOfLocationClickEvents.DisableDamper();
                }
                else
                {
                    HandleEndOfTask(false);
                }
            }

            // A startGame node leaves the damper open.
            if (!startGame)
                _veiwWindowDamper.Close();

            return false;
		}



        /// <summary>
        /// First half of the skip. It notifies the object controllers and hides the next-dialog
        /// button and the messages at once, then waits until the end of the frame and closes out
        /// the task as skipped.
        /// </summary>
        IEnumerator ICompleteFromSkip()
        {
            FinishEventObjectController();

            GameManager.Instance.LocatioinManager.DeactivateButtonNextDialog();
            ViewDialogueCanvas.DeactivateAllMessageImmediately();

            yield return new WaitForEndOfFrame();

            // There is no background-task branch here: a skip always goes through HandleEndOfTask.
            HandleEndOfTask(true);

            yield return null;
        }

        /// <summary>
        /// Second half of the skip. Each following node is linked to this one with Complate and
        /// then skipped, after which the some-time-later window's tween is stopped and the window
        /// closed.
        /// </summary>
        IEnumerator IDisableWindowSomeTimeAgoWindow()
        {
            foreach (DialogueNode node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.SkipEvent();
                }
            }

            ViewWindowSomeTimeLater viewSomeTimeAgoWindow =
                UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater).GetViewWindow() as ViewWindowSomeTimeLater;

            viewSomeTimeAgoWindow.TweenKill();

            viewSomeTimeAgoWindow.Close();

            viewSomeTimeAgoWindow.autoClose = true;

            yield return null;
        }

        /// <summary>
        /// Each coroutine finishes before the next begins, so HandleEndOfTask attaches its
        /// OnDeactivateWindowEvent handlers before the some-time-later window is closed.
        /// </summary>
        IEnumerator ISkipEvent()
        {
            yield return monoBehaviour.StartCoroutine(ICompleteFromSkip());

            yield return monoBehaviour.StartCoroutine(IDisableWindowSomeTimeAgoWindow());
        }

        // Скип данного эвента
        public override void SkipEvent()
        {
            ClearListOfCompletedStandardEventExecution();

            // The coroutine reaches HandleEndOfTask only at the end of the frame, so the click
            // unblock and the damper close below happen before the task is closed out.
            monoBehaviour.StartCoroutine(ISkipEvent());

            GameManager.Instance.LocatioinManager.BlockClickAtPlayAction(false);

            _veiwWindowDamper.Close();
        }

        /// <summary>
        /// Closes out the active task node. It marks the node's ModelTask complete and scans
        /// NextTask for follow-ups, then fires the finish callbacks. After that it either wraps up
        /// the chain now or, on a skip, defers work to the some-time-later window. Later blocks
        /// read GetActiveTaskNode again and some set it to null, so the order of the blocks
        /// matters.
        /// </summary>
        void HandleEndOfTask(bool isSkipped)
        {
            // Set when a follow-up appears without waiting: either an ActionCreateTask whose
            // CheckShowTaskWithout passes, or a TaskUpgradeObject with AvtoUpgrade.
            bool showTaskWithout = false;
            // Set when such a follow-up is neither skipped nor starts a new episode; a
            // TaskUpgradeObject counts only if it has AvtoUpgrade. Example: one ActionCreateTask
            // with CheckShowTaskWithout true, IsSkip false and startsNewEpisode false sets both
            // flags.
            bool taskWithoutSkipAndStartNewEpisode = false;

            TaskManager.Instance.GetActiveTaskNode.ModelTask.complate = true;

            ModelTask modelTask = TaskManager.Instance.GetActiveTaskNode.ModelTask;

            // modelTask is captured here, so the update goes out for this task even if the active
            // node changes before the chain action runs.
            onFinishTaskChain += () =>
            {
                TaskRequest.UpdateTaks(modelTask);
            };

            for (int i = 0; i < TaskManager.Instance.GetActiveTaskNode.NextTask.Length; i++)
            {
                if (TaskManager.Instance.GetActiveTaskNode.NextTask[i] != null && TaskManager.Instance.GetActiveTaskNode.NextTask[i] is ActionCreateTask)
                {
                    ActionCreateTask action = TaskManager.Instance.GetActiveTaskNode.NextTask[i] as ActionCreateTask;

                    if (action.CheckShowTaskWithout(TaskManager.Instance.GetActiveTaskNode))
                        showTaskWithout = true;

                    if (!action.IsSkip && !action.startsNewEpisode)
                        taskWithoutSkipAndStartNewEpisode = true;
                }


                if (TaskManager.Instance.GetActiveTaskNode.NextTask[i] != null && TaskManager.Instance.GetActiveTaskNode.NextTask[i] is TaskUpgradeObject)
                {
                    TaskUpgradeObject taskUpgrade = TaskManager.Instance.GetActiveTaskNode.NextTask[i] as TaskUpgradeObject;

                    if (taskUpgrade.AvtoUpgrade)
                        showTaskWithout = true;

                    if(!taskUpgrade.IsSkip && taskUpgrade.AvtoUpgrade && !taskUpgrade.startsNewEpisode)
                        taskWithoutSkipAndStartNewEpisode = true;
                }
            }

            // onFinishEvent fires on every item of the active action, on both a finish and a skip.
            if (ActionManager.Instance.GetActivateAction != null)
            {
                foreach (DialogueNode action in ActionManager.Instance.GetActivateAction.Items)
                {
                    if (action.onFinishEvent != null)
                        action.onFinishEvent.Invoke();
                }
            }

            // On a normal finish onFinishTask receives false. On a skip it receives true, unless
            // showTaskWithout is set: then it is called with true only if
            // taskWithoutSkipAndStartNewEpisode is also set. Otherwise it is deferred below and
            // called with false when the window deactivates.
            if (TaskManager.Instance.GetActiveTaskNode != null && TaskManager.Instance.GetActiveTaskNode.onFinishTask != null)
            {
                if (!isSkipped)
                {
                    TaskManager.Instance.GetActiveTaskNode.onFinishTask.Invoke(false);
                }
                else
                {
                    if (showTaskWithout)
                    {
                        if (taskWithoutSkipAndStartNewEpisode)
                        {
                            TaskManager.Instance.GetActiveTaskNode.onFinishTask.Invoke(true);
                        }
                    }
                    else
                    {
                        TaskManager.Instance.GetActiveTaskNode.onFinishTask.Invoke(true);
                    }
                }
            }

            // With no immediate follow-up, the chain is closed here. Each chain action is invoked
            // once and cleared, the camera returns to automatic control, the fish go back to the
            // location, and the camera may reset.
            if (!showTaskWithout)
            {
                if (onFinishEventChain != null)
                {
                    onFinishEventChain.Invoke();
                    onFinishEventChain = null;
                }

                if (onFinishTaskChain != null)
                {
                    onFinishTaskChain.Invoke();
                    onFinishTaskChain = null;
                }


                MoveCamera.SetCameraStateControl(ControlMark.Action, CameraStateMark.autoControlledOutsideTheAction, true);
                ReturnFishToLocation();

                if (resetCamera)
                    MoveCamera.m_moveCamera.MoveCameraStartPosition();


                // On a normal finish the queued windows open now and the task is cleared. On a
                // skip, the block below handles both.
                if (!isSkipped)
                {
                    ShowWindowsAfterTaskChain();

                    TaskManager.Instance.GetActiveTaskNode = null;
                }
            }

            // Если скип то при правильных условиях отключить это окно и доступные для открытия окна
            if (isSkipped)
            {
                ViewWindowControllerBase someTimeLaterWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater);

                // If the follow-up is not skipped and starts no new episode, one of two things
                // happens. A current ActionCreateTask, or an auto-upgrading TaskUpgradeObject,
                // that is not yet skipped gets IsSkip set; the action is then skipped and the
                // model completed. Only if neither case applies is the task cleared and the window
                // display deferred.
                if (showTaskWithout)
                {
                    if (taskWithoutSkipAndStartNewEpisode)
                    {
                        bool actionSkipped = false;

                        if (TaskManager.Instance.GetActiveTaskNode != null && TaskManager.Instance.GetActiveTaskNode is ActionCreateTask && !(TaskManager.Instance.GetActiveTaskNode as ActionCreateTask).IsSkip)
                        {
                            (TaskManager.Instance.GetActiveTaskNode as ActionCreateTask).IsSkip = true;

                            ActionManager.Instance.SkipAction();

                            TaskManager.Instance.GetActiveTaskNode.ModelTask.complate = true;

                            actionSkipped = true;
                        }

                        if (TaskManager.Instance.GetActiveTaskNode != null && TaskManager.Instance.GetActiveTaskNode is TaskUpgradeObject && (TaskManager.Instance.GetActiveTaskNode as TaskUpgradeObject).AvtoUpgrade && !(TaskManager.Instance.GetActiveTaskNode as TaskUpgradeObject).IsSkip)
                        {
                            (TaskManager.Instance.GetActiveTaskNode as TaskUpgradeObject).IsSkip = true;

                            ActionManager.Instance.SkipAction();

                            TaskManager.Instance.GetActiveTaskNode.ModelTask.complate = true;

                            actionSkipped = true;
                        }


                        if(!actionSkipped)
                        {
                            TaskManager.Instance.GetActiveTaskNode = null;

                            someTimeLaterWindow.OnDeactivateWindowEvent += () => ShowWindowsAfterTaskChain(true);
                        }
                    }
                    else
                    {
                        // The follow-up appears without waiting but is skipped or starts a new
                        // episode. The task stays active, and onFinishTask(false) runs when the
                        // window deactivates, using whichever node is active at that moment.
                        someTimeLaterWindow.OnDeactivateWindowEvent += () =>
                        {
                            if (TaskManager.Instance.GetActiveTaskNode != null && TaskManager.Instance.GetActiveTaskNode.onFinishTask != null)
                                TaskManager.Instance.GetActiveTaskNode.onFinishTask.Invoke(false);
                        };
                    }
                }
                else
                {
                    // No immediate follow-up: the task is dropped now, and the queued windows open
                    // once the some-time-later window deactivates.
                    TaskManager.Instance.GetActiveTaskNode = null;

                    someTimeLaterWindow.OnDeactivateWindowEvent += () => ShowWindowsAfterTaskChain(true);
                }
            }

            // The scene is loaded last, after all callbacks and window hooks are in place, on both
            // a finish and a skip.
            if (startGame)
            {
                GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Match3Scene, 0);
            }
        }

        /// <summary>
        /// Tells every view event object controller that the whole chain has finished; both the
        /// finish and the skip paths call it.
        /// </summary>
        public void FinishEventObjectController()
        {
            foreach (ViewEventBaseObjectController obj in ObjectsManager.GetViewEventObjectController)
                obj.OnFinishAllEvent();
        }

        /// <summary>
        /// Sends ReturnToLocation to fish-tagged objects whose IInvokableFromAction component is a
        /// CommonFishAI; any other fish is left as it is.
        /// </summary>
        void ReturnFishToLocation()
        {
            foreach (GameObject go in ObjectsManager.GetAllObjectWithTagFish())
            {
                IInvokableFromAction obj = go.GetComponent<IInvokableFromAction>();
                if (obj != null && obj is CommonFishAI)
                    obj.Invokeable(FishAIInvokeTypes.ReturnToLocation, null);
            }

        }


        public static void AddWindowForShowAfterTaskChain(LoadWindowManager.eWindowNameInLocation window)
        {
            windowsForShowAfterTaskChain.Add(window);
        }

        /// <summary>
        /// Drains the window queue in a fixed order. Each pass picks WindowEpisodeEnd first, then
        /// WindowEpisodeBegin, then the first entry that is not WindowLocationEnd, and removes it.
        /// The first pick is popped at once; each later pick is popped from the previous pick's
        /// OnDeactivateWindowEvent. Example: [LocationEnd, Other, EpisodeEnd] pops EpisodeEnd now,
        /// Other when EpisodeEnd deactivates, and LocationEnd when Other deactivates.
        /// </summary>
        static void ShowWindowsAfterTaskChain(bool EnableAllButtonsAtEnd = false)
        {
            ViewWindowControllerBase lastWindow = null;

            bool foundSomething = true;

            while (foundSomething)
            {
                foundSomething = false;

                ViewWindowControllerBase nextViewWindow = null;

                int windowIndex = -1;

                //Сначала проверка на конец эпизода
                int i = windowsForShowAfterTaskChain.FindIndex(item => item == LoadWindowManager.eWindowNameInLocation.WindowEpisodeEnd);

                if (nextViewWindow == null && i != -1)
                {
                    nextViewWindow = UnityPoolManager.Instance.GetBaseWindowObject(windowsForShowAfterTaskChain[i]) as ViewWindowControllerBase;
                    windowIndex = i;
                }

                //Затем проверка на начало эпизода
                i = windowsForShowAfterTaskChain.FindIndex(item => item == LoadWindowManager.eWindowNameInLocation.WindowEpisodeBegin);

                if (nextViewWindow == null && i != -1)
                {
                    nextViewWindow = UnityPoolManager.Instance.GetBaseWindowObject(windowsForShowAfterTaskChain[i]) as ViewWindowControllerBase;
                    windowIndex = i;
                }

                // Затем все остальное кроме конца локации
                i = windowsForShowAfterTaskChain.FindIndex(item => item != LoadWindowManager.eWindowNameInLocation.WindowLocationEnd);

                if (nextViewWindow == null && i != -1)
                {
                    nextViewWindow = UnityPoolManager.Instance.GetBaseWindowObject(windowsForShowAfterTaskChain[i]) as ViewWindowControllerBase;
                    windowIndex = i;
                }

                // If the pool object for a pick is not a ViewWindowControllerBase, the loop ends.
                // That entry is then discarded by the final Clear.
                if (nextViewWindow != null)
                {
                    if (lastWindow == null)
                    {
                        lastWindow = nextViewWindow;   
                        UnityPoolManager.Instance.Pop(windowsForShowAfterTaskChain[windowIndex]);
                    }
                    else
                    {
                        var w = windowsForShowAfterTaskChain[windowIndex];

                        lastWindow.OnDeactivateWindowEvent += () =>
                        {
                            UnityPoolManager.Instance.Pop(w);
                        };

                        lastWindow = nextViewWindow;
                    }

                    foundSomething = true;
                    windowsForShowAfterTaskChain.RemoveAt(windowIndex);
                }
            }
            

            // Action-mode buttons come back when the last window in the sequence deactivates, or
            // at once if nothing was shown. The skip button is disabled while windows are pending.
            if (lastWindow != null)
            {
                lastWindow.OnDeactivateWindowEvent += () =>
                {
                    ViewUIButtons.Instance.SetUIButtonState(ViewUIButtons.UIButtonStateControlMark.actionMode, true);
                };

                ViewUIButtons.Instance.GetViewButtonSkip.DisableButtonSkip();
            }
            else
            {
                ViewUIButtons.Instance.SetUIButtonState(ViewUIButtons.UIButtonStateControlMark.actionMode, true);
            }

            //В конце проверка больно ли еще конец локации
            if (windowsForShowAfterTaskChain.Count > 0 && windowsForShowAfterTaskChain[0] == LoadWindowManager.eWindowNameInLocation.WindowLocationEnd)
            {
                var w = windowsForShowAfterTaskChain[0];
                if (lastWindow != null)
                {
                    lastWindow.OnDeactivateWindowEvent += () =>
                    {
                        UnityPoolManager.Instance.Pop(w);
                    };
                }
                else
                {
                    UnityPoolManager.Instance.Pop(w);
                }

                windowsForShowAfterTaskChain.RemoveAt(0);
            }

            // Any entries still left are dropped, so the next chain starts with an empty queue.
            windowsForShowAfterTaskChain.Clear();
        }


        /// <summary>
        /// A key built from a Type is Type.ToString(), so it matches the string overloads only when
        /// the same text is passed.
        /// </summary>
        public static void AddCompletedStandardEventExecution(Type type)
        {
            listOfCompletedStandardEventExecution.Add(type.ToString());
        }

        public static void AddCompletedStandardEventExecution(string key)
        {
            listOfCompletedStandardEventExecution.Add(key);
        }

        /// <summary>
        /// Returns false once the key has been added since the last clear; a duplicate key changes
        /// nothing.
        /// </summary>
        public static bool IsItAllowedToRunThisEvent(Type type)
        {
            string typeName = type.ToString();

            bool result = true;

            if (listOfCompletedStandardEventExecution.Exists(item => item == typeName))
                result = false;

            return result;
        }

        public static bool IsItAllowedToRunThisEvent(string key)
        {
            string typeName = key;

            bool result = true;

            if (listOfCompletedStandardEventExecution.Exists(item => item == typeName))
                result = false;

            return result;
        }

        static void ClearListOfCompletedStandardEventExecution()
        {
            listOfCompletedStandardEventExecution.Clear();
        }
	}
}
