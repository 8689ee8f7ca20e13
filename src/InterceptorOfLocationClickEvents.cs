/*
 * Turns an Image into a press-catching layer. raycastTarget decides whether it receives pointer
 * presses, and a press runs the assigned callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InterceptorOfLocationClickEvents:MonoBehaviour, IPointerDownHandler      
{
    private Image damper;
    public Action OnPointerDownAction;


    private void Awake()
    {
        damper = gameObject.GetComponent<Image>();
    }


    private void OnEnable()
    {
        // Activating the object wipes any callback, so callers must assign OnPointerDownAction
        // after enabling.
        OnPointerDownAction = null;
        damper.raycastTarget = false;
        
    }

    public void EnableDamper()
    {
        // Only starts catching presses; the callback is assigned separately.
        damper.raycastTarget = true;
        
    }
    
    public void DisableDamper()
    {
        damper.raycastTarget = false;            
        OnPointerDownAction = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnPointerDownAction!=null)
        {
            OnPointerDownAction();
        }            
    }
}
