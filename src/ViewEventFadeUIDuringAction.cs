/*
 * Fades a set of canvas groups out when an event starts and back in when all events finish, each
 * fade taking duration seconds. While enabled, the object stays in the common list, and disabling
 * it removes it by name.
 */
using UnityEngine;
using DG.Tweening;

public class ViewEventFadeUIDuringAction : ViewEventBaseObjectController
{
    [SerializeField]
    private CanvasGroup[] m_Targets;
    [SerializeField]
    private float duration;

    public ViewEventFadeUIDuringAction() : base()
	{
        duration = 0.5f;
    }

    void OnEnable()
    {
        ObjectsManager.AddGameObjectInСommonList(gameObject);
    }

    void OnDisable()
    {
        ObjectsManager.RemoveGameObjectFromCommonList(gameObject.name);
    }

    public override void OnStartPlayEvent()
    {
        HideLabel();
    }

    public override void OnFinishAllEvent()
    {
        ShowLabel();
    }

    public void HideLabel()
    {
        for (int i = 0; i < m_Targets.Length; i++)
        {
            // Kills any running tween on the group, so an unfinished fade-in cannot keep raising
            // the alpha during this fade-out.
            DOTween.Kill(m_Targets[i]);
            m_Targets[i].alpha = 1f;
            m_Targets[i].DOFade(0f, duration);
        }
    }

    public void ShowLabel()
    {
        for (int i = 0; i < m_Targets.Length; i++)
        {
            // Snaps the alpha to 0 before fading in, so the fade always covers the full range.
            m_Targets[i].alpha = 0f;
            m_Targets[i].DOFade(1f, duration);
        }
    }
}
