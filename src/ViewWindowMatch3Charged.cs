/*
 * Pooled message window placed at a given world position. Each enable starts a three-second timer,
 * and the window goes back to the window pool when the timer ends or when the player closes it.
 * CloseDialog stops the timer, clears it and pushes the window back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Окно информирует игроме об успешной или нет активации бустера.
/// Бустер успешно активирован если до клика по бустеру для активации ус него был 0 заряда.
/// </summary>
public class ViewWindowMatch3Charged : WindowViewBase
{
    private static readonly float SHOW_TIME = 3f;
    [Tooltip("Ссылка на текстовое поле")] [SerializeField]
    private Text m_ChargedText;
    private Coroutine m_CloseDialogCoroutine;

    public sealed override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }
    }

   	//--------------------ПУБЛИЧНЫЕ МЕТОДЫ--------------------   

    public sealed override void Close()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();

        // The timer field is null once the window has closed, so a late tap only plays the click
        // sound.
        if (m_CloseDialogCoroutine != null)
        {
            CloseDialog();
        }
    }
    
    private void CloseDialog()
    {
        if (m_CloseDialogCoroutine != null)
        {
            StopCoroutine(m_CloseDialogCoroutine);
        }
        
        // Clearing the field makes any later Close call skip CloseDialog.
        m_CloseDialogCoroutine = null;
        // Pushes the window back under its window-name key.
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Charged.ToString(), GetUnityPoolElement);
    }

    public sealed override void OnEnable()
    {
        base.OnEnable();
        // Started on every enable, so each showing gets its own three-second countdown.
        m_CloseDialogCoroutine = StartCoroutine(CloseDialogCoroutine());
    }

    private IEnumerator CloseDialogCoroutine()
    {
        yield return new WaitForSeconds(SHOW_TIME);
        CloseDialog();
    }

    public void Init(Vector3 position)
    {
        // Moves the content in world space. Call this after the window is fetched.
        content.gameObject.transform.position = position;
    }

    public sealed override void SetLocalizationElements()
    {
        m_ChargedText.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelM3ChargerBoosterDescription(), false, Localization.IsIranStore());
        m_ChargedText.font = Localization.GetCurrentFont;
    }
}
