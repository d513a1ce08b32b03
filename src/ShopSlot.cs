/*
 * Forwards a shop slot's hover events to the inventory, passing the slot's item name.
 */
using UnityEngine;

public class ShopSlot : MonoBehaviour
{
	[HideInInspector]
	public string inventoryItem;

	public void HoverOn()
	{
		GameManager.Instance.Inventory.HoverOn(inventoryItem);
	}

	public void HoverOff()
	{
		GameManager.Instance.Inventory.HoverOff();
	}
}
