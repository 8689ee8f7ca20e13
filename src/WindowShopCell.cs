/*
 * One shop row for a booster. Init sets its type, price, icon and fixed labels. UpdateData shows
 * the owned count and enables the buy button only when the profile's hard currency covers the
 * price. A click deducts the price, adds one booster, asks the shop to refresh every cell and
 * replays the tween.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using System;
using DG.Tweening;

public class WindowShopCell : MonoBehaviour
{
    [SerializeField] private Image boosterImage;
    [SerializeField] private Text textBoosterCount;
    [SerializeField] private Text textBoosterSellInfo;
    [SerializeField] private Button buttonBuy;
    [SerializeField] private Text textBoosterPrice;
    [SerializeField] private Image buttonImage;

    [SerializeField] private DOTweenAnimation DOTanimation;

    public eBooster boosterCellType;

    private int boosterPrice;
    private ViewWindowShop viewWindowShop;

    private float duration = 0.5f;
    private float scales = 1.8f;

    // Use this for initialization
    public void Start()
    {
        buttonBuy.onClick.AddListener(OnButtonBuy);
    }

    public void Init(ViewWindowShop windowShop, eBooster boosterType, int BoosterPrice)
    {
        viewWindowShop = windowShop;
        textBoosterPrice.text = BoosterPrice.ToString();
        boosterPrice = BoosterPrice;
        boosterCellType = boosterType;
        // The booster's name is parsed as an eCollectables value, so both enums must share that
        // name or Enum.Parse throws.
        boosterImage.sprite = WrapperImage.GetCollectablesSprite((eCollectables)Enum.Parse(typeof(eCollectables), boosterCellType.ToString()));
        TextEx.SetTextAndWrap(textBoosterSellInfo, WrapperUILocalization.Instance.GetLabelBuyOne(), false, Localization.IsIranStore());
        textBoosterCount.font = Localization.GetCurrentFont;
        textBoosterSellInfo.font = Localization.GetCurrentFont;
        textBoosterPrice.font = Localization.GetCurrentFont;
    }

    public void UpdateData()
    {
        // The profile must hold a booster with this name; if Find returns null, reading the count
        // throws.
        textBoosterCount.text = Profile.GetModelBooster.Find((item) => { return item.name == boosterCellType.ToString(); }).count.ToString();

        // Example: with a price of 30, a balance of 30 enables buying, while a balance of 25
        // disables the button and changes the colours of both the button and the price.
        if (Profile.GetProfileModel.head_currency_count >= boosterPrice)
        {
            buttonBuy.interactable = true;
            Color col;
            ColorUtility.TryParseHtmlString("#FFFFFFFF", out col);
            buttonImage.color = col;

            ColorUtility.TryParseHtmlString("#FFFFFFFF", out col);
            textBoosterPrice.color = col;
        }
        else
        {
            buttonBuy.interactable = false;
            Color col;
            ColorUtility.TryParseHtmlString("#41B5FF92", out col);
            buttonImage.color = col;

            ColorUtility.TryParseHtmlString("#FF5454FF", out col);
            textBoosterPrice.color = col;
        }
    }

    public void OnButtonBuy()
    {
        Profile.EditHeadCurrencyCount(-boosterPrice);
        Profile.EditCountBooster(boosterCellType, 1);
        // Refreshes the whole shop rather than this one cell, so every cell checks its price again
        // against the new balance.
        viewWindowShop.UpdateAllData();
        DOTanimation.DORestart(false);
        DOTanimation.DOPlay();
    }
}
