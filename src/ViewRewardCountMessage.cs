/*
 * Shows a pooled floating message, with an optional icon, that rises and fades out on the location
 * canvas. Show maps a world position onto the canvas plane, spawns the prefab under the canvas and
 * calls Activate. Activate's move tween returns the object to the pool when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using TeamUtility.IO;
using DG.Tweening;

public class ViewRewardCountMessage : MonoBehaviour 
{
	[SerializeField] Text m_Message;
	[SerializeField] Image m_Image;
	[SerializeField] Outline m_Outline;

	Camera m_Camera;
	[SerializeField]float showTime = 1;
	[SerializeField]float upDistanceMultipler = 0.1f;


	/// <summary>
	/// Replaces the serialized references with components found on this object and its children.
	/// </summary>
	void Awake () 
	{
		m_Message = gameObject.GetComponent<Text> ();
		m_Image = gameObject.GetComponentInChildren<Image> ();
		m_Outline = gameObject.GetComponent<Outline> ();
	}

	public static void Show(Vector3 worldPosition, string message, Sprite sprite = null)
	{
		Canvas can = GameManager.Instance.LocatioinManager.GetCanvas;

		// Projects the point onto the canvas plane. A point 10 units from the camera with
		// planeDistance 4 moves 6 units toward the camera and ends 4 units away. A nearer point
		// gives a negative distance and is pushed away from the camera instead.
		float distance = Vector3.Distance(worldPosition,can.worldCamera.transform.position) - can.planeDistance;

		Vector3 startPosition = Vector3.MoveTowards(worldPosition,can.worldCamera.transform.position,distance);
		GameObject count = SimplePool.Spawn(GameManager.Instance.LocatioinManager.RewardCountMessagePrefab, startPosition, can.transform.rotation, can.transform);
		count.transform.localScale = Vector3.one;
		count.GetComponent<ViewRewardCountMessage>().Activate(message, sprite);
	}

	void Activate(string message, Sprite sprite)
	{
		m_Message.SetTextAndWrap (message, false, Localization.IsIranStore());
		// With showTime 1, the fade-in takes 0.05 s and the rise lasts 1 s. The text fades out
		// from 0.5 s to 1 s and the outline from 0.5 s to 0.75 s, and the object is despawned when
		// the rise ends.
		m_Message.DOFade(1, showTime/20f);
		m_Outline.DOFade (1, showTime/20f);
		transform.DOMove(transform.position + Vector3.up * upDistanceMultipler, showTime).SetEase(Ease.OutCubic).OnComplete(() =>{SimplePool.Despawn(gameObject);});
		m_Message.DOFade(0, showTime/2).SetDelay(showTime/2);
		m_Outline.DOFade (0, showTime/4).SetDelay(showTime/2);
		// Without a sprite, the image gets no tweens.
		if (sprite != null)
		{
			
			m_Image.sprite = sprite;
			m_Image.DOFade (1, showTime/20f);
			m_Image.DOFade(0, showTime/2).SetDelay(showTime/2);
		}
	}

}
