/// <summary>
/// Enumerates camera control marks and named control kinds such as tweens, look-at, rewards and
/// actions; LookAtObject is a serializable pairing of two names with a Vector3 offset.
/// </summary>
public enum CameraStateMark
{
    isControlled,
    autoControlledOutsideTheAction,
    controlledByPlayer
}

public enum ControlMark
{
    MoveCamera_DOFieldOfView,
    MoveCamera_DOMove,
    EventCamera_DOFieldOfView,
    EventCamera_DOMove,
    EventLookAt,
    LocationReward,
    Action,
    BackgroundAction,
    SayMessageFish_ 
}

[System.Serializable]
public struct LookAtObject
{
    public string Who;
    public string LookAt;
    public UnityEngine.Vector3 Offset;
}
