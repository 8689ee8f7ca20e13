/*
 * Gives UI code one shared object whose methods each pass a fixed UI sound id to AudioPlayer,
 * grouped by screen area, plus start and stop pairs for looped sounds. It keeps no state besides
 * its lazily created instance, so callers only pick the method that matches the moment in the
 * interface.
 */
using UnityEngine;
using AudioSystem;

public class WrapperUISound
{
    const int MAX_RANDOM_VALUE = 100;

    static WrapperUISound m_Instance;
    public WrapperUISound()
    {

    }
    /// <summary>
    /// Created on first access; the constructor is public as well, so other instances can exist,
    /// and they all play through AudioPlayer the same way.
    /// </summary>
    public static WrapperUISound Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new WrapperUISound();
            }
            return m_Instance;
        }
    }

    public void PlaySound_WindowOpen()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Window_Open);
    }

    public void PlaySound_WindowClose()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Window_Close);
    }

    public void PlaySound_ButtonClick()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Button_Click);
    }

    public void PlaySound_ButtonLock()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Button_Lock);
    }

    public void PlaySound_ButtonUnlock()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Button_Unlock);
    }

    public void PlaySound_ButtonClickPurchase()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Button_Click_Purchase);
    }

    public void PlaySound_ScreenTap()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Screen_Tap);
    }

    public void PlaySound_AddHardCurrency()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Add_Hard_Currency);
    }

    public void PlaySound_AddSoftCurrency()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Add_Soft_Currency);
    }

    public void PlaySound_AddResources()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Add_Resources);
    }

    public void PlaySound_AddLife()
    {
    }

    public void PlaySound_AddBooster()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Add_Booster);
    }

    public void PlaySound_CreateHardCurrency()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Create_Hard_Currency);
    }
    #region M3
    /// <summary>
    /// Sounds for the match-three level flow: pre-lose and lose windows, goal display, popups, win
    /// screens and rewards.
    /// </summary>
    public void PlaySound_WindowOpenPreLose()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Window_Open_Pre_Lose);
    }

    public void PlaySound_WindowOpenLose()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Window_Open_Lose);
    }

    public void PlaySound_ShowWindowGoal()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Show_Window_Goal);
    }

    public void PlaySound_PopupOpen()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Popup_Open);
    }

    public void PlaySound_PopupClose()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Popup_Close);
    }

    public void PlaySound_WindowShowPreWin()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Window_Show_Pre_Win);
    }

    public void PlaySound_M3HUDGoalComplete()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_HUD_Goal_Complete);
    }

    public void PlaySound_GenereteComboItemFromMoves()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Generete_Combo_Item_From_Moves);
    }

    /// <summary>
    /// Ids 0, 1 and 2 select the three shell sounds in that order; any other id plays nothing.
    /// </summary>
    public void PlaySound_HUDRewardShell(int id)
    {
        switch (id)
        {
            case 0:
                AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_HUD_Reward_Shell_01);
                break;
            case 1:
                AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_HUD_Reward_Shell_02);
                break;
            case 2:
                AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_HUD_Reward_Shell_03);
                break;
        }
    }

    public void PlaySound_RewardChangeCounter()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Reward_ChangeCounter);
    }

    public void PlaySound_ButtonRewardClick()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Button_Reward_Click);
    }

    public void PlaySound_RewardOpen()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Reward_Open);
    }

    public void PlaySound_WindowOpenWin()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Window_Open_Win);
    }
    #endregion M3

    public void PlaySound_FlyAwayCollectable()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Chest_Reward_Fly_Away);
    }
    public void PlaySound_FlyOutCollectable()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Chest_Reward_Fly_Out);
    }

    #region HardCurrencyGift
    public void PlaySound_HardCurrencyGiftCreate()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Hard_Currency_Gift_Create);
    }
    #endregion HardCurrencyGift

    public void PlaySound_Shuffle()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Hard_Currency_Gift_Create);
    }

    public void PlaySound_AddMoves()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Add_Moves);
    }
    #region FortuneWheel
    public void PlaySound_FortuneWheelCongrats()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Fortune_Wheel_Congrats);
    }

    public void PlaySound_FortuneWheelStick()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Fortune_Wheel_Stick);
    }
    #endregion FortuneWheel
    #region Quest
    public void PlaySound_Timer()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Timer);
    }

    /// <summary>
    /// Plays once the same sound id that PlayLoopSound_EventProgress loops.
    /// </summary>
    public void PlaySound_AddChapterTimer()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Add_Chapter_Progress);
    }

    public void PlaySound_AddCompleteTask()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Add_Complete_Task);
    }

    public void PlaySound_ChapterCompleteOpenBox()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Chapter_Complete_Open_Box);
    }

    public void PlaySound_ChapterCompleteRewardAppear()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Chapter_Complete_Reward_Appear);
    }

    public void PlaySound_PlanetPointClose()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Planet_Point_Close);
    }

    public void PlaySound_PlanetPointOpen()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Planet_Point_Open);
    }

    public void PlaySound_TaskCheck()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Task_Check);
    }

    public void PlaySound_WindowOpenReward()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_M3_Window_Open_Reward);
    }

    public void PlaySound_ChapterCompleteCongrats()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Chapter_Complete_Congrats);
    }
    #endregion Quest
    #region
    public void PlaySound_WindowOpenEpisodeComplete()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Window_Open_Episode_Complete);
    }
    public void PlaySound_WindowOpenEpisodeNew()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Window_Open_Episode_New);
    }
    #endregion
    #region GameEvent
    /// <summary>
    /// Sounds for game event result windows and for the event progress bar appearing and leaving
    /// the HUD.
    /// </summary>
    public void PlaySound_WindowEventWin()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Window_Event_Win);
    }

    public void PlaySound_HUDProgressbarAppear()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_HUD_Progressbar_Appear);
    }
    public void PlaySound_HUDProgressbarDisappear()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_HUD_Progressbar_Disappear);
    }

    #endregion GameEvent

    public void PlaySound_SaleWindowOpen()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Sale_Window_Open);
    }

    public void PlaySound_EventKittenPointUnlock()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_HUD_Event_Kitten_Point_Unlock);
    }

    public void PlaySound_WindowEventKittenIncomplete()
    {
        AudioPlayer.PlaySound(eSoundsUI.TA_UI_Window_Event_Kitten_Incomplete);
    }

    #region LoopSounds

    /// <summary>
    /// Each looped sound starts through PlayLoopedSingleSound and ends through
    /// StopLoopedSingleSound with the same id, so every Play method in this region has a Stop
    /// partner that must be called to end it.
    /// </summary>
    public void PlayLoopSound_WinEnergyCounter()
    {
        AudioPlayer.PlayLoopedSingleSound(eSoundsUI.TA_UI_M3_Win_Energy_Counter);
    }

    public void StopPlayLoopSound_WinEnergyCounter()
    {
        AudioPlayer.StopLoopedSingleSound(eSoundsUI.TA_UI_M3_Win_Energy_Counter);
    }

    public void PlayLoopSound_RewardProgress()
    {
        AudioPlayer.PlayLoopedSingleSound(eSoundsUI.TA_UI_M3_HUD_Reward_Progress);
    }

    public void StopPlayLoopSound_RewardProgress()
    {
        AudioPlayer.StopLoopedSingleSound(eSoundsUI.TA_UI_M3_HUD_Reward_Progress);
    }

    /// <summary>
    /// Loops the sound id that PlaySound_AddChapterTimer plays once; end it with
    /// StopPlayLoopSound_EventProgress.
    /// </summary>
    public void PlayLoopSound_EventProgress()
    {
        AudioPlayer.PlayLoopedSingleSound(eSoundsUI.TA_UI_Add_Chapter_Progress);
    }

    public void StopPlayLoopSound_EventProgress()
    {
        AudioPlayer.StopLoopedSingleSound(eSoundsUI.TA_UI_Add_Chapter_Progress);
    }

    public void PlayLoopSound_VictoryFireworks()
    {
        AudioPlayer.PlayLoopedSingleSound(eSoundsUI.TA_UI_M3_Victory_Fireworks);
    }

    public void StopPlayLoopSound_VictoryFireworks()
    {
        AudioPlayer.StopLoopedSingleSound(eSoundsUI.TA_UI_M3_Victory_Fireworks);
    }
    #endregion LoopSounds
}
