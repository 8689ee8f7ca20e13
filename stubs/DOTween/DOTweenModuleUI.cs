// Stand-in for DOTween's DOTweenModuleUI (DG.Tweening): alpha fades of a CanvasGroup, a Graphic (Image, Text) and an Outline.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTweenModuleUI
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.alpha, x => target.alpha = x, endValue, duration);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.color.a, x => target.color = new Color(target.color.r, target.color.g, target.color.b, x), endValue, duration);
		}

		public static Tweener DOFade(this Outline target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.effectColor.a, x => target.effectColor = new Color(target.effectColor.r, target.effectColor.g, target.effectColor.b, x), endValue, duration);
		}
	}
}
