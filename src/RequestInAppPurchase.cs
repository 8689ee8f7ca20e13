/*
 * Static facade for in-app purchase data. It lists purchases and their bonus packs, and lets
 * callers overwrite one stored price text or reset them all. Every call goes to one SQLite
 * strategy created on first use.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class RequestInAppPurchase : MonoBehaviour
{
    static IRequestStrategyInAppPurchase strategy = new SQLiteRequestStrategyInAppPurchase();

    public static List<ModelInfoInAppPurchase> GetAllInfoAboutInAppPurchase()
    {
        return strategy.GetAllInfoAboutInAppPurchase();
    }
    
    public static List<ModelInfoInAppPurchaseBonusPack> GetModelRewardBonusPack(int inAppId)
    {
        return strategy.GetModelRewardBonusPack(inAppId);
    }

    public static void UpdateLocalizedPrice(int id, string price)
    {
        strategy.UpdateLocalizedPrice(id, price);
    }

    public static void ResetLocalizedPrice()
    {
        strategy.ResetLocalizedPrice();
    }
}
