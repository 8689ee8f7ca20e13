/*
 * A Toggle that shows one sprite on its target Image when on and another when off. It also exposes
 * UnityEvents for pointer down and up. The sprite is refreshed on enable, on click and on every
 * value change. ChangeValueWithoutEvent sets isOn while every value-changed listener is detached.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleSpriteSwap : Toggle
{
    public Sprite m_OnSprite;
    public Sprite m_OffSprite;

    [System.Serializable]
    public class PointerEvent : UnityEvent
    {
    }

    public PointerEvent onPointerDown = new PointerEvent();
    public PointerEvent onPointerUp = new PointerEvent();

    protected override void Awake()
    {
        base.Awake();
        // Keeps the sprite in step when isOn is changed by a toggle group or a keyboard submit.
        onValueChanged.AddListener(value => SetSprite());
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // Refreshes the sprite after the base click has flipped isOn.
        SetSprite();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        onPointerDown.Invoke();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        onPointerUp.Invoke();
    }

    public void OnEnable()
    {
        // Runs the base Toggle enable behaviour before syncing the sprite to the current state.
        base.OnEnable();
        SetSprite();
    }

    public void SetSprite()
    {
        // Does nothing unless both sprites are assigned and the target graphic is an Image.
        if (m_OnSprite != null && m_OffSprite != null && targetGraphic != null && targetGraphic is Image)
        {
            if (isOn)
                (targetGraphic as Image).sprite = m_OnSprite;
            else
                (targetGraphic as Image).sprite = m_OffSprite;
        }
    }

    public void ChangeValueWithoutEvent(bool isOn)
    {
        ToggleEvent toggleEventValue = onValueChanged;
        // An empty ToggleEvent means setting isOn reaches no listeners, including the sprite
        // listener added in Awake.
        onValueChanged = new ToggleEvent();
        
        this.isOn = isOn;
        
        onValueChanged = toggleEventValue;
        // Needed because the detached sprite listener did not run.
        SetSprite();
    }
}
