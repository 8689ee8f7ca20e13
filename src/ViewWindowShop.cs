/*
 * A shop window that lists booster purchase cells and the player's hard currency. On the first
 * enable it clones a hidden template cell once for each booster. Every enable, and every purchase
 * made through WindowShopCell, refreshes the currency label and all of the cells. Close returns
 * the window to the pool under its WindowShop entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowShop : WindowViewBase
{
    [SerializeField] private Text textHeader;
    [SerializeField] private Text textCurrentHard;

    [SerializeField] private Transform contentGroup1Transform;
    [SerializeField] private Transform contentGroup2Transform;
    [SerializeField] private GameObject buyBoosterCellObject;

    private List<WindowShopCell> buyBoosterCellObjectList;

    #region != Initialization ==

    public override void OnEnable()
    {
        base.OnEnable();

        // The list is built once; later enables only refresh the existing cells.
        if (buyBoosterCellObjectList == null)
            CreateAndInitBuyBoosterCellList();

        UpdateAllData();
    }

    public override void Start()
    {
        base.Start();
        buttonClose.onClick.AddListener(Close);
    }
    #endregion
    #region != METHODS ==

    public override void Close()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        UnityPoolManager.Instance.Push((Enum)LoadWindowManager.eLoadCommonWindow.WindowShop, GetUnityPoolElement);
    }

    private void CreateAndInitBuyBoosterCellList()
    {
        buyBoosterCellObjectList = new List<WindowShopCell>();
        // Hides the template so only the clones show; CreateBuyBoosterCell activates each clone.
        buyBoosterCellObject.SetActive(false);

        CreateBuyBoosterCell(eBooster.booster_Combo_S_M);
        CreateBuyBoosterCell(eBooster.booster_Combo_XXL);
        CreateBuyBoosterCell(eBooster.booster_Combo_L_XXL);
        CreateBuyBoosterCell(eBooster.booster_ChangeItem);
        CreateBuyBoosterCell(eBooster.booster_Hummer);
    }

    private void CreateBuyBoosterCell(eBooster boosterType)
    {
        Transform transfromParent = contentGroup1Transform;
        // Cells fill group 1 until it holds three children, then go to group 2.
        if (contentGroup1Transform.childCount >= 3)
            transfromParent = contentGroup2Transform;

        var tmpBooster = Instantiate(buyBoosterCellObject, transfromParent);
        // The price is the currency_hard of the purchase model named after the booster, so each
        // booster name needs a matching purchase model.
        int price = PurchasesRequest.GetModelPurchasesByName(boosterType.ToString()).currency_hard;
        tmpBooster.GetComponent<WindowShopCell>().Init(this, boosterType, price);
        tmpBooster.SetActive(true);
        buyBoosterCellObjectList.Add(tmpBooster.GetComponent<WindowShopCell>());
    }

    public void UpdateAllData()
    {
        textCurrentHard.text = Profile.GetProfileModel.head_currency_count.ToString();
        buyBoosterCellObjectList.ForEach((item) => { item.UpdateData(); });
    }
    #endregion

    #region != LOCALIZATION ==

    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(textHeader, WrapperUILocalization.Instance.GetHeaderShop(), false, Localization.IsIranStore());

        textHeader.font = Localization.GetCurrentFont;
        textCurrentHard.font = Localization.GetCurrentFont;
    }
    #endregion
}
