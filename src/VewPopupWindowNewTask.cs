/*
 * A popup that, on each enable, moves to the top of its siblings and tweens its content toward a
 * finish target, then shows the window. Closing plays a click sound and returns the popup to the
 * pool under its window name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VewPopupWindowNewTask : ViewWindowMovesBase
{
	[SerializeField]
	private float m_moveSpeed;
	[SerializeField]
	private Image m_iconTask;
	[SerializeField]
	private Text m_LabelTask;
	[SerializeField]
	private Transform m_finishTarget;

	public override void Start()
	{
		buttonClose.onClick.AddListener(Close);
		base.Start();
	}

	public Sprite SetSpriteTask { set { m_iconTask.sprite = value; } }

	public Text GetLabelTask { get { return m_LabelTask; } }


	public override void OnEnable()
	{
		// Making it the last sibling draws it above the other children of the same parent.
		gameObject.transform.SetSiblingIndex(gameObject.transform.parent.transform.childCount - 1);
		// SetSpeedBased makes the enable speed times 100 a speed in units per second, not a
		// duration.
		content.transform.DOMove(m_finishTarget.transform.position, m_speedEnableWindow * 100).SetSpeedBased().SetEase(m_easeEnableWindow).OnComplete(() =>
			{
				ShowWindow();
			});
	}

	public override void Close()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask.ToString(), GetUnityPoolElement);
	}


}
