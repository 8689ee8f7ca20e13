namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// single: a standard event runs once per task chain; always: every time it is reached.
	/// </summary>
	public enum TypeOfEventExecution
	{
		single,
		always
	}
}
