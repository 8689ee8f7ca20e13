/*
 * Static facade returning every fortune wheel sector with its rewards, from a SQLite strategy
 * created on first use.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class RequestFortuneWheel{
	
	static IRequestStrategyFortuneWheel strategy = new SQLiteRequestStrategyFortuneWheel();
	
	public static List<ModelInfoSectorFortuneWheel> GetAllInfoAboutFortuneWheel()
	{
		return strategy.GetAllInfoAboutFortuneWheel();
	}
}
