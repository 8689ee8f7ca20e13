/*
 * Shows one task's details, copied from the chosen task cell by Initialize, which also stores the
 * action to run when the task is started. OnToDo queues that action on the window's deactivation
 * event and closes the window. Close clears the icon sprite on deactivation and returns the window
 * to the pool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowTaskSelect : WindowViewBase
{

    [SerializeField]
    private Text m_TextHeader;

    [SerializeField]
    private Button m_ButtonToDo;

    [SerializeField]
    private Text m_TextButtonToDo;

    [SerializeField]
    private Text m_TextRequired;

    [SerializeField]
    private Text m_TextTaskInfo;

    [SerializeField]
    private Text m_TextPrice;

    [SerializeField]
    private ViewCellTaskGreed _viewCellTaskGreed;

    /// <summary>
    /// Set by Initialize; only OnToDo calls it, once the window has deactivated.
    /// </summary>
    private Action onToDoButton;

    /// <summary>
    /// Exposed so the tutorial can place its arrow at this button and copy it.
    /// </summary>
    public Button GetBtnToDo
    {
        get
        {
            return m_ButtonToDo;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The listener is added on each enable and removed on deactivation, so reused pooled
        // windows do not pile up OnToDo calls.
        m_ButtonToDo.onClick.AddListener(OnToDo);
        OnDeactivateWindowEvent += () =>
        {
            m_ButtonToDo.onClick.RemoveAllListeners();
        };
    }

    public override void Start()
    {
        base.Start();
        buttonClose.onClick.AddListener(Close);
    }

    public sealed override void OnAndroidBackButton()
    {
        Close();
    }

    /// <summary>
    /// The start action runs once, after the window deactivates, not at click time. It throws if
    /// Initialize was never called.
    /// </summary>
    public void OnToDo()
    {
        AddOnDeactivateWindowEvent(() =>
        {
            onToDoButton();
        });

        OnDeactivateWindowEvent += () =>
        {
            if (TaskManager.Instance.GetActiveTaskNode != null)
            {
            }
        };
        Close();
    }


    public void Initialize(ViewCellTaskGreed viewCellTaskGreed, Action onToDoButton)
    {
        _viewCellTaskGreed.ClearRequiredCellContainer();
        // The description key is the task name plus "_Full_Description", so a task named X is
        // looked up as "X_Full_Description".
        _viewCellTaskGreed.SetInfo(Localization.GetLocalizationStrign(viewCellTaskGreed.GetNameTask + "_Full_Description"), viewCellTaskGreed.ListCurrency,
                viewCellTaskGreed.ListCountCurrency, viewCellTaskGreed.GetIconTask.name);
      

        this.onToDoButton = onToDoButton;
    }

    public override void Close()
    {
        // The sprite is cleared only after deactivation, so the icon stays visible while the
        // window closes.
        OnDeactivateWindowEvent += () =>
        {
            _viewCellTaskGreed.m_iconTask.sprite = null;
        };

        WrapperUISound.Instance.PlaySound_ButtonClick();

        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowTaskSelect, GetUnityPoolElement);
       
    }


    public sealed override void SetLocalizationElements()
    {
        // The last argument is a flag from Localization passed through to TextEx.
        TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderTask(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextButtonToDo, WrapperUILocalization.Instance.GetButtonToDo(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextRequired, WrapperUILocalization.Instance.GetLabelRequired(), false, Localization.IsIranStore());
        
        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextButtonToDo.font = Localization.GetCurrentFont;
        m_TextRequired.font = Localization.GetCurrentFont;
        m_TextTaskInfo.font = Localization.GetCurrentFont;
        m_TextPrice.font = Localization.GetCurrentFont;
    }


}
