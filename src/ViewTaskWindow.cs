/*
 * A tabbed task window that shows one of four grids at a time and marks the matching tab button
 * with a pressed sprite. Start takes the pressed and normal sprites from the tasks button, so
 * every tab uses the same pair, and it starts with the tasks grid and button selected. On each tab
 * click, ShowGrid swaps the tracked grid and button for the new ones. Close returns the window to
 * the pool under its TaskWindow name, and ButtonDeactivate and ButtonActivate lock and unlock the
 * close button.
 */
using UnityEngine;
using UnityEngine.UI;
using Engine.VFX;
using UnityEngine.Events;
using DG.Tweening;

public class ViewTaskWindow : WindowViewBase
{
    [SerializeField] private Button m_buttonTasks;
    [SerializeField] private Button m_buttonInventory;
    [SerializeField] private Button m_buttonThings;
    [SerializeField] private Button m_buttonHistory;

    [SerializeField] private ViewTaskGreed viewTaskGrid;
    [SerializeField] private ViewInventory viewInventory;
    [SerializeField] private ViewThingsGreed viewThingsGrid;
    [SerializeField] private ViewHistoryGreed viewHistoryGrid;

    /// <summary>
    /// The grid now shown; Start sets it to the tasks grid and ShowGrid replaces it.
    /// </summary>
    [SerializeField] private BaseGrid enableGridNow;
    private Button pressedButtonNow;
    private Sprite m_pressetSprite;
    private Sprite m_normalSprite;
    
   
    public ViewTaskGreed GetViewTaskGrid
    {
        get { return viewTaskGrid; }
    }

    public override void Initialize()
    {
        viewTaskGrid.Init();
    }

    override public void Start()
    {
        base.Start();
        buttonClose.onClick.AddListener(Close);
        m_buttonTasks.onClick.AddListener(OnButtonTasks);
        m_buttonInventory.onClick.AddListener(OnButtonFishes);
        m_buttonThings.onClick.AddListener(OnButtonThings);
        m_buttonHistory.onClick.AddListener(OnButtonHistory);
 
        enableGridNow = viewTaskGrid;
        pressedButtonNow = m_buttonTasks;
        // Both sprites come from the tasks button, and the other tab buttons are given these same
        // sprites.
        m_pressetSprite = pressedButtonNow.GetComponent<Button>().spriteState.pressedSprite;
        m_normalSprite = pressedButtonNow.GetComponent<Image>().sprite;
        pressedButtonNow.image.sprite = (m_pressetSprite);

    }
    public override void StartPush()
    {
    }

    private void OnButtonTasks()
    {
        ShowGrid(viewTaskGrid, m_buttonTasks);
    }

    private void OnButtonFishes()
    {
        ShowGrid(viewInventory, m_buttonInventory);
    }

    private void OnButtonThings()
    {
        ShowGrid(viewThingsGrid, m_buttonThings); 
    }

    private void OnButtonHistory()
    {
        ShowGrid(viewHistoryGrid, m_buttonHistory);
    }

    private void ShowGrid(BaseGrid baseGreed, Button onClickButtonNow)
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();

        // Example: with tasks showing, clicking inventory shows the inventory grid, gives its
        // button the pressed sprite, disables the tasks grid and resets the tasks button. Clicking
        // the active tab again disables nothing.
        baseGreed.ShowGreed();
        onClickButtonNow.GetComponent<Image>().sprite = (m_pressetSprite);

        if (enableGridNow != null && baseGreed != enableGridNow)
            enableGridNow.DisableGreed();

        if (onClickButtonNow != null && onClickButtonNow != pressedButtonNow)
       {
            pressedButtonNow.GetComponent<Image>().sprite = m_normalSprite;
        }

         pressedButtonNow = onClickButtonNow;
        enableGridNow = baseGreed;
    }


    public void ButtonDeactivate()
    {
        // Disabling the Button component blocks clicks, the gray tint shows that, and
        // ButtonActivate restores full white.
        buttonClose.GetComponent<Button>().enabled = false;
        buttonClose.GetComponent<Image>().color = Color.gray;
    }
    public void ButtonActivate()
    {
        buttonClose.GetComponent<Button>().enabled = true;
        buttonClose.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }


    public override void Close()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.TaskWindow.ToString(), GetUnityPoolElement);
    }
}
