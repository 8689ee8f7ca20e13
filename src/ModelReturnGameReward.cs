/*
 * Declares an empty type; its instances carry no fields or data.
 */
namespace Model
{
	public class ModelReturnGameReward
	{
	}
}
