/*
 * Forwards the hard currency price lookups to one shared SQLiteRequestPurchasesStrategy that the
 * static initializer creates.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the hard currency prices.
/// </summary>
public static class PurchasesRequest
{
	static IRequestPurchasesStrategy strategy = new SQLiteRequestPurchasesStrategy();

	/// <summary>
	/// Looks up one price row by its name.
	/// </summary>
	public static ModelPurchasesCommon GetModelPurchasesByName(string name)
	{
		return strategy.GetModelPurchasesByName(name);
	}

	public static List<ModelPurchaseOutOfMoves> GetListPurchaseOutOfMoves()
	{
		return strategy.GetListPurchaseOutOfMoves();
	}
}
