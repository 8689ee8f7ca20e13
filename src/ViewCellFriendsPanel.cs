/*
 * A friends-list row that fills an icon, a name, a chapter label, a progress slider, a percentage
 * and a rank. One SetInfo overload takes raw values. Another copies a second row's displayed
 * values. The third takes a CellFriendsPanelInfo and keeps the rank the row already shows. All
 * text goes through SetTextAndWrap with the store flag from Localization.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewCellFriendsPanel : MonoBehaviour
{
    [SerializeField]
    public Image playerIcon;
    [SerializeField]
    public Text friendName;
    [SerializeField]
    public Text currentLocation;
    [SerializeField]
    public Slider locationProgressSlider;
    [SerializeField]
    public Text locationProgressText;
    [SerializeField]
    public Text rank;
    
    public string playerId;

    [SerializeField]
    private int maxFriendName = 9;
    
    public void SetInfo(
        string PlayerId, 
        Sprite PlayerIcon, 
        string FriendName, 
        string CurrentLocation,
        float LocationProgress,
        int Rank,
        bool isPlayerCell = false)
    {
        playerId = PlayerId;
        
        // A null icon leaves the previous sprite in place.
        if (PlayerIcon != null)
        {
            playerIcon.sprite = PlayerIcon;
        }

        // A name longer than maxFriendName is cut and gets an ellipsis. With the default of 9, a
        // 12-character name shows its first 9 characters plus "...".
        if (FriendName.Length > maxFriendName)
        {
            friendName.SetTextAndWrap(FriendName.Substring(0, maxFriendName) + "...", false, Localization.IsIranStore());
        }
        else
        {
            friendName.SetTextAndWrap(FriendName, false, Localization.IsIranStore());
        }

        // Only the player's own row is tinted orange. For other rows the text color is not
        // touched.
        if (isPlayerCell)
        {
            Color colorValue = new Color();
            ColorUtility.TryParseHtmlString("#FF7403FF", out colorValue);
            friendName.color = colorValue;
        }
        
        currentLocation.SetTextAndWrap(CurrentLocation, false, Localization.IsIranStore());
        
        // A non-empty location must be an eNameLocation member name, or Enum.Parse throws. The
        // member's value plus one is the chapter number, so the member with value 0 shows chapter
        // 1. An empty location also shows chapter 1.
        if (CurrentLocation != string.Empty)
        {
            currentLocation.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelChapter((int) (eNameLocation)Enum.Parse(typeof(eNameLocation),CurrentLocation) + 1), false, Localization.IsIranStore());
        }
        else
        {
            currentLocation.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelChapter(1), false, Localization.IsIranStore());
        }

        locationProgressSlider.value = LocationProgress;
        
        // Progress is multiplied by 100 and rounded, so 0.456 shows "46%".
        locationProgressText.SetTextAndWrap(Mathf.RoundToInt(LocationProgress * 100).ToString() + "%", false, Localization.IsIranStore());
        
        rank.SetTextAndWrap(Rank.ToString(), false, Localization.IsIranStore());
    }

    /// <summary>
    /// Copies the other cell's icon, name, location, slider and text values into this cell's own
    /// components.
    /// </summary>
    public void SetInfo(ViewCellFriendsPanel info)
    {
        playerId = info.playerId;
        playerIcon.sprite = info.playerIcon.sprite;
        friendName.SetTextAndWrap(info.friendName.text, false, Localization.IsIranStore());
        currentLocation.SetTextAndWrap(info.currentLocation.text, false, Localization.IsIranStore());
        locationProgressSlider.value = info.locationProgressSlider.value;
        locationProgressText.SetTextAndWrap(info.locationProgressText.text, false, Localization.IsIranStore());
        rank.SetTextAndWrap(info.rank.text, false, Localization.IsIranStore());
    }
    
    public void SetInfo(CellFriendsPanelInfo cellInfo)
    {
        // The rank is saved because the delegated call writes 0 into it. Restoring it keeps the
        // rank this row already showed.
        var savedRank = rank.text;
        
        SetInfo(cellInfo.id,
                cellInfo.icon,
                cellInfo.name,
                cellInfo.location,
                cellInfo.locationProgress,
                0,
                false);
        
        rank.SetTextAndWrap(savedRank, false, Localization.IsIranStore());
    }
}
