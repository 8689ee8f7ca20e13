/*
 * Static lookup of an integer setting by key, forwarded to a SQLite strategy that returns 0 when
 * the key is absent.
 */
using Model;
using UnityEngine;

public class RequestGameCommon : MonoBehaviour
{		
    static SQLiteRequestStrategyGameCommon strategy = new SQLiteRequestStrategyGameCommon();
	
    public static int GetCommonValueByKey(string key)
    {
        return strategy.GetCommonValueByKey(key);
    }

}
