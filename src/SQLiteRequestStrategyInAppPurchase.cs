/*
 * Reads in-app purchase offers and their bonus rewards from the game database, and keeps a price
 * text per offer there. Bonus packs are loaded separately by purchase id rather than attached to
 * the offers. UpdateLocalizedPrice overwrites one offer's price. ResetLocalizedPrice writes a
 * fixed price text back for each id from 1 to 22, one update per id.
 */
using System;
using System.Collections.Generic;
using Model;

public class SQLiteRequestStrategyInAppPurchase : IRequestStrategyInAppPurchase
{
    public List<ModelInfoInAppPurchase> GetAllInfoAboutInAppPurchase()
    {
        List<ModelInfoInAppPurchase> data = new List<ModelInfoInAppPurchase>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from in_app_purchase"));

        while (query.Read())
        {
            ModelInfoInAppPurchase modelInfo = new ModelInfoInAppPurchase();

            modelInfo.id = query.GetInt32(0);
            modelInfo.count = query.GetInt32(1);
            // Price is held as text exactly as stored, and UpdateLocalizedPrice can replace it
            // with any string.
            modelInfo.price = query.GetString(2);
            modelInfo.saleId = query.GetInt32(3);
            modelInfo.salePercent = query.GetInt32(4);

            data.Add(modelInfo);
        }

        query.Close();
        return data;
    }

    public List<ModelInfoInAppPurchaseBonusPack> GetModelRewardBonusPack(int inAppId)
    {
        List<ModelInfoInAppPurchaseBonusPack> data = new List<ModelInfoInAppPurchaseBonusPack>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from in_app_purchase_bonus_pack Where " +
                                                                                        "in_app_purchase_bonus_pack.id_in_app_purchase = {0}", inAppId));

        while (query.Read())
        {
            ModelInfoInAppPurchaseBonusPack modelReward = new ModelInfoInAppPurchaseBonusPack();

            modelReward.id = query.GetInt32(0);
            modelReward.id_in_app_purchase = query.GetInt32(1);
            // Enum.Parse throws ArgumentException when the reward name is not an eCollectables
            // member.
            modelReward.name_reward = (eCollectables) Enum.Parse(typeof(eCollectables), query.GetString(2));
            modelReward.count_reward = query.GetInt32(3);

            data.Add(modelReward);
        }

        query.Close();
        return data;
    }

    /// <summary>
    /// The price goes through EscapeSql, so quotes inside the given text stay inside the literal.
    /// An id with no row changes nothing.
    /// </summary>
    public void UpdateLocalizedPrice(int id, string price)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format(
                "Update in_app_purchase set price = \"{0}\" where id = \"{1}\"", EscapeSql(price), id));
        query.CloseAndSync();
    }

    /// <summary>
    /// Each of the 22 calls is a separate update closed with CloseAndSync, so the writes run one
    /// after another. Ids missing from the table are left unchanged.
    /// </summary>
    public void ResetLocalizedPrice()
    {
        UpdateLocalizedPrice(1, "$2.99");
        UpdateLocalizedPrice(2, "$4.99");
        UpdateLocalizedPrice(3, "$9.99");
        UpdateLocalizedPrice(4, "$19.99");
        UpdateLocalizedPrice(5, "$49.99");
        UpdateLocalizedPrice(6, "$99.99");
        UpdateLocalizedPrice(7, "$0.99");
        UpdateLocalizedPrice(8, "$1.99");
        UpdateLocalizedPrice(9, "$3.99");
        UpdateLocalizedPrice(10, "$7.99");
        UpdateLocalizedPrice(11, "$19.99");
        UpdateLocalizedPrice(12, "$29.99");
        UpdateLocalizedPrice(13, "$2.99");
        UpdateLocalizedPrice(14, "$4.99");
        UpdateLocalizedPrice(15, "$9.99");
        UpdateLocalizedPrice(16, "$19.99");
        UpdateLocalizedPrice(17, "$49.99");
        UpdateLocalizedPrice(18, "$79.99");
        UpdateLocalizedPrice(19, "$2.99");
        UpdateLocalizedPrice(20, "$29.99");
        UpdateLocalizedPrice(21, "$64.99");
        UpdateLocalizedPrice(22, "99.99");
    }

    /// <summary>
    /// Doubles double quotes, so a value x"y is written as x""y. Null stays null and is formatted
    /// as empty text.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("\"", "\"\"");
    }
}
