/// <summary>
/// Camera dragged by one finger: a second finger switches to zoom.
/// </summary>
public class NormalDragMoveCamState : IMoveCamState
{
	private readonly MoveCamera m_MoveCamera;

	public NormalDragMoveCamState(MoveCamera moveCamera)
	{
		m_MoveCamera = moveCamera;
	}

	public void OnMoveCamUpdate()
	{
		m_MoveCamera.NormalDragStateMoveCamUpdate();
	}

	public void SetNextState()
	{
		m_MoveCamera.SetZoomModeState();
	}
}
