/*
 * In-app purchase storage: list all offers, get the bonus pack rewards for a purchase id, and
 * store or reset localized prices.
 */
using Model;
using System.Collections.Generic;

public interface IRequestStrategyInAppPurchase
{
    List<ModelInfoInAppPurchase> GetAllInfoAboutInAppPurchase();
    List<ModelInfoInAppPurchaseBonusPack> GetModelRewardBonusPack(int inAppId);

    void UpdateLocalizedPrice(int id, string price);
    void ResetLocalizedPrice();
}
