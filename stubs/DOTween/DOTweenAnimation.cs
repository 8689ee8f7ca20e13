// Stand-in for DOTween Pro's DOTweenAnimation component (DG.Tweening): no animation is described here, so it plays a timer of its duration (after its delay, eased by easeCurve) and raises onComplete.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public float delay;
		public float duration = 1f;
		public AnimationCurve easeCurve = LinearCurve();
		public bool autoPlay = true;
		public UnityEvent onComplete = new UnityEvent();
		private Tween m_Tween;
		private float m_Elapsed;

		private void Start()
		{
			if (m_Tween == null)
			{
				CreateTween(autoPlay);
			}
		}

		public void DOPlay()
		{
			if (m_Tween == null)
			{
				CreateTween(true);
			}
			m_Tween.Play();
		}

		public void DORestart(bool fromHere = false)
		{
			if (m_Tween == null)
			{
				CreateTween(true);
			}
			m_Tween.Restart();
		}

		private void CreateTween(bool play)
		{
			m_Elapsed = 0f;
			m_Tween = DOTween.To(() => m_Elapsed, x => m_Elapsed = x, 1f, duration).SetTarget(this).SetDelay(delay).SetEase(easeCurve)
				.SetAutoKill(false).OnComplete(() => onComplete.Invoke());
			if (!play)
			{
				m_Tween.Pause();
			}
		}

		private static AnimationCurve LinearCurve()
		{
			AnimationCurve curve = new AnimationCurve();
			curve.AddKey(0f, 0f);
			curve.AddKey(1f, 1f);
			return curve;
		}
	}
}
