/*
 * Holds a collectable type and its count, both set once in the constructor and read back through
 * the two getters.
 */
namespace Model
{
	public class RewardInChest
	{
		private eCollectables m_PrizeType;
		private int m_PrizeCount;

		public RewardInChest(eCollectables prizeType, int prizeCount)
		{
			m_PrizeType = prizeType;
			m_PrizeCount = prizeCount;
		}

		public eCollectables GetPrizeType()
		{
			return m_PrizeType;
		}

		public int GetPrizeCount()
		{
			return m_PrizeCount;
		}
	}
}
