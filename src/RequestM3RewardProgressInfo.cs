/*
 * Static facade exposing two reward progress percentages as floats. Each is read through one
 * strategy instance, created when the class is first used.
 */
using Model;
using UnityEngine;

public class RequestM3RewardProgressInfo : MonoBehaviour
{
		static IRequestStrategyM3RewardProgressInfo strategy = new SQLiteRequestStrategyRewardProgressInfo();

		public static float GetPercentRewardProgress_2()
		{
			return strategy.GetPercentRewardProgress_2();
		}

		public static float GetPercentRewardProgress_3()
		{
			return strategy.GetPercentRewardProgress_3();
		}
}
