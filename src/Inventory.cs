/*
 * Keeps a fixed number of item slots, where null means an empty slot, and rebuilds the whole slot
 * UI after each change. Add and Remove look items up by name and either change a stack or fill or
 * clear a slot. Remove then calls FrontStack, which moves the remaining items to the front. The
 * equipped item is a slot index in equippedItem, with -1 for none. Number keys, the mouse wheel
 * and slot clicks all go through Equip(int), which redraws and tells the game manager's
 * interaction, UI and farmer components. SetupInventory must run first, because Add only fills
 * slots that already exist.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Because this is a serializable plain class and not a component, its fields are stored inside
/// whatever owns it, and its Update runs only when that owner calls it.
/// </summary>
[System.Serializable]
public class Inventory
{
    [SerializeField] private Transform inventoryWindow;
    [SerializeField] private GameObject inventorySlotPrefab;
    [SerializeField] private ItemDatabase itemDatabase;
    /// <summary>
    /// SetupInventory creates this many null slots. FrontStack adds back as many nulls as it
    /// removes, so the list length stays the same.
    /// </summary>
    [SerializeField] private int inventorySlots = 14;
    /// <summary>
    /// Draw copies this from the first new slot before it recolours anything, so it holds the
    /// prefab's colour that HoverOff restores.
    /// </summary>
    private Color defaultSlotColor;

    private List<InventoryItem> inventory = new List<InventoryItem>();

    /// <summary>
    /// Index into inventory, not an item. Equip treats -1 as nothing equipped.
    /// </summary>
    private int equippedItem = -1;

    /// <summary>
    /// The null placeholders must exist before the Add calls, since Add only writes into null
    /// slots. With no slots, each Add would log that there is no room.
    /// </summary>
    public void SetupInventory()
    {
        for (int i = 0; i < inventorySlots; i++)
        {
            inventory.Add(null);
        }
        Add("Hoe", 1);
        Add("Sythe", 1);
        Add("Carrot Seeds", 9);
        Add("Cornish Pasty", 1);
        Draw();
    }

    public void Update()
    {
        // Keys 1 to 8 select slots 0 to 7. Pressing the key of the slot already equipped unequips
        // it, through the toggle in Equip.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Equip(0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Equip(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            Equip(2);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Equip(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            Equip(4);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            Equip(5);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            Equip(6);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            Equip(7);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            Equip(7);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            Equip(7);
        }
    
        // Scrolling down (negative) moves to the next slot and scrolling up moves to the previous
        // one, stopping at the ends. With 14 slots and slot 13 equipped, scrolling down gives 14,
        // which is not below 14, so nothing changes. With nothing equipped (-1), scrolling down
        // equips slot 0.
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel < 0)
        {
            int equip = equippedItem;
            equip += 1;
            if (equip >= inventory.Count)
            {
                return;
            }
            Equip(equip);
        }
        else if (wheel > 0)
        {
            int equip = equippedItem;
            equip -= 1;
            if (equip < 0)
            {
                return;
            }
            Equip(equip);
        }
    }

    /// <summary>
    /// Finds the item definition by name. The loop does not break, so if two entries share a name,
    /// the last one wins. An unknown name only logs a warning.
    /// </summary>
    public void Add(string item, int amount)
    {  
        Debug.Log("Adding " + item);
        InventoryItem find = null;
        for (int i = 0; i < itemDatabase.items.Length; i++)
        {
            if (itemDatabase.items[i].name == item)
            {
                find = itemDatabase.items[i];
            }
        }

        if (find == null)
        {
            Debug.LogWarning("No item of this name");
            return;
        }

        // Stackable items without a percent display merge into the first slot of the same name, so
        // adding 9 seeds to a stack of 3 gives 12. Percent items always take a new slot.
        if (find.canStack && !find.showPercent) {
            for (int i = 0; i < inventory.Count; i++)
            {
                if (inventory[i] != null)
                {
                    if (inventory[i].name == item)
                    {
                        inventory[i].stack += amount;
                        Debug.Log("Added item to stack.");
                        Draw();
                        return;
                    }
                }
            }
        }

        // The first empty slot gets a new InventoryItem built from the database entry. Its stack
        // is set to amount, except for percent items, which keep the stack the constructor gave
        // them.
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] == null)
            {
                inventory[i] = new InventoryItem(find);
                if (!inventory[i].showPercent) {
                    inventory[i].stack = amount;
                }
                Debug.Log("Set new item at inventory slot " + i + " " + item);
                Draw();
                return;
            }
        }
        // When no slot is empty, the item is dropped with only a warning. Callers can check
        // HasSpace first.
        Debug.LogWarning("Didn't add item cus aint got enough room.");
    }
    /// <summary>
    /// Makes the same choice as Add without changing anything. It returns true if a matching stack
    /// can take the item or if any slot is empty, and false for an unknown name.
    /// </summary>
    public bool HasSpace(string item)
    {
        InventoryItem find = null;
        for (int i = 0; i < itemDatabase.items.Length; i++)
        {
            if (itemDatabase.items[i].name == item)
            {
                find = itemDatabase.items[i];
            }
        }
        if (find == null)
        {
            Debug.LogWarning("No item of this name");
            return false;
        }
        if (find.canStack && !find.showPercent) {
            for (int i = 0; i < inventory.Count; i++)
            {
                if (inventory[i] != null)
                {
                    if (inventory[i].name == item)
                    {
                        return true;
                    }
                }
            }
        }
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] == null)
            {
                return true;
            }
        }
        return false;
    }
    public bool Has(string item)
    {
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] != null)
            {
                if (inventory[i].name == item)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the stack of the first matching slot only, not a total across slots. It returns 0
    /// when no slot matches.
    /// </summary>
    public int NumberOf(string item)
    {
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] != null)
            {
                if (inventory[i].name == item)
                {
                    return inventory[i].stack;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Equips the first slot with that name. Override skips both the farmer's UsingItem check and
    /// the toggle-off. If no slot matches, nothing happens.
    /// </summary>
    public void Equip(string name)
    {
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] != null && inventory[i].name == name)
            {
                Equip(i, true);
                return;
            }
        }
    }
        /// <summary>
        /// Without override, switching to a real slot is refused while the farmer is using an item,
        /// but unequipping with -1 is still allowed. Choosing the index already equipped calls
        /// Equip(-1): with slot 2 equipped, pressing key 3 unequips it.
        /// </summary>
        public void Equip(int index, bool overrideEquipped = false)
    {
        if (!overrideEquipped)
        {
            if (index != -1)
            {
                if (GameManager.Instance.Farmer.UsingItem())
                {
                    return;
                }
            }
        }
        if (!overrideEquipped && equippedItem == index && index != -1)
        {
            Debug.Log("Removing");
            Equip(-1);
            return;
        }
        Debug.Log("adding");
        // The index must be set before Draw, because Draw reads it to highlight the slot and to
        // hand the item to the farmer.
        equippedItem = index;
        
        Draw();
        GameManager.Instance.Interaction.ItemUpdated();

        // The description is shown even when the chosen slot is empty, in which case it gets null.
        // Self-interaction is allowed only when the equipped item's name is Cornish Pasty.
        if (index != -1)
            GameManager.Instance.UserInterface.ShowItemDescription(inventory[index]);
        if (index != -1 && inventory[index] != null) {
            GameManager.Instance.Farmer.AllowSelfInteraction(inventory[index].name == "Cornish Pasty");
        } else {
            GameManager.Instance.Farmer.AllowSelfInteraction(false);
        }
    }

    /// <summary>
    /// The equipped slot is checked first, so the item being held is used up before any other slot
    /// with the same name. With shop set, a percent item is removed whole, whatever the amount.
    /// </summary>
    public void Remove(string item, int amount, bool shop = false)
    {
        if (equippedItem != -1 && inventory[equippedItem] != null)
        {
            if (inventory[equippedItem].name == item)
            {
                if (inventory[equippedItem].showPercent && shop) {
                    inventory[equippedItem] = null;
                    Equip(-1);
                } else {
                    inventory[equippedItem].stack -= amount;
                    // Once the stack reaches zero or less, the slot is cleared. An emptied Bucket
                    // of Water is replaced by a Bucket, which is then equipped by name; any other
                    // item leaves nothing equipped.
                    if (inventory[equippedItem].stack <= 0)
                    {
                        bool bucket = false;
                        if (inventory[equippedItem].name == "Bucket of Water")
                        {
                            bucket = true;
                        }

                        inventory[equippedItem] = null;

                        if (bucket)
                        {
                            Add("Bucket", 1);
                            Equip("Bucket");
                        }
                        else
                        {
                            Debug.Log("Removed item");
                            Equip(-1);
                        }
                        


                    }
                }
                FrontStack();
                Draw();
                return;
            }
        }

        // Otherwise the first slot with that name is used. Clearing it calls Equip(-1), which
        // unequips whatever was held. If no slot holds the item, the method returns without doing
        // anything.
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] != null)
            {
                if (inventory[i].name == item)
                {
                    if (inventory[i].showPercent && shop) {
                        Equip(-1);
                        inventory[i] = null;
                    } else {
                        inventory[i].stack -= amount;
                        if (inventory[i].stack <= 0)
                        {
                            Equip(-1);
                            inventory[i] = null;
                        }
                    }
                    FrontStack();
                    Draw();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Turns the first Wheat slot into Loaf of Bread and keeps the count, so 5 Wheat become 5
    /// loaves. Any later Wheat slots stay as they are.
    /// </summary>
    public void CookBread()
    {
        InventoryItem find = null;
        for (int i = 0; i < itemDatabase.items.Length; i++)
        {
            if (itemDatabase.items[i].name == "Loaf of Bread")
            {
                find = itemDatabase.items[i];
            }
        }
    
        for (int i = 0; i < inventory.Count; i++)
        {
            if (inventory[i] != null && inventory[i].name == "Wheat")
            {
                int stack = inventory[i].stack;
                inventory[i] = new InventoryItem(find);
                inventory[i].stack = stack;
                Draw();
                return;
            }
        }
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift entries the loop has yet to visit. Then it
    /// adds the same number of nulls at the end: [A, null, B, null] becomes [A, B, null, null], and
    /// the length stays 4.
    /// </summary>
    private void FrontStack()
    {
        int removed = 0;
        for (int i = inventory.Count - 1; i >= 0; i--)
        {
            if (inventory[i] == null)
            {
                inventory.RemoveAt(i);
                removed++;
            }
        }

        for (int i = 0; i < removed; i++)
        {
            inventory.Add(null);
        }
    }

    /// <summary>
    /// Returns "Nothing" when nothing is equipped, and an empty string when the equipped slot holds
    /// nothing.
    /// </summary>
    public string EquippedItem()
    {
        if (equippedItem == -1)
            return "Nothing";
        if (inventory[equippedItem] != null)
        {
            return inventory[equippedItem].name;
        }
        else // no longer have the item
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Hovering an empty slot does nothing. Otherwise the slot turns black, the same colour Draw
    /// uses for the equipped slot.
    /// </summary>
    public void HoverOn(Image image, int index)
    {
        if (inventory[index] == null)
        {
            return;
        }
        if (image)
            image.color = Color.black;
        if (index < inventory.Count)
        {
            GameManager.Instance.UserInterface.ShowItemDescription(inventory[index]);
        }
        else
        {
            GameManager.Instance.UserInterface.ShowItemDescription(null);
        }
    }
    /// <summary>
    /// The defaults let callers leave out the slot: index -1 passes the count check, and a null
    /// image skips the recolour. The equipped slot keeps its black highlight, and the description
    /// goes back to the equipped item, or to null.
    /// </summary>
    public void HoverOff(Image image = null, int index = -1)
    {
        if (inventory.Count <= index)
        {
            return;
        }
        if (image && index != equippedItem)
            image.color = defaultSlotColor;
        
        if (equippedItem >= 0 && inventory[equippedItem] != null)
        {
            GameManager.Instance.UserInterface.ShowItemDescription(inventory[equippedItem]);
        }
        else
        {
            GameManager.Instance.UserInterface.ShowItemDescription(null);
        }
    }
    /// <summary>
    /// Shows a description straight from the database definition, so the item does not have to be
    /// in a slot.
    /// </summary>
    public void HoverOn(string item)
    {
        for (int i = 0; i < itemDatabase.items.Length; i++)
        {
            if (itemDatabase.items[i].name == item)
            {
                GameManager.Instance.UserInterface.ShowItemDescription(itemDatabase.items[i]);
            }
        }
    }
    
    /// <summary>
    /// Returns the sprite of the first matching definition, or null when the name is unknown.
    /// </summary>
    public Sprite GetSprite(string item)
    {
        for (int i = 0; i < itemDatabase.items.Length; i++)
        {
            if (itemDatabase.items[i].name == item)
            {
                return itemDatabase.items[i].sprite;
            }
        }
        return null;
    }

    /// <summary>
    /// With nothing equipped, the farmer's held item is cleared first. Then every slot object is
    /// destroyed and one new slot is built for each list entry.
    /// </summary>
    void Draw()
    {

        if (equippedItem == -1)
        {
            GameManager.Instance.Farmer.EquipItem(null);
        }
        foreach (Transform item in inventoryWindow)
        {
            GameObject.Destroy(item.gameObject);
        }

        for (int i = 0; i < inventory.Count ; i++)
        {
            GameObject slot = GameObject.Instantiate(inventorySlotPrefab, inventoryWindow);
            if (i == 0)
                defaultSlotColor = slot.GetComponent<Image>().color;
            if (i == equippedItem)
            {
                slot.GetComponent<Image>().color = Color.black;
                GameManager.Instance.Farmer.EquipItem(inventory[i]);
            }

            // The loop variable is copied so that each listener keeps its own slot number and does
            // not share i.
            int slotIndex = i;
            slot.GetComponent<Button>().onClick.AddListener(() => { Equip(slotIndex); });

            slot.GetComponent<InventorySlot>().index = i;
            Image slotImage = slot.transform.GetChild(0).GetComponent<Image>();
            // The first child's Image shows the icon. For an empty slot it is made fully
            // transparent, not removed.
            if (inventory[i] == null)
            {
                slotImage.color = new Color(1, 1, 1, 0);
            }
            else
            {
                slotImage.sprite = inventory[i].sprite;
                slotImage.color = Color.white;
            }

            Text slotStackText = slot.transform.GetChild(1).GetComponent<Text>();
            if (inventory[i] != null)
            {
                if (inventory[i].canStack)
                {
                    // Stackable items show their count, and percent items add a sign, so a stack
                    // of 75 shows "75%". Items that cannot stack show no text.
                    slotStackText.text = inventory[i].stack.ToString() + (inventory[i].showPercent ? "%" : string.Empty);
                }
                else
                {
                    slotStackText.text = string.Empty;
                }
            }
            else
            {
                slotStackText.text = string.Empty;
            }
        }
    }
}
