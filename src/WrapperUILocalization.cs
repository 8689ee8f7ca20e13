/*
 * Turns fixed localization keys into the display strings the UI needs for buttons, headers, labels
 * and tutorial hints. Most methods make one call to Localization.GetLocalizationStrign with a
 * literal key. Some join several looked-up fragments with spaces, colons, ellipses or line breaks.
 * A few also read game state: LevelDescription chooses between event and normal level wording,
 * GameManager supplies the return-day notification texts, and UnityEngine.Random picks an emoji.
 * Callers reach everything through the lazily created Instance, and the class holds no state
 * besides that reference, so calls can come in any order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Обертка для локализации.
/// </summary>
public class WrapperUILocalization
{
    /// <summary>
    /// Holds the shared object returned by Instance. It stays null until the first read of that
    /// property creates it.
    /// </summary>
    private static WrapperUILocalization m_Instance;

    /// <summary>
    /// The constructor is public, so code can also build separate instances with new. The class has
    /// no per-instance fields, so such instances return exactly the same strings as the shared one.
    /// </summary>
    public WrapperUILocalization() { }

    /// <summary>
    /// Lazily created access point for callers. The first read allocates the object and every later
    /// read returns that same reference.
    /// </summary>
    public static WrapperUILocalization Instance
    {
        get
        {
            // Creation happens only behind this null check, so nothing is allocated until some
            // code first asks for a string.
            if (m_Instance == null)
            {
                m_Instance = new WrapperUILocalization();
            }
            return m_Instance;
        }
    }

    #region Buttons
    /// <summary>
    /// Each button getter in this region returns the translation of one fixed TA_UI_Button key with
    /// no extra formatting. Renaming a key in the localization data means changing the matching
    /// literal here, because nothing derives keys from method names.
    /// </summary>
    public string GetButtonPlay()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Play");
    }

    public string GetButtonRetry()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Retry");
    }

    public string GetButtonContinue()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Continue");
    }

    public string GetButtonQuit()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Quit");
    }

    public string GetButtonClaim()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Claim");
    }

    public string GetButtonStop()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Stop");
    }

    /// <summary>
    /// Returns only the translated For fragment. GetButtonBuyFor looks up the same key, so any
    /// change to this translation shows up in both places.
    /// </summary>
    public string GetButtonFor()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_For");
    }

    public string GetButtonUnlockNow()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Unlock_Now");
    }

    public string GetButtonEarnMore()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Earn_More");
    }

    public string GetButtonOpenChest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Open_Chest");
    }

    public string GetButtonPlayNow()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Play_Now");
    }

    /// <summary>
    /// The connected and disconnected states use two separate keys, TA_UI_Button_FB_Connected here
    /// and TA_UI_Button_FB_Disconnected in GetButtonFBDisconnected. Callers choose which getter to
    /// call for the current state.
    /// </summary>
    public string GetButtonFBConnected()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_FB_Connected");
    }

    public string GetButtonChangeLanguage()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Change_Language");
    }

    public string GetButtonSupport()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Support");
    }

    public string GetButtonRateUs()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Rate_Us");
    }

    public string GetButtonToDo()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_To_Do");
    }

    /// <summary>
    /// Ok, Cancel and No (GetButtonNo) are plain single-key lookups, so any dialog that uses them
    /// shows exactly the stored translations.
    /// </summary>
    public string GetButtonOk()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Ok");
    }

    public string GetButtonCancel()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Cancel");
    }

    /// <summary>
    /// Uses the Ask_Friends key, which is separate from the shorter Ask key that GetButtonPlusAsk
    /// decorates.
    /// </summary>
    public string GetButtonAskFriends()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Ask_Friends");
    }

    /// <summary>
    /// Puts a plus sign and a space in front of the Ask translation, giving "+ &lt;Ask&gt;". The
    /// prefix is hard-coded, so it appears unchanged in every language.
    /// </summary>
    public string GetButtonPlusAsk()
    {
        return "+ " + Localization.GetLocalizationStrign("TA_UI_Button_Ask");
    }

    public string GetButtonCheckAll()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Check_All");
    }

    public string GetButtonSend()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Send");
    }

    public string GetButtonKeepCurrentGame()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Keep_Current_Game");
    }

    public string GetButtonLoadGame()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Load_Game");
    }

    public string GetButtonAcceptAll()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Accept_All");
    }

    public string GetButtonSendLife()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Send_Life");
    }

    /// <summary>
    /// Makes two lookups, Buy and then For, and joins them with one space. The two words therefore
    /// always appear in this order, whatever word order the target language uses.
    /// </summary>
    public string GetButtonBuyFor()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Buy") + " " + Localization.GetLocalizationStrign("TA_UI_Button_For");
    }

    /// <summary>
    /// GetButtonAsGuest and GetButtonLogin read independent keys, so the two choices can be
    /// translated separately.
    /// </summary>
    public string GetButtonAsGuest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_As_Guest");
    }

    public string GetButtonLogin()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Login");
    }

    public string GetButtonPlayWithFriends()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Play_With_Friends");
    }

    public string GetButtonFBDisconnected()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_FB_Disconnected");
    }

    public string GetButtonLater()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Later");
    }

    /// <summary>
    /// Reads the Yes_I_Like key. Its counterpart for declining is GetButtonLater, not GetButtonNo.
    /// </summary>
    public string GetButtonYesILike()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Yes_I_Like");
    }

    public string GetButtonStart()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Start");
    }

    public string GetButtonAccept()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Accept");
    }

    public string GetButtonSkip()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Skip");
    }

    /// <summary>
    /// The same TA_UI_Button_Create key is also returned by GetHeaderCreate, so this button text
    /// and that header always match.
    /// </summary>
    public string GetButtonCreate()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Create");
    }

    public string GetButtonGo()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Go");
    }

    public string GetButtonInviteFriends()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Invite_Friends");
    }

    public string GetButtonUpdate()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Update");
    }

    public string GetButtonCollect()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Collect");
    }

    public string GetButtonShare()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Share");
    }

    public string GetButtonDownload()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Download");
    }

    public string GetButtonChangeName()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Change_Name");
    }

    public string GetButtonBuyNow()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Buy_Now");
    }

    public string GetButtonNo()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_No");
    }

    /// <summary>
    /// Continue_Game is a separate key from the plain Continue key used by GetButtonContinue, so
    /// the two buttons can carry different wording.
    /// </summary>
    public string GetButtonContinueGame()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Continue_Game");
    }

    public string GetButtonIAgree()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_I_Agree");
    }

    public string GetButtonTermsOfUse()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Terms_Of_Use");
    }

    /// <summary>
    /// The key is spelled Privacy_Policy while the method name says Private. Search by the key when
    /// tracing where this text is defined.
    /// </summary>
    public string GetButtonPrivatePolicy()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Privacy_Policy");
    }

    /// <summary>
    /// Looks up TA_UI_Button_I. The key does not contain Me, so searching the localization data for
    /// the method name will not find it.
    /// </summary>
    public string GetButtonMe()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_I");
    }

    public string GetButtonLeaders()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Leaders");
    }

    public string GetButtonFullscreen()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Fullscreen");
    }

    /// <summary>
    /// Returns only the translated phrase for the Not_Enough key. No resource name or amount is
    /// added here.
    /// </summary>
    public string GetButtonNotEnough()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Not_Enough");
    }
    #endregion Buttons

    #region Headers
    /// <summary>
    /// Builds the full level title in one of two formats, chosen by
    /// LevelDescription.Instance.IsLevelGameEventThreeStep(). During that event it shows the loaded
    /// event step out of three; for example, step 2 gives "&lt;Level&gt; 2 &lt;of&gt; 3". Otherwise
    /// it appends LevelDescription.CURRENT_LEVEL_ID, so level 45 gives "&lt;Level&gt; 45". The
    /// check runs on every call, so the result follows whichever level is currently loaded.
    /// </summary>
    public string GetHeaderM3LevelWithNumber()
    {
        if (LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            // The total 3 is a literal in the concatenation. Changing the number of event steps
            // means editing both this line and the matching line in
            // GetHeaderM3LevelShortWithNumber.
            return Localization.GetLocalizationStrign("TA_UI_Header_Level") + " " + LevelDescription.Instance.GetCurrentLoadedSimpleGameEventLevel() + " " + Localization.GetLocalizationStrign("TA_UI_Label_Of") + " " + 3;
        }

        // Only the number is appended after a single space. Any further formatting of the level id
        // comes from its own string conversion.
        return Localization.GetLocalizationStrign("TA_UI_Header_Level") + " " + LevelDescription.CURRENT_LEVEL_ID;
    }

    /// <summary>
    /// Same branching and layout as GetHeaderM3LevelWithNumber, but it uses the shorter
    /// TA_UI_Header_Lev key in both branches. A normal level 45 gives "&lt;Lev&gt; 45".
    /// </summary>
    public string GetHeaderM3LevelShortWithNumber()
    {
        if (LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            // Event form of the short header; for example, step 1 gives "<Lev> 1 <of> 3". It
            // shares the TA_UI_Label_Of key with the long version.
            return Localization.GetLocalizationStrign("TA_UI_Header_Lev") + " " + LevelDescription.Instance.GetCurrentLoadedSimpleGameEventLevel() + " " + Localization.GetLocalizationStrign("TA_UI_Label_Of") + " " + 3;
        }

        return Localization.GetLocalizationStrign("TA_UI_Header_Lev") + " " + LevelDescription.CURRENT_LEVEL_ID;
    }

    public string GetHeaderM3OutOfMoves()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Out_Of_Moves");
    }

    /// <summary>
    /// The method name mentions purchasing, but the key read is TA_UI_Header_Add_Boosters.
    /// </summary>
    public string GetHeaderM3PurchaseBooster()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Add_Boosters");
    }

    public string GetHeaderM3PearlBonus()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Pearl_Bonus");
    }

    /// <summary>
    /// The method name mentions a fortune wheel, but the text comes from the Lucky_Spin key.
    /// </summary>
    public string GetHeadetFortuneWheel()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Lucky_Spin");
    }

    public string GetHeaderNewChest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_New_Chest");
    }

    public string GetHeaderExit()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Exit");
    }

    public string GetHeaderInventory()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Inventory");
    }

    public string GetHeaderMagicalResources()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Magical_Resources");
    }

    public string GetHeaderShop()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Shop");
    }

    public string GetHeaderYourLives()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Your_Lives");
    }

    public string GetHeaderNeedEnergy()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Need_Energy");
    }

    public string GetHeaderOptions()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Options");
    }

    public string GetHeaderSelectLanguage()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Select_Language");
    }

    public string GetHeaderTask()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Task");
    }

    public string GetHeaderAreYouSure()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Are_You_Sure");
    }

    public string GetHeaderNeedResources()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Need_Resources");
    }

    public string GetHeaderSynchronization()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Synchronization");
    }

    /// <summary>
    /// The ask-life, send-life and mail headers all read keys with an FB_ segment, so they are
    /// grouped apart from the non-FB headers in the localization data.
    /// </summary>
    public string GetHeaderAskLife()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_FB_Ask_Life");
    }

    public string GetHeaderSendLife()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_FB_Send_Life");
    }

    public string GetHeaderYourMail()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_FB_Your_Mail");
    }

    public string GetHeaderRefillingLives()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Refilling_Lives");
    }

    public string GetHeaderNoMoreLives()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_No_More_Lives");
    }

    public string GetHeaderGameName()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Game_Name");
    }

    public string GetHeaderRateUs()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Rate_Us");
    }

    public string GetHeaderFriends()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Friends");
    }

    /// <summary>
    /// Deliberately reads TA_UI_Button_Create, the same key as GetButtonCreate. Changing that
    /// button translation changes this header too.
    /// </summary>
    public string GetHeaderCreate()
    {
        return Localization.GetLocalizationStrign("TA_UI_Button_Create");
    }

    public string GetHeaderToBeContinued()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_To_Be_Continued");
    }

    public string GetHeaderDailyReward()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Daily_Reward");
    }

    public string GetHeaderCongrats()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Congrats");
    }

    /// <summary>
    /// Reads the King_Seashells key, which is spelled differently from the King_Shells keys used by
    /// the related tooltip labels further down.
    /// </summary>
    public string GetHeaderEventKingShells()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_King_Seashells");
    }

    /// <summary>
    /// Named for quest completion, but reads TA_UI_Header_Episode_Complete.
    /// </summary>
    public string GetHeaderQuestComplete()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Episode_Complete");
    }

    public string GetHeaderEpisode()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Episode");
    }

    /// <summary>
    /// The three-step event header reads the Whale_Treasure key. The same wording appears in the
    /// event's lose-progress and tooltip labels.
    /// </summary>
    public string GetHeaderEventThreeSteps()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Whale_Treasure");
    }

    public string GetHeaderTreasureFound()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Treasure_Found");
    }

    public string GetHeaderEventIsComplete()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Event_End");
    }

    public string GetHeaderHello()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Hello");
    }

    /// <summary>
    /// Returns the Special_Offer header. The discount value is not part of the string.
    /// </summary>
    public string GetHeaderShopPriceDiscaunt()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Special_Offer");
    }

    public string GetHeaderHard()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Hard");
    }

    public string GetHeaderShopStarterPack()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Starter_Pack");
    }

    public string GetHeaderEventStartPreMarathon()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Start_Pre_Marathon");
    }

    public string GetHeaderM3MarathonPointsLose()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Marathon_Points_Lose");
    }

    public string GetHeaderReward()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Reward");
    }

    public string GetHeaderStartEventMarathon()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Start_Marathon");
    }

    /// <summary>
    /// Named for a failed marathon, but reads the Marathon_Finished key.
    /// </summary>
    public string GetHeaderEventMarathonFail()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Marathon_Finished");
    }

    public string GetHeaderAgreement()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Agreement");
    }

    public string GetHeaderNextTime()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Next_Time");
    }

    /// <summary>
    /// Marathon congratulations use the Marathon_Reward key, which is separate from the generic
    /// Congrats key in GetHeaderCongrats.
    /// </summary>
    public string GetHeaderMarathonCongrats()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Marathon_Reward");
    }

    /// <summary>
    /// Maps each of the five marathon cup values to its own header key. Any other value returns
    /// string.Empty without logging. GetLabelFailStoneCup, GetLabelFailCup and both cup-taking
    /// marathon win labels embed this result, so an unmapped cup leaves two spaces, or nothing,
    /// where the cup name would be.
    /// </summary>
    public string GetHeaderMarathonCup(GameEventMarathonCup cup)
    {
        switch (cup)
        {
            case GameEventMarathonCup.MARATHON_CUP_STONE:
                return Localization.GetLocalizationStrign("TA_UI_Header_Stone_Cup");
            case GameEventMarathonCup.MARATHON_CUP_BRONZE:
                return Localization.GetLocalizationStrign("TA_UI_Header_Bronze_Cup");
            case GameEventMarathonCup.MARATHON_CUP_SILVER:
                return Localization.GetLocalizationStrign("TA_UI_Header_Silver_Cup");
            case GameEventMarathonCup.MARATHON_CUP_GOLD:
                return Localization.GetLocalizationStrign("TA_UI_Header_Golden_Cup");
            case GameEventMarathonCup.MARATHON_CUP_EMERALD:
                return Localization.GetLocalizationStrign("TA_UI_Header_Emerald_Cup");
            // Unlike the victory-type switches below, this default does not log. An unknown cup
            // shows up only as missing text.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Reads TA_UI_Header_Next_Notifications, which differs from the key read by
    /// GetLabelNotification.
    /// </summary>
    public string GetHeaderNotification()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Next_Notifications");
    }

    public string GetHeaderReturnBonus()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Return_Bonus");
    }

    public string GetHeaderChooseLevel()
    {
        return Localization.GetLocalizationStrign("TA_UI_Header_Choose_Level");
    }
    #endregion Headers

    #region Labels
    /// <summary>
    /// Appends a colon after the translation. Several labels below do the same, so the colon is not
    /// stored with these keys and stays identical in every language.
    /// </summary>
    public string GetLabelM3SelectBoosters()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Select_Booster") + ":";
    }

    public string GetLabelM3MagicEnergy()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Magic_Energy") + ":";
    }

    public string GetLabelM3Resources()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Resources") + ":";
    }

    public string GetLabelM3NoMoves()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_No_Moves");
    }

    /// <summary>
    /// Joins two separate translations with a newline to form a two-line message. Either half can
    /// be retranslated without touching the other.
    /// </summary>
    public string GetLabelM3Lose()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Almost_Done") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Try_Again");
    }

    /// <summary>
    /// Chooses the Whale_Treasure event wording when the loaded level belongs to the three-step
    /// event, otherwise the general PC_Lose_Progress text. LevelDescription is read at call time,
    /// so the result changes with the loaded level.
    /// </summary>
    public string GetLabelM3LoseProgressAndLife()
    {
        if (LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            return Localization.GetLocalizationStrign("TA_UI_Label_Lose_Progress_Event_Whale_Treasure");
        }

        return Localization.GetLocalizationStrign("TA_UI_Label_PC_Lose_Progress");
    }

    /// <summary>
    /// Returns the quit confirmation text from TA_UI_Label_Quit. Its header counterpart is
    /// GetHeaderExit.
    /// </summary>
    public string GetLableWantToQuit()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Quit");
    }

    public string GetLabelM3GoalsComplete()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Goals_Complete");
    }

    public string GetLabelM3YourReward()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Your_Reward") + ":";
    }

    /// <summary>
    /// Named for a charger booster, but the key read is Trident_Hint.
    /// </summary>
    public string GetLabelM3ChargerBoosterDescription()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Trident_Hint");
    }

    public string GetLabelFortuneWheelTimer()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Fortune_Wheel_Timer");
    }

    /// <summary>
    /// Two lines: the watch-video sentence, then the turn-wheel sentence. Each comes from its own
    /// key.
    /// </summary>
    public string GetLabelWFortuneWheelWatchAd()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Watch_Video") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Turn_Wheel");
    }

    public string GetLabelWFortuneWheelStopWheel()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Push_Stop");
    }

    /// <summary>
    /// Returns the goal text for the level intro based on the victory type. Most cases join a verb
    /// fragment and an object fragment with one space; for example, VICTORY_ITEM_GOLD gives
    /// "&lt;Collect&gt; &lt;Gold_Fish&gt;". Others, such as VICTORY_TILE or VICTORY_CARPET, use one
    /// full-sentence key.
    /// </summary>
    public string GetLabelM3IntroAndGoalVictoryCondition(VictoryType type, int count)
    {
        switch (type)
        {
            // All six item victory types share one generic "collect items" text, so the result
            // does not say which item is meant.
            case VictoryType.VICTORY_ITEM_1:
            case VictoryType.VICTORY_ITEM_2:
            case VictoryType.VICTORY_ITEM_3:
            case VictoryType.VICTORY_ITEM_4:
            case VictoryType.VICTORY_ITEM_5:
            case VictoryType.VICTORY_ITEM_6:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Items");

            // The three ingredient types share the Get_All prefix, and each names its own object:
            // Amphora, Harp or Wreaths.
            case VictoryType.VICTORY_INGREDIENT_1:
                return Localization.GetLocalizationStrign("TA_UI_Label_Get_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Get_Amphora");

            case VictoryType.VICTORY_INGREDIENT_2:
                return Localization.GetLocalizationStrign("TA_UI_Label_Get_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Get_Harp");

            case VictoryType.VICTORY_INGREDIENT_3:
                return Localization.GetLocalizationStrign("TA_UI_Label_Get_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Get_Wreaths");

            case VictoryType.VICTORY_TILE:
                return Localization.GetLocalizationStrign("TA_UI_Label_Clear_Tiles");

            case VictoryType.VICTORY_ITEM_GOLD:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Gold_Fish");

            case VictoryType.VICTORY_TREASURE:
                return Localization.GetLocalizationStrign("TA_UI_Label_Find_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Treasure");

            case VictoryType.VICTORY_CAGE:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Cage");

            // The unmovable-color and rotation block types both use Get_All, followed by a key
            // containing Block_Ummovable. Those keys are spelled this way in the data.
            case VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR:
                return Localization.GetLocalizationStrign("TA_UI_Label_Get_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Block_Ummovable_Color");

            case VictoryType.VICTORY_BLOCK_ROTATION:
                return Localization.GetLocalizationStrign("TA_UI_Label_Get_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Block_Ummovable_Rotation");

            // Cover traveler and mark goals use the Collect_All prefix rather than the shorter
            // Collect used for items, cages and occupants.
            case VictoryType.VICTORY_COVER_TRAVELER:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Cover_Traveler");

            case VictoryType.VICTORY_CARPET:
                return Localization.GetLocalizationStrign("TA_UI_Label_Fill_Carpet");

            case VictoryType.VICTORY_OCCUPANT:
                return Localization.GetLocalizationStrign("TA_UI_Label_Get_All_Occupants");

            case VictoryType.VICTORY_OCCUPANT_LIMIT:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Occupant");

            case VictoryType.VICTORY_ITEM_PATH_TARGET:
                return Localization.GetLocalizationStrign("TA_UI_Label_Bring_Octy");
            // Trash goals are the only case using the Destroy verb.
            case VictoryType.VICTORY_ITEM_TRASH:
                return Localization.GetLocalizationStrign("TA_UI_Label_Destroy") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Trash");

            case VictoryType.VICTORY_MARK:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect_All") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Mark");

            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect_All_Block_Grow_Color");

            case VictoryType.VICTORY_TILE_OCCUPANT_COVER:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collect_All_Tile_Occupant_Cover");

            case VictoryType.VICTORY_BIG_BOSS:
                return Localization.GetLocalizationStrign("TA_UI_Label_Boss_Fight");

            // Any unlisted victory type logs an error that includes the type value, then returns
            // string.Empty, so the caller still gets a non-null string. A new VictoryType needs a
            // case here and in GetLabelM3PreLoseAndExitCondition, or it falls into both defaults.
            default:
                Debug.LogError("==== StringDescription: GetMatch3IntroVictoryCondition() " + type);
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns the description for a booster type. The three combo boosters share the Start_Combo
    /// prefix followed by a size-specific key; for example, booster_Combo_XXL gives
    /// "&lt;Start_Combo&gt; &lt;Start_Combo_XXL&gt;". Unlisted boosters log an error and get
    /// string.Empty.
    /// </summary>
    public string GetLabelM3BoosterDescription(eBooster type)
    {
        switch (type)
        {
            case eBooster.booster_ChangeItem:
                // booster_ChangeItem is described by the Twin_Fishes key.
                return Localization.GetLocalizationStrign("TA_UI_Label_Twin_Fishes");

            // The enum value and the key are both spelled Hummer.
            case eBooster.booster_Hummer:
                return Localization.GetLocalizationStrign("TA_UI_Label_Hummer");

            case eBooster.booster_Combo_S_M:
                return Localization.GetLocalizationStrign("TA_UI_Label_Start_Combo") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Start_Combo_S_M");

            case eBooster.booster_Combo_XXL:
                return Localization.GetLocalizationStrign("TA_UI_Label_Start_Combo") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Start_Combo_XXL");

            case eBooster.booster_Combo_L_XXL:
                return Localization.GetLocalizationStrign("TA_UI_Label_Start_Combo") + " " + Localization.GetLocalizationStrign("TA_UI_Label_Start_Combo_L_XXL");

            // Same contract as the victory-type default: it logs with the enum value, then returns
            // an empty string rather than null.
            default:
                Debug.LogError("==== StringDescription: GetMatch3TextAddBoosterBoosterText() " + type);
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps a victory type to a short status word for that goal. Most types collapse to one of a
    /// few past-tense keys. Only VICTORY_ITEM_PATH_TARGET and VICTORY_BIG_BOSS read
    /// isVictoryConditionComplete to pick between a success text and a failure text. For every
    /// other type the flag has no effect.
    /// </summary>
    public string GetLabelM3PreLoseAndExitCondition(VictoryType type, bool isVictoryConditionComplete)
    {
        switch (type)
        {
            // These seventeen collectable-style types all map to the single Collected key.
            case VictoryType.VICTORY_ITEM_1:
            case VictoryType.VICTORY_ITEM_2:
            case VictoryType.VICTORY_ITEM_3:
            case VictoryType.VICTORY_ITEM_4:
            case VictoryType.VICTORY_ITEM_5:
            case VictoryType.VICTORY_ITEM_6:
            case VictoryType.VICTORY_CAGE:
            case VictoryType.VICTORY_BLOCK_ROTATION:
            case VictoryType.VICTORY_OCCUPANT:
            case VictoryType.VICTORY_ITEM_TRASH:
            case VictoryType.VICTORY_ITEM_GOLD:
            case VictoryType.VICTORY_MARK:
            case VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR:
            case VictoryType.VICTORY_COVER_TRAVELER:
            case VictoryType.VICTORY_OCCUPANT_LIMIT:
            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
            case VictoryType.VICTORY_TILE_OCCUPANT_COVER:
                return Localization.GetLocalizationStrign("TA_UI_Label_Collected");

            // The three ingredient types map to a key spelled Recived.
            case VictoryType.VICTORY_INGREDIENT_1:
            case VictoryType.VICTORY_INGREDIENT_2:
            case VictoryType.VICTORY_INGREDIENT_3:
                return Localization.GetLocalizationStrign("TA_UI_Label_Recived");

            case VictoryType.VICTORY_TREASURE:
                return Localization.GetLocalizationStrign("TA_UI_Label_Found");

            // When the flag is true this returns Octy_Get, and when it is false it returns
            // Octy_Not_Get. For example, a path-target goal not yet reached gets the Not_Get text.
            case VictoryType.VICTORY_ITEM_PATH_TARGET:
                if (isVictoryConditionComplete)
                {
                    return Localization.GetLocalizationStrign("TA_UI_Label_Octy_Get");
                }

                return Localization.GetLocalizationStrign("TA_UI_Label_Octy_Not_Get");

            case VictoryType.VICTORY_TILE:
                return Localization.GetLocalizationStrign("TA_UI_Label_Cleared");

            case VictoryType.VICTORY_CARPET:
                return Localization.GetLocalizationStrign("TA_UI_Label_Filled");

            // Boss goals follow the same pattern, switching between Boss_Defeated and
            // Boss_Not_Defeated on the flag.
            case VictoryType.VICTORY_BIG_BOSS:
                if (isVictoryConditionComplete)
                {
                    return Localization.GetLocalizationStrign("TA_UI_Label_Boss_Defeated");
                }

                return Localization.GetLocalizationStrign("TA_UI_Label_Boss_Not_Defeated");

            // Unlisted types log an error and return string.Empty, mirroring the intro-condition
            // switch.
            default:
                Debug.LogError("==== StringDescription: GetMatch3PreLoseAndExitCondition() " + type);
                return string.Empty;
        }
    }

    /// <summary>
    /// Best_Price and Most_Popular are standalone tag texts, each from its own key.
    /// </summary>
    public string GetLabelBestPrice()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Best_Price");
    }

    public string GetLabelMostPopular()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Most_Popular");
    }

    /// <summary>
    /// Reads a key spelled Replase_Chest.
    /// </summary>
    public string GetLabelReplaceChest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Replase_Chest");
    }

    public string GetLabelInventory()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Inventory");
    }

    public string GetLabelReady()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Ready");
    }

    public string GetLabelHelpYourFriends()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Help_Your_Friends");
    }

    public string GetLabelBeatLevelsToEarnEnergy()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Beat_Levels_To_Earn_Energy");
    }

    public string GetLabelConnectToFacebookAndTransfer()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Connect_To_Facebook_And_Transfer");
    }

    /// <summary>
    /// Adds a trailing colon. Any amount shown after it is not part of this string.
    /// </summary>
    public string GetLabelRequired()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Required") + ":";
    }

    /// <summary>
    /// Appends three dots to the translation, so the ellipsis is never stored in the translated
    /// text.
    /// </summary>
    public string GetLabelSomeTimeLater()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Some_Time_Later") + "...";
    }

    /// <summary>
    /// Builds a two-line confirmation. The first line is the erase warning; the second is the
    /// if-you-agree sentence followed by the Agree label in double quotes, with a space before the
    /// closing quote: "&lt;erase&gt;\n&lt;if agree&gt; \"&lt;Agree&gt; \"". Because it calls
    /// GetLabelAgree, the quoted word always matches that label's text.
    /// </summary>
    public string GetLabelConfirmProgressErase()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Progress_Erase") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_If_You_Agree") + " \"" + GetLabelAgree() + " \"";
    }

    /// <summary>
    /// Also used inside GetLabelConfirmProgressErase, so changing this key changes the quoted word
    /// in that message.
    /// </summary>
    public string GetLabelAgree()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Agree");
    }

    public string GetLabelReward()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Reward") + ":";
    }

    public string GetLabelBeatLevelsToEarnResources()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Beat_Levels_To_Earn_Resources");
    }

    public string GetLabelLoadAnotherProgress()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Load_Another_Progress");
    }

    /// <summary>
    /// Named for current progress, but reads the Attention_Current_Level key.
    /// </summary>
    public string GetLabelAttentionCurrentProgress()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Attention_Current_Level");
    }

    public string GetLabelProgressWillBeLost()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Progress_Will_Be_Lost");
    }

    public string GetLabelCurrentProgress()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Current_Progress");
    }

    public string GetLabelNewProgress()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_New_Progress");
    }

    /// <summary>
    /// Level, Gems and Unlock_In labels all end in a colon added here rather than stored in the
    /// translation.
    /// </summary>
    public string GetLabelLevel()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Level") + ":";
    }

    public string GetLabelGems()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Gems") + ":";
    }

    public string GetLabelUnlockIn()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Unlock_In") + ":";
    }

    public string GetLabelChestIsReadyToOpen()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chest_Is_Ready_To_Open");
    }

    public string GetLabelAskFriendsLife()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Ask_Friends_Life");
    }

    /// <summary>
    /// Appends three dots after the Loading translation, the same pattern as GetLabelSomeTimeLater.
    /// </summary>
    public string GetLabelLoading()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Loading") + "...";
    }

    public string GetLabelNotificationLivesRefill()
    {
        // The lives-refill notification text and its emoji come from separate keys.
        // GetLabelNotificationLivesRefillEmoji returns the emoji part.
        return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Lives_Refill");
    }

    /// <summary>
    /// Returns one of five emoji strings chosen at random, and is used only by
    /// GetLabelNotificationReturnDay. Random here is UnityEngine.Random, whose integer Range
    /// excludes the upper bound, so the value is 0 to 4 and each case has its own key. The default
    /// branch repeats the first emoji key.
    /// </summary>
    private string GetLabelReturnDayEmoji()
    {
        // Each call draws a new number, so two notifications built one after another can carry
        // different emoji.
        switch (Random.Range(0, 5))
        {
            case 0:
                return Localization.GetLocalizationStrign("Notif_Loc_Emoji_01");
            case 1:
                return Localization.GetLocalizationStrign("Notif_Loc_Emoji_02");
            case 2:
                return Localization.GetLocalizationStrign("Notif_Loc_Emoji_03");
            case 3:
                return Localization.GetLocalizationStrign("Notif_Loc_Emoji_04");
            case 4:
                return Localization.GetLocalizationStrign("Notif_Loc_Emoji_05");
            default:
                return Localization.GetLocalizationStrign("Notif_Loc_Emoji_01");
        }
    }

    /// <summary>
    /// Builds the text for a return reminder on a given day. GameManager.GetAllNotification must
    /// hold exactly five texts to be used. A null list falls back to the localized day-3 text, and
    /// a list of any other size falls back to the localized day-7 text, each with its own fixed
    /// emoji key. With five texts, days 3, 5, 7, 10 and 14 or 30 pick indexes 0 to 4, and a random
    /// emoji is appended.
    /// </summary>
    public string GetLabelNotificationReturnDay(int day)
    {
        // The list is read once into a local, so the null check, the size check and the indexing
        // below all use the same reference.
        List<string> loc_text = GameManager.GetAllNotification;
        if (loc_text == null)
        {
            // When no list is available, the fixed D3 text and D3 emoji key are returned, whatever
            // day was requested.
            return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Return_D3") + Localization.GetLocalizationStrign("TA_UI_Label_Notification_Return_D3_Emoji");
        }
        else if (loc_text != null && loc_text.Count != 5)
        {
            // Only a count of exactly five reaches the switch, which indexes up to 4. Any other
            // count returns the fixed D7 text and emoji, whatever the day.
            return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Return_D7") + Localization.GetLocalizationStrign("TA_UI_Label_Notification_Return_D7_Emoji");
        }

        // Worked example: day 10 with a five-entry list returns loc_text[3] followed by one of the
        // five emoji.
        switch (day)
        {
            case 3:
                return loc_text[0] + GetLabelReturnDayEmoji();
            case 5:
                return loc_text[1] + GetLabelReturnDayEmoji();
            case 7:
                return loc_text[2] + GetLabelReturnDayEmoji();
            case 10:
                return loc_text[3] + GetLabelReturnDayEmoji();
            // Days 14 and 30 share the fifth entry, so the list needs only five texts for six
            // supported days.
            case 14:
            case 30:
                return loc_text[4] + GetLabelReturnDayEmoji();
            // Any other day, such as 1 or 20, gets the fixed D3 text and D3 emoji key instead of a
            // list entry.
            default:
                return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Return_D3") + Localization.GetLocalizationStrign("TA_UI_Label_Notification_Return_D3_Emoji");
        }
    }

    public string GetLabelNotificationChest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Chest");
    }

    /// <summary>
    /// Reads a key spelled Transaction_Succesfull.
    /// </summary>
    public string GetLabelTransactionSuccessful()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Transaction_Succesfull");
    }

    /// <summary>
    /// Named for rating, but reads the Rate_Like_Game key.
    /// </summary>
    public string GetLabelRateUs()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Rate_Like_Game");
    }

    public string GetLabelNoInternetConnection()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_No_Internet_Connection");
    }

    public string GetLabelFull()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Full");
    }

    /// <summary>
    /// The seven chapter getters each read their own numbered key. GetLabelChapter maps an id onto
    /// them.
    /// </summary>
    public string GetLabelChapter_1()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_1");
    }

    public string GetLabelChapter_2()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_2");
    }

    public string GetLabelChapter_3()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_3");
    }

    public string GetLabelChapter_4()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_4");
    }

    public string GetLabelChapter_5()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_5");
    }

    public string GetLabelChapter_6()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_6");
    }

    public string GetLabelChapter_7()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Chapter_7");
    }

    /// <summary>
    /// The six area-name getters are matched to ids 1 to 6 by GetLabelChapterName, in the order
    /// Coral_Atoll, Cave_Village, Volcano_Village, Shipwreck_Bay, Ice_Valley, Jungle.
    /// </summary>
    public string GetLabelCoralAtoll()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Coral_Atoll");
    }

    public string GetLabelCaveVillage()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Cave_Village");
    }

    public string GetLabelVolcanoVillage()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Volcano_Village");
    }

    public string GetLabelShipwreckBay()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Shipwreck_Bay");
    }

    public string GetLabelIceValley()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Ice_Valley");
    }

    public string GetLabelJungle()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Jungle");
    }

    /// <summary>
    /// The lost-connection and need-connection labels read the Connection_Lost and Connection_Need
    /// keys.
    /// </summary>
    public string GetLabelInternetConnectionLost()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Connection_Lost");
    }

    public string GetLabelInternetConnectionNeed()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Connection_Need");
    }

    /// <summary>
    /// Reads a key spelled Disc_Full.
    /// </summary>
    public string GetLabelDiskFull()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Disc_Full");
    }

    /// <summary>
    /// Maps chapter ids 1 to 7 to their chapter labels. 0, negative values and anything above 7
    /// return string.Empty, so an unchecked id does not throw.
    /// </summary>
    public string GetLabelChapter(int id)
    {
        switch (id)
        {
            case 1: return GetLabelChapter_1();
            case 2: return GetLabelChapter_2();
            case 3: return GetLabelChapter_3();
            case 4: return GetLabelChapter_4();
            case 5: return GetLabelChapter_5();
            case 6: return GetLabelChapter_6();
            case 7: return GetLabelChapter_7();
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps ids 1 to 6 to area names; for example, 3 gives the Volcano_Village text. Id 7 has a
    /// chapter label in GetLabelChapter but no name here, and like any other unmapped id it returns
    /// string.Empty.
    /// </summary>
    public string GetLabelChapterName(int id)
    {
        switch (id)
        {
            case 1: return GetLabelCoralAtoll();
            case 2: return GetLabelCaveVillage();
            case 3: return GetLabelVolcanoVillage();
            case 4: return GetLabelShipwreckBay();
            case 5: return GetLabelIceValley();
            case 6: return GetLabelJungle();
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps resource ids 1 to 5 to their numbered keys, so 2 gives TA_UI_Label_Resource_2. Every
    /// other id returns string.Empty.
    /// </summary>
    public string GetLabelResources(int id)
    {
        switch (id)
        {
            case 1: return Localization.GetLocalizationStrign("TA_UI_Label_Resource_1");
            case 2: return Localization.GetLocalizationStrign("TA_UI_Label_Resource_2");
            case 3: return Localization.GetLocalizationStrign("TA_UI_Label_Resource_3");
            case 4: return Localization.GetLocalizationStrign("TA_UI_Label_Resource_4");
            case 5: return Localization.GetLocalizationStrign("TA_UI_Label_Resource_5");
            default:
                return string.Empty;
        }
    }

    public string GetLabelUseToComplete()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Use_To_Complete_Task");
    }

    public string GetLabelComingSoon()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Coming_Soon");
    }

    /// <summary>
    /// Adds a colon after the time-to-next-life text. The countdown value is not included.
    /// </summary>
    public string GetLabelTimeToNextLife()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Time_To_Next_Life") + ":";
    }

    /// <summary>
    /// The four timer getters return only the unit text for day, hour, minute and second, with no
    /// number or separator attached.
    /// </summary>
    public string GetLabelTimerDay()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Timer_Day");
    }

    public string GetLabelTimerHour()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Timer_Hour");
    }

    public string GetLabelTimerMinute()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Timer_Minute");
    }

    public string GetLabelTimerSecond()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Timer_Second");
    }

    /// <summary>
    /// Appends three dots after the download text.
    /// </summary>
    public string GetLabelDownloadingFromServer()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Download_From_Server") + "...";
    }

    public string GetLabelNoAd()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_No_Ad");
    }

    /// <summary>
    /// Named for a Facebook login bonus, but reads the key Login_Bonus_Recived.
    /// </summary>
    public string GetLabelFBLoginBonus()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Login_Bonus_Recived");
    }

    public string GetLabelLastLocation()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Last_Location");
    }

    public string GetLabelLastLevel()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Last_Level");
    }

    public string GetLabelSocialNetSubscribe()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Social_Net_Subscribe");
    }

    public string GetLabelMaxLives()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Max_Lives");
    }

    public string GetLabelConnectInternetContinuePlaying()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Connect_Internet_Continue_Playing");
    }

    public string GetLabelSlowInternet()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Slow_Internet");
    }

    public string GetLabelNeedUpdateVersion()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Need_Update_Version");
    }

    public string GetLabelNeedServerError()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Need_Server_Error");
    }

    /// <summary>
    /// Starts with a single space, then the life-sent text, a newline and the help-you text. The
    /// leading space is part of the returned string.
    /// </summary>
    public string GetLabelFBRequestLifeSend()
    {
        return " " + Localization.GetLocalizationStrign("TA_UI_Label_FB_Life_Send") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_FB_Life_Send_Help_You");
    }

    /// <summary>
    /// Same layout as GetLabelFBRequestLifeSend: a leading space, the ask text, a newline, then the
    /// help-me text.
    /// </summary>
    public string GetLabelFBRequestLifeAsk()
    {
        return " " + Localization.GetLocalizationStrign("TA_UI_Label_FB_Life_Ask") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_FB_Life_Send_Help_Me");
    }

    public string GetLabelDay()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Day");
    }

    public string GetLabelInfiniteLives()
    {
        // Reads Infinite_Lives_For. Any duration shown with it is added outside this method.
        return Localization.GetLocalizationStrign("TA_UI_Label_Infinite_Lives_For");
    }

    /// <summary>
    /// The tooltip reads Start_Event_King_Shells, while the in-level tooltip in
    /// GetLabelM3IntroKingShellTooltip reads Progress_Event_King_Shells.
    /// </summary>
    public string GetLabelTooltipEventKingShells()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Start_Event_King_Shells");
    }

    public string GetLabelM3IntroKingShellTooltip()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Progress_Event_King_Shells");
    }

    /// <summary>
    /// The King Shells reward label ends in a colon added here.
    /// </summary>
    public string GetLabelEventRewardKingShells()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Reward_Event_King_Shells") + ":";
    }

    public string GetLabelTapToClaim()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Tap_To_Claim");
    }

    public string GetLabelTooltipEventStartThreeSteps()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Start_Event_Whale_Treasure");
    }

    /// <summary>
    /// Joins the two end-of-event fragments with a space rather than a newline, so they read as one
    /// paragraph.
    /// </summary>
    public string GetLabelTooltipEventThreeStepsFail()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_End_One_Event_Whale_Treasure") + " " + Localization.GetLocalizationStrign("TA_UI_Label_End_Two_Event_Whale_Treasure");
    }

    public string GetLabelYourName()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Your_Name");
    }

    public string GetLabelEnterYourName()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Enter_Your_Name");
    }

    public string GetLabelEnterText()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Enter_Text");
    }

    public string GetLabelDownloadLocation()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Download_Location");
    }

    /// <summary>
    /// Returns only the translated Off word. The percentage number is not included.
    /// </summary>
    public string GetLabelPercentOff()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Off");
    }

    /// <summary>
    /// Like GetLabelPercentOff, this returns only the Bonus word, without a number.
    /// </summary>
    public string GetLabelPercentBonus()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Bonus");
    }

    public string GetLabelDownloadOldChapter()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Download_Old_Chapter");
    }

    public string GetLabelTooltipEventStartPreMarathon()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Start_Event_Pre_Marathon");
    }

    public string GetLabelM3MarathonPointsLose()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Points_Lose");
    }

    /// <summary>
    /// Two lines built from the first and second pre-marathon fail fragments.
    /// </summary>
    public string GetLabelFailPreMarathon()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Fail_One_Event_Pre_Marathon") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Fail_Two_Event_Pre_Marathon");
    }

    /// <summary>
    /// Two lines built from the first and second pre-marathon win fragments, mirroring the fail
    /// message.
    /// </summary>
    public string GetLabelPreMarathonComplete()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Win_One_Event_Pre_Marathon") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Win_Two_Event_Pre_Marathon");
    }

    /// <summary>
    /// Three lines joined by newlines, one from each numbered start fragment, in order One, Two,
    /// Three.
    /// </summary>
    public string GetLabelTooltipEventMarathonStart()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Start_One_Event_Marathon") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Start_Two_Event_Marathon") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Start_Three_Event_Marathon");
    }

    /// <summary>
    /// Produces three lines: the points label, " : " and the count; the place label, " : " and the
    /// place; then the no-prize text. For example, 120 and 4 give "&lt;points&gt; :
    /// 120\n&lt;place&gt; : 4\n&lt;no prize&gt;". GetLabelMarathonCongrats builds the same first
    /// two lines.
    /// </summary>
    public string GetLabelMarathonFail(int seweedCount, int place)
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Points_Counter") + " : " + seweedCount + "\n" +
               Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Place_Counter") + " : " + place + "\n" +
               Localization.GetLocalizationStrign("TA_UI_Label_Marathon_No_Prize");
    }

    /// <summary>
    /// Separates the three agreement paragraphs with blank lines ("\n\n"), so each key holds one
    /// paragraph.
    /// </summary>
    public string GetLabelAgreement()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Agreement_01") + "\n\n" + Localization.GetLocalizationStrign("TA_UI_Label_Agreement_02") + "\n\n" + Localization.GetLocalizationStrign("TA_UI_Label_Agreement_03");
    }

    /// <summary>
    /// The checkbox text reads the fourth agreement key, which is not part of GetLabelAgreement's
    /// three paragraphs.
    /// </summary>
    public string GetLableCheckBoxAgreement()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Agreement_04");
    }

    public string GetLabelMarathonNoCup()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_No_Cup");
    }

    /// <summary>
    /// Places the cup header between two Same_Cup_Lose fragments, with single spaces on both sides.
    /// The middle word comes from GetHeaderMarathonCup for whatever cup is passed in.
    /// </summary>
    public string GetLabelFailStoneCup(GameEventMarathonCup cup)
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Same_Cup_Lose_01") + " " + GetHeaderMarathonCup(cup) + " " + Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Same_Cup_Lose_02");
    }

    /// <summary>
    /// Unlike GetLabelFailStoneCup, the second fragment follows the cup name with no space added,
    /// so any separator has to come from the Down_Cup_02 translation.
    /// </summary>
    public string GetLabelFailCup(GameEventMarathonCup cup)
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Down_Cup_01") + " " + GetHeaderMarathonCup(cup) + Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Down_Cup_02");
    }

    /// <summary>
    /// The overload without a parameter returns only the Win_Cup text. The overload taking a cup
    /// builds a different sentence from the Up_Cup_01 key.
    /// </summary>
    public string GetLabelMarathonWinCup()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Win_Cup");
    }

    /// <summary>
    /// Appends the cup name after one space. An unmapped cup yields the fragment followed by a
    /// trailing space.
    /// </summary>
    public string GetLabelMarathonWinCup(GameEventMarathonCup cup)
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Up_Cup_01") + " " + GetHeaderMarathonCup(cup);
    }

    /// <summary>
    /// Same layout as the cup-taking GetLabelMarathonWinCup, but with the Same_Cup_Win_01 fragment.
    /// </summary>
    public string GetLabelMarathonWinSameCup(GameEventMarathonCup cup)
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Same_Cup_Win_01") + " " + GetHeaderMarathonCup(cup);
    }

    /// <summary>
    /// Same first two lines as GetLabelMarathonFail. Only the last line differs, reading the
    /// Marathon_Prize key; for example, 300 and 1 give "&lt;points&gt; : 300\n&lt;place&gt; :
    /// 1\n&lt;prize&gt;".
    /// </summary>
    public string GetLabelMarathonCongrats(int seweedCount, int place)
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Points_Counter") + " : " + seweedCount + "\n" +
               Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Place_Counter") + " : " + place + "\n" +
               Localization.GetLocalizationStrign("TA_UI_Label_Marathon_Prize");
    }

    /// <summary>
    /// Reads Enable_Notifications, which is separate from the Next_Notifications header key.
    /// </summary>
    public string GetLabelNotification()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Enable_Notifications");
    }

    /// <summary>
    /// Returns just the emoji part that goes with GetLabelNotificationLivesRefill's text.
    /// </summary>
    public string GetLabelNotificationLivesRefillEmoji()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Lives_Refill_Emoji");
    }

    /// <summary>
    /// The chest notification's emoji likewise has its own key, separate from
    /// GetLabelNotificationChest.
    /// </summary>
    public string GetLabelNotificationChestEmoji()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Notification_Chest_Emoji");
    }

    public string GetLabelAdsRemove()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Ads_Remove");
    }

    /// <summary>
    /// Two lines taken from the first and second return-bonus fragments.
    /// </summary>
    public string GetLabelReturnToGame()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Return_Bonus_01") + "\n" + Localization.GetLocalizationStrign("TA_UI_Label_Return_Bonus_02");
    }

    public string GetLabelBuyOne()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_Buy_One");
    }

    /// <summary>
    /// The four PC_ labels are plain lookups with no punctuation added.
    /// </summary>
    public string GetLabelPCEndLevels()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_PC_End_Levels");
    }

    public string GetLabelPCWaitLevels()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_PC_Wait_Levels");
    }

    public string GetLabelPCEndTasks()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_PC_End_Tasks");
    }

    public string GetLabelPCWaitAdventures()
    {
        return Localization.GetLocalizationStrign("TA_UI_Label_PC_Wait_Adventures");
    }
    #endregion Labels

    #region Tutorials
    /// <summary>
    /// Appends " &gt;&gt;" after the Tap translation. The arrows are the same in every language.
    /// </summary>
    public string GetTutorial_M3TapToContinue()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Tap") + " >>";
    }

    /// <summary>
    /// The numbered tutorial getters tie the number in a method name to a descriptive key; for
    /// example, GetTutorial_M3_10 reads Seahorse. The number is not computed from anything, so the
    /// link between step and text exists only in these literals.
    /// </summary>
    public string GetTutorial_M3_1()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Collect_3");
    }

    public string GetTutorial_M3_2()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Clean_All");
    }

    public string GetTutorial_M3_3()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Collect_4");
    }

    public string GetTutorial_M3_4()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Crab_One");
    }

    public string GetTutorial_M3_5()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Crab_Second");
    }

    public string GetTutorial_M3_6()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Crab_Tap");
    }

    public string GetTutorial_M3_7()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Pearls");
    }

    public string GetTutorial_M3_8()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Pearls_Tap");
    }

    public string GetTutorial_M3_9()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Rainbow_Shell");
    }

    public string GetTutorial_M3_10()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Seahorse");
    }

    public string GetTutorial_M3_11()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Seahorse_Fly");
    }

    public string GetTutorial_M3_12()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Seahorse_Second");
    }

    public string GetTutorial_M3_13()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Again");
    }

    public string GetTutorial_M3_14()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_More_Chips");
    }

    /// <summary>
    /// Step 15 reads the Moves key, which is separate from the ExtraMove key used by step 39.
    /// </summary>
    public string GetTutorial_M3_15()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Moves");
    }

    public string GetTutorial_M3_16()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Trident_Charge");
    }

    /// <summary>
    /// Steps 16 and 17 cover charging and then using the trident, each with its own key.
    /// </summary>
    public string GetTutorial_M3_17()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Trident_Use");
    }

    /// <summary>
    /// Steps 18, 19 and 37 all read keys beginning with Octy.
    /// </summary>
    public string GetTutorial_M3_18()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Octy_Treasure");
    }

    public string GetTutorial_M3_19()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Octy_Obstacles");
    }

    public string GetTutorial_M3_20()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Box");
    }

    public string GetTutorial_M3_21()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Hammer");
    }

    public string GetTutorial_M3_22()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Coral");
    }

    public string GetTutorial_M3_24()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Twins");
    }

    public string GetTutorial_M3_25()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Harps");
    }

    public string GetTutorial_M3_26()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Ice");
    }

    public string GetTutorial_M3_27()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Ground");
    }

    public string GetTutorial_M3_28()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Goldfish");
    }

    public string GetTutorial_M3_29()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Trash");
    }

    /// <summary>
    /// Steps 30 and 31 both read Square_Stone keys, one for the explosion text and one for the
    /// match text.
    /// </summary>
    public string GetTutorial_M3_30()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Square_Stone_Explosion");
    }

    public string GetTutorial_M3_31()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Square_Stone_Match");
    }

    public string GetTutorial_M3_32()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Rope");
    }

    public string GetTutorial_M3_33()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Chain");
    }

    public string GetTutorial_M3_34()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_One_Statue");
    }

    public string GetTutorial_M3_35()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_All_Statues");
    }

    /// <summary>
    /// Reads a key spelled Rounde_Stone.
    /// </summary>
    public string GetTutorial_M3_36()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Rounde_Stone");
    }

    public string GetTutorial_M3_37()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Octy_Portal");
    }

    public string GetTutorial_M3_38()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Stars_In_Bubble");
    }

    public string GetTutorial_M3_39()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_ExtraMove");
    }

    public string GetTutorial_M3_40()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_OccupantBlock");
    }

    public string GetTutorial_M3_41()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_TileContainer");
    }

    public string GetTutorial_M3_42()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_BigFourLock");
    }

    public string GetTutorial_M3_43()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Item_WitchMark");
    }

    /// <summary>
    /// Reads a key spelled Ummovable_Color, matching the spelling used in the victory-condition
    /// labels.
    /// </summary>
    public string GetTutorial_M3_44()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Ummovable_Color");
    }

    public string GetTutorial_M3_45()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Traveller");
    }

    public string GetTutorial_M3_46()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Grow");
    }

    public string GetTutorial_M3_47()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_Ummovable_Rotation");
    }

    /// <summary>
    /// Steps 48, 49 and 50 are the three carpet texts: match, booster and all field.
    /// </summary>
    public string GetTutorial_M3_48()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Carpet_Match");
    }

    public string GetTutorial_M3_49()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Carpet_Booster");
    }

    public string GetTutorial_M3_50()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Carpet_All_Field");
    }

    public string GetTutorial_M3_51()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Occupant_Generator");
    }

    public string GetTutorial_M3_52()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_Group_Hit");
    }

    public string GetTutorial_M3_53()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_Group_Clear_All");
    }

    public string GetTutorial_M3_54()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Tile_Block_Hit");
    }

    public string GetTutorial_M3_55()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_Generate_Mark");
    }

    /// <summary>
    /// Steps 56 and 57 read the GrowColor activate and destroy keys.
    /// </summary>
    public string GetTutorial_M3_56()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_GrowColor_Activate");
    }

    public string GetTutorial_M3_57()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Block_GrowColor_Destroy");
    }

    /// <summary>
    /// The chest and planet tutorials are named for their topic rather than numbered, and their
    /// keys likewise carry no number.
    /// </summary>
    public string GetTutorial_YouGetChest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_You_Get_Chest");
    }

    public string GetTutorial_OpenChest()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Open_Chest");
    }

    public string GetTutorial_Planet()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Planet");
    }

    public string GetTutorial_BoosterSM()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Booster_S_M");
    }

    /// <summary>
    /// Choose_Task and Complete_Task are separate keys, one for each of the two task tutorial
    /// texts.
    /// </summary>
    public string GetTutorial_ChooseTask()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Choose_Task");
    }

    public string GetTutorial_CompleteTask()
    {
        return Localization.GetLocalizationStrign("TA_UI_Tutorial_Complete_Task");
    }
    #endregion Tutorials
}
