/*
 * Fades every SpriteRenderer under a named character from startTransparency to finalTransparency
 * over changeDuration, then starts the next nodes. A scale tween to the current scale sets the
 * timing, while a separate value tween writes the alpha. A skip kills the transform's tweens, sets
 * the final alpha at once and skips the next nodes.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace NodeInspector.DialogueNodes
{
	public class EventChangeTransparency : DialogueNode
	{
		private GameObject m_CharacterObject;

		public string CharacterName;
		public float finalTransparency;
        public float startTransparency;
        public float changeDuration;

        [TextArea(3, 5)]
		public string MessageText;
		[TextArea(3, 5)]
		public string Description;

        /// <summary>
        /// Filled when the fade starts or is skipped; until then, SetAlphaToAllSpriteRenderers does
        /// nothing.
        /// </summary>
        SpriteRenderer[] spriteRenderersInChildren;

        /// <summary>
        /// Holds the value tween's latest alpha between its setter and OnUpdate.
        /// </summary>
        float currentColorAlpha;

        public EventChangeTransparency()
		{
		}

		public override void Init ()
		{
			base.Init ();
		}

		public override void EventUpdate (GameObject actor, GameObject opponent)
		{
		}

		public override void StartEvent ()
		{
			if (!CheckStartEvent ())
				return;

			if (string.IsNullOrEmpty (CharacterName))
				return;

			m_CharacterObject = ObjectsManager.GetGameObjectFormLocation (CharacterName);
			monoBehaviour.StartCoroutine(DoEvent());
		}

		IEnumerator DoEvent()
		{
			if(m_Delay > 0)
				yield return new WaitForSeconds(m_Delay);

			yield return new WaitWhile(() => NeedPausedEvent());

            if (m_CharacterObject != null)
            {
                spriteRenderersInChildren = m_CharacterObject.transform.GetComponentsInChildren<SpriteRenderer>();
                SetAlphaToAllSpriteRenderers(startTransparency);

                // Scaling to the current localScale leaves the size unchanged. It gives the
                // transform a tween of length changeDuration whose completion calls FinishEvent,
                // and SkipEvent can find it by target.
                m_CharacterObject.transform.DOScale(m_CharacterObject.transform.localScale, changeDuration).OnComplete(() =>
                {
                        FinishEvent();
                });

                // The getter returns startTransparency, so the tween runs from startTransparency
                // to finalTransparency over changeDuration, and each update writes the new alpha
                // to all renderers.
                Tween tween = DOTween.To(() => startTransparency, alpha => currentColorAlpha = alpha, finalTransparency, changeDuration)
                    .OnUpdate(() => SetAlphaToAllSpriteRenderers(currentColorAlpha));

            }
            else
            {
                Debug.LogError("[EventChangeTransparency:DoEvent]: No character " + CharacterName);
            }

			yield return null;
		}

        void SetAlphaToAllSpriteRenderers(float alpha)
        {
            if(spriteRenderersInChildren != null)
            {
                for(int i = 0; i < spriteRenderersInChildren.Length; i++)
                {
                    // Only the alpha changes; each renderer keeps its own RGB.
                    if (spriteRenderersInChildren[i] != null)
                        spriteRenderersInChildren[i].color = new Color(spriteRenderersInChildren[i].color.r, spriteRenderersInChildren[i].color.g, spriteRenderersInChildren[i].color.b,  alpha);
                }
            }
        }

		public override bool FinishEvent ()
		{
			foreach (DialogueNode node in NextEvent)
			{
				if (node!=null)
				{
					node.Complate(this);
					node.StartEvent();
				}
			}

			return false;
		}

		public override void SkipEvent ()
		{
			base.SkipEvent ();

			if (!CheckStartEvent ())
				return;
			
			m_CharacterObject = ObjectsManager.GetGameObjectFormLocation (CharacterName);

            if (m_CharacterObject != null)
            {
                // Killing the scale tween means its OnComplete never fires, so FinishEvent is not
                // called; the next nodes are skipped below instead.
                if (DOTween.IsTweening(m_CharacterObject.transform))
                {
                    var tweens = DOTween.TweensByTarget(m_CharacterObject.transform);
                    for (int i = 0; i < tweens.Count; i++)
                        tweens[i].Kill();
                }

                spriteRenderersInChildren = m_CharacterObject.transform.GetComponentsInChildren<SpriteRenderer>();
                SetAlphaToAllSpriteRenderers(finalTransparency);
            }
            else
            {
                Debug.LogError("[EventChangeTransparency:SkipEvent]: No character " + CharacterName);
            }

			foreach (DialogueNode node in NextEvent)
			{
				if (node!=null)
				{
					node.Complate(this);
					node.SkipEvent();
				}
			}
		}
	}
}
