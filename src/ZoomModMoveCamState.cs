/// <summary>
/// Camera zoomed by two fingers: the drag's end returns to not dragged.
/// </summary>
public class ZoomModMoveCamState : IMoveCamState
{
	private readonly MoveCamera m_MoveCamera;

	public ZoomModMoveCamState(MoveCamera moveCamera)
	{
		m_MoveCamera = moveCamera;
	}

	public void OnMoveCamUpdate()
	{
		m_MoveCamera.ZoomModStateMoveCamUpdate();
	}

	public void SetNextState()
	{
		m_MoveCamera.SetNonActiveState();
	}
}
