/*
 * Serializable pairing of an item name with its buy price.
 */
using System;

[Serializable]
public class BuyableItem
{
	public string item;
	public int buyPrice;
}
