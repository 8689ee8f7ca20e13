/*
 * A pooled options window that hosts the PC options panel: Start hands the window to that panel,
 * close and Android back requests go through Close, and localization refreshes are passed down to
 * the panel.
 */
using UnityEngine;

public class ViewWindowOptions : WindowViewBase
{
    [SerializeField] private ViewPCOptions _pcOptions;

    private bool isClose = true;

    #region != PROPERTY ==

    public UnityEngine.UI.Image GetImageLanguage => _pcOptions.GetImageLanguage;

    #endregion
    
    #region != INIT ==

    public override void Start()
    {
        base.Start();
        _pcOptions.Init(this);
    }
    #endregion

    #region != METHODS ==

    public override void Close()
    {
        // Blocks repeated closes until the deactivate event sets isClose back to true.
        if(isClose)
        {
            isClose = false;

            UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowOptions.ToString(), this);
            OnDeactivateWindowEvent += () => isClose = true;
        }
        
    }

    public sealed override void OnAndroidBackButton()
    {
        if (_pcOptions.IsAndroidBackButtonAvailable())
            Close();
    }
    #endregion

    #region != LOCALIZATION ==

    public override void SetLocalizationElements()
    {
        base.SetLocalizationElements();
        _pcOptions.SetLocalizationElements();
    }
    #endregion
}
