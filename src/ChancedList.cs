/*
 * Weighted random pick: GetItemWithChance returns each entry with probability equal to its weight
 * over the sum of all weights.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Items with weights; GetItemWithChance picks one at random in proportion to its weight.
/// </summary>
[Serializable]
public class ChancedList<T>
{
	[Serializable]
	public class ChancedItem
	{
		public T Item;
		public float Chance;
	}

	public List<ChancedItem> Items = new List<ChancedItem>();

	public int Count
	{
		get { return Items.Count; }
	}

	public void Add(T item, float chance)
	{
		Items.Add(new ChancedItem { Item = item, Chance = chance });
	}

	public T GetItemByIndex(int index)
	{
		return Items[index].Item;
	}

	public float GetChanceByIndex(int index)
	{
		return Items[index].Chance;
	}

	public T GetItemWithChance()
	{
		float total = 0f;
		Items.ForEach(x => total += x.Chance);
		// With weights 1 and 3 and a roll of 2: 2-1=1 stays, then 1-3=-2 picks the second entry.
		float roll = UnityEngine.Random.value * total;
		foreach (ChancedItem x in Items)
		{
			roll -= x.Chance;
			if (roll < 0f)
			{
				return x.Item;
			}
		}
		// Reached when the roll equals the total (Random.value can be 1) or every weight is zero;
		// an empty list yields default(T).
		return Items.Count > 0 ? Items[Items.Count - 1].Item : default(T);
	}
}
