/*
 * Hover handlers for one inventory slot button. Each passes the slot's own Image and its index to
 * the inventory. Inventory.Draw sets that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour
{
    /// <summary>
    /// Set by Inventory.Draw to the slot's position in the list.
    /// </summary>
    [HideInInspector] public int index;
    private Image image;

    public void HoverOn()
    {
        GameManager.Instance.Inventory.HoverOn(GetComponent<Image>(), index);
    }
    public void HoverOff()
    {
        GameManager.Instance.Inventory.HoverOff(GetComponent<Image>(), index);
    }
}
