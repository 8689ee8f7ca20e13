/// <summary>
/// Camera not dragged: the first drag starts the first-drag state.
/// </summary>
public class NonActiveMoveCamState : IMoveCamState
{
	private readonly MoveCamera m_MoveCamera;

	public NonActiveMoveCamState(MoveCamera moveCamera)
	{
		m_MoveCamera = moveCamera;
	}

	public void OnMoveCamUpdate()
	{
		m_MoveCamera.NonActiveStateMoveCamUpdate();
	}

	public void SetNextState()
	{
		m_MoveCamera.SetFirstDragState();
	}
}
