// Stand-in for UnityEngine.UI.BaseMeshEffect, Shadow and Outline (Unity engine): keep the effect colour; no mesh is changed.
namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : EventSystems.UIBehaviour
	{
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Outline : Shadow
	{
	}
}
