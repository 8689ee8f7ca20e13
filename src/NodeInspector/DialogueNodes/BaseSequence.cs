namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// A graph asset of nodes with a description.
	/// </summary>
	public interface BaseSequence
	{
		string Description { get; set; }
	}
}
