/// <summary>
/// First frame of a drag: it moves on to the normal drag.
/// </summary>
public class FirstDragMoveCamState : IMoveCamState
{
	private readonly MoveCamera m_MoveCamera;

	public FirstDragMoveCamState(MoveCamera moveCamera)
	{
		m_MoveCamera = moveCamera;
	}

	public void OnMoveCamUpdate()
	{
		m_MoveCamera.FirstDragStateMoveCamUpdate();
	}

	public void SetNextState()
	{
		m_MoveCamera.SetNormalDragState();
	}
}
