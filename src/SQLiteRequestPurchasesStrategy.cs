using System.Collections.Generic;
using Model;

/// <summary>
/// Prices in the game DB: purchases_common by name and the continue offers of purchase_out_of_moves
/// from the cheapest (first) on.
/// </summary>
public class SQLiteRequestPurchasesStrategy : IRequestPurchasesStrategy
{
	/// <summary>
	/// Null when no purchase has this name.
	/// </summary>
	public ModelPurchasesCommon GetModelPurchasesByName(string name)
	{
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest("select id, name, currency_hard from purchases_common where name = @name", ("@name", name));
		ModelPurchasesCommon result = null;
		if (query.Read())
		{
			result = new ModelPurchasesCommon { id = query.GetInt32(0), name = query.GetString(1), currency_hard = query.GetInt32(2) };
		}

		query.Close();
		return result;
	}

	public List<ModelPurchaseOutOfMoves> GetListPurchaseOutOfMoves()
	{
		List<ModelPurchaseOutOfMoves> list = new List<ModelPurchaseOutOfMoves>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(
			"select id, count_currency_hard, move_count, booster_1, booster_2 from purchase_out_of_moves order by id");
		while (query.Read())
		{
			list.Add(new ModelPurchaseOutOfMoves
			{
				id = query.GetInt32(0),
				count_currency_hard = query.GetInt32(1),
				move_count = query.GetInt32(2),
				booster_1 = query.GetString(3),
				booster_2 = query.GetString(4)
			});
		}

		query.Close();
		return list;
	}
}
