/*
 * Purchase lookup: a common purchase model by name, and the list of out-of-moves offers.
 */
using Model;
using System.Collections.Generic;

public interface IRequestPurchasesStrategy
{
    ModelPurchasesCommon GetModelPurchasesByName(string name);
    List<ModelPurchaseOutOfMoves> GetListPurchaseOutOfMoves();
}
