namespace DORSALIO.Effects
{
	/// <summary>
	/// Texture property of the material a UV scroll moves; Custom uses the name given beside it.
	/// </summary>
	public enum MapName
	{
		_MainTex,
		_BumpMap,
		_DetailAlbedoMap,
		Custom
	}
}
