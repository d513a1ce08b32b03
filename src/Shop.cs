/*
 * Fills a shop window from one ShopType, with a buy list and a sell list of slots made from one
 * prefab. Each slot trades through the game manager's coin purse and inventory. OpenShop checks
 * the id and calls DrawShop. DrawShop clears both lists, rebuilds them, shows the window and tells
 * the interaction component that a menu is open. Each completed purchase or sale calls DrawShop
 * again, so the button states and greying match the new coins and inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class Shop
{
    public ShopType[] shops;
    [SerializeField] private GameObject itemPrefab;
    [SerializeField] private GameObject shopWindow;
    [SerializeField] private Text shopTitle;
    [SerializeField] private Transform buyItemHolders;
    [SerializeField] private Transform sellItemHolders;

    public void OpenShop(int shop)
    {
        // Only the upper bound is checked: with 3 shops, id 3 logs an error and opens nothing.
        if (shop >= shops.Length)
        {
            Debug.LogError("no shop with id " + shop);
            return;
        }
        DrawShop(shops[shop]);
    }
    void DrawShop(ShopType shop)
    {
        shopTitle.text = shop.name;
        //Draw Buyables
        foreach (Transform item in buyItemHolders)
        {
            // Old slots are destroyed so that redrawing after a trade does not add a second copy
            // of each list.
            GameObject.Destroy(item.gameObject);
        }
        foreach (Transform item in sellItemHolders)
        {
            GameObject.Destroy(item.gameObject);
        }


        for (int i = 0; i < shop.buyableItems.Length; i++)
        {
            GameObject slot = GameObject.Instantiate(itemPrefab, buyItemHolders);
            ShopSlot shopSlot = slot.GetComponent<ShopSlot>();
            shopSlot.inventoryItem = shop.buyableItems[i].item;

            //Draw Sprite
            slot.transform.GetChild(0).GetComponent<Image>().sprite = GameManager.Instance.Inventory.GetSprite(shop.buyableItems[i].item); 

            slot.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Buy for " + shop.buyableItems[i].buyPrice;
            // A buy button works only when the player can afford the item and the inventory has
            // room for it. The greying below depends only on coins, so a full inventory disables
            // the button without greying it.
            slot.GetComponent<Button>().interactable = GameManager.Instance.CoinPurse.Coins >= shop.buyableItems[i].buyPrice && GameManager.Instance.Inventory.HasSpace(shop.buyableItems[i].item);

            if (GameManager.Instance.CoinPurse.Coins < shop.buyableItems[i].buyPrice)
            {
                slot.transform.GetChild(0).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                slot.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                slot.transform.GetChild(1).GetChild(1).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }

            int itemIndex = i;
            // The listener keeps its own index copy and this ShopType. It checks the price again
            // when clicked, then spends coins, adds one item and redraws.
            slot.GetComponent<Button>().onClick.AddListener(() => { if (GameManager.Instance.CoinPurse.Coins >= shop.buyableItems[itemIndex].buyPrice)
            {
                    GameManager.Instance.CoinPurse.Spend(shop.buyableItems[itemIndex].buyPrice);
                    GameManager.Instance.Inventory.Add(shop.buyableItems[itemIndex].item, 1);
                    DrawShop(shop);
            }
                
            });

        }

        //Draw Sellables
        for (int i = 0; i < shop.sellableItems.Length; i++)
        {
            GameObject slot = GameObject.Instantiate(itemPrefab, sellItemHolders);
            ShopSlot shopSlot = slot.GetComponent<ShopSlot>();
            shopSlot.inventoryItem = shop.sellableItems[i].item;

            //Draw Sprite
            slot.transform.GetChild(0).GetComponent<Image>().sprite = GameManager.Instance.Inventory.GetSprite(shop.sellableItems[i].item);

            slot.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Sell for " + shop.sellableItems[i].sellPrice;
            // An item can be sold only while the inventory holds at least one.
            slot.GetComponent<Button>().interactable = GameManager.Instance.Inventory.Has(shop.sellableItems[i].item);

            if (!GameManager.Instance.Inventory.Has(shop.sellableItems[i].item))
            {
                slot.transform.GetChild(0).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                slot.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                slot.transform.GetChild(1).GetChild(1).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
                int itemIndex = i;
            slot.GetComponent<Button>().onClick.AddListener(() => {
                if (GameManager.Instance.Inventory.Has(shop.sellableItems[itemIndex].item))
                {
                    GameManager.Instance.CoinPurse.Give(shop.sellableItems[itemIndex].sellPrice);
                    // One unit is removed per sale. Passing shop as true removes a percent item
                    // entirely.
                    GameManager.Instance.Inventory.Remove(shop.sellableItems[itemIndex].item, 1, true);
                    DrawShop(shop);
                }

            });
        }

        shopWindow.SetActive(true);
        // Tells the interaction component that a menu is now open.
        GameManager.Instance.Interaction.menuOpen = true;
    }


}
/// <summary>
/// Settings for one shop. DrawShop reads the name as the window title, the item and buyPrice of
/// each buyable, and the item and sellPrice of each sellable.
/// </summary>
[System.Serializable]
public class ShopType
{
    public string name = "Shop";
    public BuyableItem[] buyableItems;
    public SellableItem[] sellableItems;
}
