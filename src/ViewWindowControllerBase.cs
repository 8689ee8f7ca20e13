/*
 * Pool object that owns one view window, loading its prefab from Resources by the pool object's
 * name and instantiating it under itself on demand. The view receives this controller plus its
 * ShowWindow and DeactivateWindow methods, which raise their events once and then clear them, so
 * each subscription lasts for a single show or deactivation. Until the view exists, the state
 * properties report a closed, unshown window.
 */
using System;
using UnityEngine;

public class ViewWindowControllerBase : UnityPoolObject
{
    public event EventWindowView OnShowWindowEvent;
    public event EventWindowView OnDeactivateWindowEvent;

    protected WindowViewBase viewWindow;
    public eWindowState GetWindowState
    {
        get
        {
            if (viewWindow == null)
            {
                return eWindowState.closeWindow;
            }
            return viewWindow.GetWindowState;
        }
    }

    public bool IsWindowShown
    {
        get
        {
            if (viewWindow == null)
            {
                return false;
            }
            return viewWindow.IsWindowShown;
        }
    }

    public bool atOnceCreateViewWindow;

    /// <summary>
    /// Puts this object last among its siblings, then builds the view if needed and activates it.
    /// </summary>
    public override void Create()
    {
        gameObject.transform.SetAsLastSibling();
        CreateViewWindow();
        viewWindow.gameObject.SetActive(true);
    }

    public override void OnPush()
    {
        viewWindow.OnPush();
    }

    public override void StartPush()
    {
        gameObject.SetActive(true);
        // Without this flag the view is built later, on Create or on the first GetViewWindow call.
        if(atOnceCreateViewWindow)
        {
            CreateViewWindow();
            viewWindow.StartPush();
        }
    }

    public override void SetLocalizationElements()
    {
        if (viewWindow != null)
        {
            viewWindow.SetLocalizationElements();
        }
    }

    protected virtual void ShowWindow()
    {
        if (OnShowWindowEvent != null)
        {
            OnShowWindowEvent.Invoke();
            OnShowWindowEvent = null;
        }
    }

    protected virtual void DeactivateWindow()
    {
        if (OnDeactivateWindowEvent != null)
        {
            OnDeactivateWindowEvent.Invoke();
            OnDeactivateWindowEvent = null;
        }
    }

    public WindowViewBase GetViewWindow()
    {
        if (viewWindow == null)
        {
            CreateViewWindow();
        }
        return viewWindow;
    }

    public T GetViewWindow<T>() where T : WindowViewBase
    {
        if (viewWindow == null)
        {
            CreateViewWindow();
        }
        return (T)viewWindow;
    }

    protected void CreateViewWindow()
    {
        if (viewWindow == null)
        {
            GameObject window = null;
            window = Resources.Load(LoadWindowManager.GetPathWindow(basePoolObjectName) + basePoolObjectName) as GameObject;
            if (window == null)
            {
                Debug.LogError("[ViewWindowControllerBase:CreateViewWindow]: No window: " +
                    LoadWindowManager.GetPathWindow(basePoolObjectName) + basePoolObjectName);
            }

            // The loaded prefab is made inactive before copying, so the instance starts inactive
            // and does not run its enable code until Create activates it.
            window.SetActive(false);

            window = UnityEngine.Object.Instantiate(window);
            // Passing false for worldPositionStays keeps the prefab's local layout under this
            // parent.
            window.transform.SetParent(gameObject.transform, false);

            viewWindow = window.GetComponent<WindowViewBase>();
            viewWindow.InitViewWindow(this, ShowWindow, DeactivateWindow);
            viewWindow.SetLocalizationElements();
        }
    }
}
