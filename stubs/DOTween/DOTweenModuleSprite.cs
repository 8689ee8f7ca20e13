// Stand-in for DOTween's DOTweenModuleSprite (DG.Tweening): alpha fade of a SpriteRenderer.
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenModuleSprite
	{
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.color.a, x => target.color = new Color(target.color.r, target.color.g, target.color.b, x), endValue, duration);
		}
	}
}
