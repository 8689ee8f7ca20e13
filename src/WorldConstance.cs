namespace World
{
	public static class WorldConstance
	{
		/// <summary>
		/// What a task costs; resource names match the resource rows.
		/// </summary>
		public enum Currency
		{
			none,
			coins,
			resource_1,
			resource_2,
			resource_3,
			resource_4,
			resource_5
		}
	}
}
