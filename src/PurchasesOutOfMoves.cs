using System.Collections.Generic;
using Model;

/// <summary>
/// Price, move count and up to two boosters for one offer to continue a level.
/// </summary>
[System.Serializable]
public class PurchaseOutOfMovesProperties
{
    public int Price { get; private set; }
    public int MoveLimit { get; private set; }
    private eBooster[] m_PurchaseOutOfMovesType;

    public PurchaseOutOfMovesProperties(int price, int moveLimit, string eBooster_1, string eBooster_2)
    {
        Price = price;
        MoveLimit = moveLimit;
        // A second booster is only read when the first is present; Enum.Parse throws on a name
        // that is not an eBooster.
        if (eBooster_1 != string.Empty && eBooster_2 != string.Empty)
        {
            m_PurchaseOutOfMovesType = new eBooster[2];
            m_PurchaseOutOfMovesType[0] = (eBooster)System.Enum.Parse(typeof(eBooster), eBooster_1);
            m_PurchaseOutOfMovesType[1] = (eBooster)System.Enum.Parse(typeof(eBooster), eBooster_2);
        }
        else if (eBooster_1 != string.Empty)
        {
            m_PurchaseOutOfMovesType = new eBooster[1];
            m_PurchaseOutOfMovesType[0] = (eBooster)System.Enum.Parse(typeof(eBooster), eBooster_1);
        }
        else
        {
            m_PurchaseOutOfMovesType = new eBooster[0];
        }
    }

    public eBooster[] GetPurchaseOutOfMovesType()
    {
        return m_PurchaseOutOfMovesType;
    }
}

/// <summary>
/// Picks which continue offer to show, based on how many times the level has already been
/// continued.
/// </summary>
public class PurchaseOutOfMoves
{
    private static int COUNT_CONTINUE_LEVEL = 0;

    public static PurchaseOutOfMovesProperties GetPurchaseOutOfMoves()
    {
        List<ModelPurchaseOutOfMoves> listPurchaseOutOfMoves = PurchasesRequest.GetListPurchaseOutOfMoves();

        // The index is clamped to the last entry, so after using up all offers the most expensive
        // one repeats. With 3 entries, a count of 5 gives index 2.
        COUNT_CONTINUE_LEVEL = COUNT_CONTINUE_LEVEL < listPurchaseOutOfMoves.Count ? COUNT_CONTINUE_LEVEL : (listPurchaseOutOfMoves.Count - 1);

        if (Match3Manager.Instance.IsPlayFromEditor)
        {
            //При тестах всегда делаем первое продолжение, не удалять
            COUNT_CONTINUE_LEVEL = 0;
        }

        // An empty list gives index -1 here, and the access fails.
        var data = listPurchaseOutOfMoves[COUNT_CONTINUE_LEVEL];

        return new PurchaseOutOfMovesProperties(data.count_currency_hard, data.move_count, data.booster_1, data.booster_2);
    }

	/// <summary>
	/// Сбрасывает счет количества предложений продолжить игру для каждого уровня до начала.
	/// </summary>
    public static void ResetCountLevelContinue()
    {
        COUNT_CONTINUE_LEVEL = 0;
    }

	/// <summary>
	/// Увеличивает счетчик для потекущего уровня, чтоб при новой попытке прохождения уровня предложить
	/// более дорогое продолжение игры по уровню.
	/// </summary>
    public static void IncrementContinueLevel()
    {
        COUNT_CONTINUE_LEVEL++;
    }

    /// <summary>
    /// Возвращает ид текущего продолжения уровня, необходимо для аналитики.
    /// </summary>
    public static int GetIdPurchaseForAnalitics()
    {
        // The reported id is 1-based, so the first offer is 1.
        return COUNT_CONTINUE_LEVEL + 1;
    }
}
