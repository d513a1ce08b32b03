/*
 * Describes one inventory item type, and its copy constructor makes a fresh instance from a
 * template.
 */
using UnityEngine;

[System.Serializable]
public class InventoryItem
{
    public string name;
    public Sprite sprite;
    public bool canStack = true;
    public int startingStack = 1;
    public string descrption = string.Empty;
    public bool showPercent;

    /// <summary>
    /// Hidden from the Inspector; the copy constructor sets it at creation time.
    /// </summary>
    [HideInInspector] public int stack;

    public InventoryItem()
    {
    }

    public InventoryItem(InventoryItem item)
    {
        name = item.name;
        sprite = item.sprite;
        canStack = item.canStack;
        startingStack = item.startingStack;
        showPercent = item.showPercent;
        // The new stack starts at the template's startingStack, not its current stack. A template
        // with stack 5 and startingStack 1 yields a copy with stack 1.
        stack = startingStack;
        descrption = item.descrption;
    }
}
