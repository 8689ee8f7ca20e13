/*
 * A location marker on the globe with a done, current or locked state. SetActiveButton toggles the
 * selection effect and fires the animator, plus an optional sound, only when the previous state
 * was locked, then records the new state. A pointer press shows a coming-soon window when
 * ObjectsManager has no file path for the location, then asks the owning ViewPlanet to select this
 * marker unless it is locked.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ViewButtonSettingInPlanet : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private eNameLocation locationName;

    private bool isAlreadySetActive = false;

    public ViewPlanet viewPlanet;

    [SerializeField]
    Animator m_Animator = null;
    public BoxCollider locationCollider = null;

    public GameObject TA_Effect_Btn_Location_Select;

    public enum eStateButton
    {
        done,
        current,
        locked
    }

    /// <summary>
    /// Starts locked so the first SetActiveButton call always runs its animator trigger.
    /// </summary>
    private ViewButtonSettingInPlanet.eStateButton currentState = ViewButtonSettingInPlanet.eStateButton.locked;
    private void Awake()
    {
        locationCollider = gameObject.GetComponent<BoxCollider>();
    }

    public eNameLocation GetLocationName()
    {
        return locationName;
    }

    public void SetActiveButton(ViewButtonSettingInPlanet.eStateButton state, bool playSound = true)
    {
        string triggerName = string.Empty;

        switch (state)
        {
            case ViewButtonSettingInPlanet.eStateButton.current:
                triggerName = "Open";
                TA_Effect_Btn_Location_Select.SetActive(true);
                break;
            case ViewButtonSettingInPlanet.eStateButton.done:
                triggerName = "Open";
                TA_Effect_Btn_Location_Select.SetActive(false);
                break;
            case ViewButtonSettingInPlanet.eStateButton.locked:
                triggerName = "Idle";
                TA_Effect_Btn_Location_Select.SetActive(false);
                break;
            default:
                break;
        }

        // Triggers fire only when leaving the locked state, because currentState still holds the
        // previous state here. Locked to current plays Open, with the sound if playSound is set,
        // while current to done fires nothing.
        if (triggerName != string.Empty && currentState == ViewButtonSettingInPlanet.eStateButton.locked)
        {
            if(playSound && triggerName == "Open")
            {
                WrapperUISound.Instance.PlaySound_PlanetPointOpen();
            }
            m_Animator.SetTrigger(triggerName);
        }

        currentState = state;
        isAlreadySetActive = true;
    }

    public bool CanSelect()
    {
        bool result = false;
        if(currentState != ViewButtonSettingInPlanet.eStateButton.locked) result = true;
        return result;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A location without a path gets the coming-soon window, but the selection below still
        // runs if the marker is not locked.
        if(!ObjectsManager.ExistPathFile(locationName.ToString().ToLower()))
        {
            ViewWindowToBeContinued viewWindowToBeContinued = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued).GetViewWindow() as ViewWindowToBeContinued;
            viewWindowToBeContinued.InitComingSoonLocation();
            UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
        }
        if (!CanSelect()) return;
        viewPlanet.SelectedNewLocation(this);
    }

}
