/*
 * Store backend: initialize it, buy a product by string id, and read a localized price.
 */
using UnityEngine;

public interface IStorePlatform {
	string GetLocalizedPrice(int id);
	void Buy(string id);
	void Init();
}
