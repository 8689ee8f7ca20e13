// Stand-in for DOTween's DOTweenModuleAudio (DG.Tweening): volume fade of an AudioSource.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenModuleAudio
	{
		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.volume, x => target.volume = x, Math.Clamp(endValue, 0f, 1f), duration);
		}
	}
}
