/*
 * Sends a fish to a speaking spot and shows a localized line above it. Initialize caches the
 * target, its navigation client and every localization key matching Name_Tap_Location. Execute
 * disables that client, moves the fish along a CatmullRom path from NavigationVolume with
 * SayMessage as the path's end action, and takes camera control. SayMessage shows a random phrase
 * with Done as its close callback. Done and Interrupt release the same camera mark. Initialize
 * must run before Execute because Name and Done read m_Target.
 */
using DG.Tweening;
using NodeInspector.DialogueNodes;
using System;
using System.Collections.Generic;
using UnityEngine;

using static NodeInspector.DialogueNodes.FollowPathEventData;

[CreateAssetMenu(menuName = "AI Strategy/SayMessage Strategy")]
[Serializable]
public class SayMessageFishAIStrategy : FishAIStrategyBase
{
    private const string TYPE = "Tap";
    private const string SimpleFish = "TA_Ch_FishSimple";

    private NavigationVolumeClientPhysics m_NavVolumeClient;
    private string[] m_KeysMessage;
    private MonoBehaviour m_MonoBehaviour;
    private Coroutine m_WaitCoroutine;
    private bool m_MessageShown = false;
    private Action<eAnimatorTriggers> ChangeAnimation;
    private Transform m_Target;
    private float m_MessageTime = 30f;
    private float m_TalkTime = 30f;

    /// <summary>
    /// Any target whose name contains SimpleFish maps to that constant, so "TA_Ch_FishSimple (2)"
    /// and "TA_Ch_FishSimple" share one key set.
    /// </summary>
    private string Name
    {
        get
        {
            string str = m_Target.name;
            if (str.Contains(SimpleFish))
            {
                return SimpleFish;
            }
            else
            {
                return m_Target.name;
            }
        }
    }
    private string Location { get { return GameManager.Instance.LocatioinManager.GetActiveLoc.ToString(); } }
    /// <summary>
    /// Key prefix example: Name "TA_Ch_FishSimple" and a location whose text is "Reef" give
    /// "TA_Ch_FishSimple_Tap_Reef".
    /// </summary>
    private string MessageTamplate { get { return $"{Name}_{TYPE.ToString()}_{Location }"; } }
    private string RandomMessage
    {
        get
        {
            // Integer Random.Range excludes its upper bound, so the index stays within
            // 0..Length-1; with no keys, "..." is shown instead.
            if (m_KeysMessage.Length > 0)
            {
                int i = UnityEngine.Random.Range(0, m_KeysMessage.Length);
                return Localization.GetLocalizationStrign(m_KeysMessage[i]);
            }
            else
            {
                Debug.Log("Phrases not found!!!!!!!!");
                return  "...";
            }

        }
    }

    /// <summary>
    /// Initializes the say message strategy.
    /// </summary>
    /// <param name="targetObject">Target object.</param>
    public override void Initialize(Transform targetObject)
    {
        m_NavVolumeClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
        m_Target = targetObject;
        m_KeysMessage = Localization.FindAllOf(MessageTamplate);
    }

    /// <summary>
    /// Moves the targetObject along the message path and then shows a message.
    /// </summary>
    /// <param name="targetObject">Target object.</param>
    /// <param name="callback">Callback.</param>
    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> changeAnimation, AI.CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        ChangeAnimation = changeAnimation;
        m_Callback = callback;

        // Disabled only when the target has a NavigationVolumeClientPhysics; the path tween then
        // moves the fish.
        if (m_NavVolumeClient != null) m_NavVolumeClient.enabled = false;

        var data = new NodeInspector.DialogueNodes.FollowPathEventData();
        data.Duration = 2;
        float sign = Mathf.Sign(targetObject.position.x);

        List<Vector3> positions = NavigationVolume.Instance.GetSayMessageFishPositionPoints();

        data.WayPoints = positions;
        data.PathType = DG.Tweening.PathType.CatmullRom;
        data.PathMode = DG.Tweening.PathMode.Full3D;
        data.Orientation = DG.Tweening.Plugins.Options.OrientType.ToPath;
        data.name = "SayMessageFish_FishPath_" + targetObject.name;
        // A path needs at least two waypoints; with fewer, only an error is logged, and no path,
        // message or camera change happens.
        if (positions.Count >= 2)
        {
            PathManager.LaunchByPath(targetObject, data, SayMessage);
            // The camera mark is "SayMessageFish_" plus the target name; Interrupt and Done pass
            // the same mark with true as the third argument.
            MoveCamera.SetCameraStateControl(ControlMark.SayMessageFish_.ToString() + targetObject.name, CameraStateMark.controlledByPlayer, false, true);
            
        }
        else
        {
            Debug.LogError("[SayMessageFishAIStrategy:Execute]: Not enough points!");
        }
    }
    
    private void SayMessage()
    {
        ViewDialogueCanvas.ShowMessage(m_Target.gameObject, RandomMessage, Done);
        // ChangeAnimation comes from Execute, so SayMessage works only as the path end action
        // after Execute has set it.
        ChangeAnimation(eAnimatorTriggers.Talk);
    }

    public override void Interrupt(Transform targetObject)
    {
        base.Interrupt(targetObject);
        // Deactivates any shown dialogue message before the camera mark is released.
        if (fishAI.DialogueCanvas != null)
        {
            fishAI.DialogueCanvas.DeactivateMessage(0, false);
        }
        MoveCamera.SetCameraStateControl(ControlMark.SayMessageFish_.ToString() + targetObject.name, CameraStateMark.controlledByPlayer, true, true);
    }

    /// <summary>
    /// Waits m_MessageTime seconds, 30 by default, then returns the fish to idle and finishes the
    /// same way as a closed message.
    /// </summary>
    System.Collections.IEnumerator WaitForCloseMessage(GameObject targetObject)
    {
        yield return new WaitForSeconds(m_MessageTime);
        ChangeAnimation(eAnimatorTriggers.IdleLocation);
        Done();
    }

    /// <summary>
    /// Clone this instance.
    /// </summary>
    public override FishAIStrategyBase Clone()
    {
        // Only the message keys, the behaviour reference, the animation delegate and the execution
        // time are carried over; target and navigation client stay unset until Initialize runs on
        // the clone.
        return new SayMessageFishAIStrategy
        {
            m_KeysMessage = this.m_KeysMessage,
            m_MonoBehaviour = this.m_MonoBehaviour,
            ChangeAnimation = this.ChangeAnimation,
            m_MaxExecutionTime = this.m_MaxExecutionTime
        };
    }
    
    public override void Done()
    {
        // Releases the camera mark built from m_Target's name, then reports completion through the
        // callback stored by Execute.
        MoveCamera.SetCameraStateControl(ControlMark.SayMessageFish_.ToString() + m_Target.name, CameraStateMark.controlledByPlayer, true, true);
        m_Callback();
    }
}
