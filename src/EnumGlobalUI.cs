namespace DialogueNodes
{
	/// <summary>
	/// Enums of the interface that the story nodes name.
	/// </summary>
	public class EnumGlobalUI
	{
		/// <summary>
		/// Post images shown when a location is completed, by the name of their image asset bundle.
		/// </summary>
		public enum ListPostImage
		{
			TA_UI_PostImage_Location_01
		}
	}
}
