/*
 * Builds the two scenes by hand. Register maps build index 0 to Menu and 1 to Farm, and the stub
 * SceneManager runs the matching builder after killing every object. Farm creates objects with
 * Make, attaches components, and fills their private serialized fields through reflection with
 * Set. Plain objects such as Inventory, Shop and World are made with new and reach the game only
 * through GameManager's fields. The inventory slot, egg, animals and shop item are flagged prefab
 * to serve as templates. Item, shop and price data come from the string tables at the top, parsed
 * by Item, Shop and Prices.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code from the scripts' classes as the engine would load them: the
/// objects, their components and their [SerializeField] values. Sprites are blank placeholders
/// named after what they show.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each entry is "Name|Description", split at the bar by Item; the shop lists refer to items by
    /// these same names.
    /// </summary>
    static readonly string[] items =
    {
        "Hoe|Turns grass into soil ready for seeds.", "Sythe|Harvests ripe wheat and corn.",
        "Spade|Digs tilled soil back into grass.", "Picaxe|Knocks down a Cornish wall.",
        "Shears|Takes the wool off a sheep.", "Fishing Rod|Catches fish in the lake, with worms for bait.",
        "Bucket|Fills with water at the lake or the well, or with a cow's milk.",
        "Bucket of Water|Waters a growing crop so it grows twice as fast.", "Bucket of Milk|Turns into cheese at the vat.",
        "Butcher's Knife|Turns an animal into meat.", "Wheat Seeds|Plant in tilled soil.", "Corn Seeds|Plant in tilled soil.",
        "Carrot Seeds|Plant in tilled soil.", "Tomato Seeds|Plant in tilled soil.", "Potato Seeds|Plant in tilled soil.",
        "Wheat|Bakes into bread at the windmill.", "Corn|Sweet and yellow.", "Carrot|Crunchy.", "Tomato|Red and round.",
        "Potato|Good in a pasty.", "Sheep|Place it on grass.", "Cow|Place it on grass.", "Chicken|Place it on grass.",
        "Wool|Soft and warm.", "Egg|Fresh from the hen.", "Beef|From a cow.", "Lamb Chop|From a sheep.",
        "Chicken Drumstick|From a chicken.", "Cheese|Made from milk.", "Loaf of Bread|Baked from wheat.",
        "Clown Fish|A rare catch.", "Salmon|A fine catch.", "Tuna|A common catch.", "Worms|Bait for fishing.",
        "Cornish Wall|Build it on grass to keep animals in.", "Cornish Pasty|Eat it to fill your hunger."
    };

    /// <summary>
    /// Items named here show a percentage and start with a stack of 100; every other item starts at
    /// 1.
    /// </summary>
    static readonly string[] percentItems = { "Hoe", "Sythe", "Spade", "Picaxe", "Shears", "Fishing Rod", "Bucket of Water" };

    /// <summary>
    /// Name, description, buy list and sell list of each shop, its id being its place here.
    /// </summary>
    static readonly string[][] shops =
    {
        new[] { "Tools Shop", "Top of the line tools and hardware, now open 24/7! (Except Sundays.)",
            "Hoe 15, Sythe 20, Spade 10, Picaxe 20, Shears 15, Fishing Rod 20, Bucket 10, Butcher's Knife 25, Cornish Wall 5", "Wool 6" },
        new[] { "Seed Shop", "Seeds for every crop, and worms for bait.",
            "Wheat Seeds 2, Corn Seeds 3, Carrot Seeds 2, Tomato Seeds 3, Potato Seeds 2, Worms 1", "Wheat 4, Corn 6, Carrot 4, Tomato 6, Potato 4" },
        new[] { "Livestock Market", "Sheep, cows and chickens bought, meat and eggs taken.",
            "Sheep 40, Cow 60, Chicken 20", "Egg 5, Beef 15, Lamb Chop 12, Chicken Drumstick 8, Bucket of Milk 10, Wool 6" },
        new[] { "Pasty Shop", "Proper Cornish pasties, and a fair price for bread, cheese and fish.",
            "Cornish Pasty 8", "Loaf of Bread 15, Cheese 20, Clown Fish 30, Salmon 15, Tuna 10" }
    };

    public static void Register()
    {
        // Index 0 is the scene Main loads first.
        SceneManager.Register(0, Menu);
        SceneManager.Register(1, Farm);
    }

    static void Menu()
    {
        // Each scene makes its own Canvas, since loading kills all objects first; Program finds it
        // by this name.
        var canvas = Make("Canvas").transform;
        var menu = Make("Menu").AddComponent<Menu>();
        Button("Play", canvas).onClick.AddListener(menu.Go);
        Button("Twitter", canvas).onClick.AddListener(menu.Twitter);
        var jack = Make("Jack").AddComponent<SpriteRenderer>();
        var blink = jack.gameObject.AddComponent<Blink>();
        // Blink gets four sprites: the open one, then three blink frames.
        Set(blink, "blinkSprites", Blinks("Jack"));
        Set(blink, "sprite", jack);
        jack.sprite = Art("Jack");
    }

    static void Farm()
    {
        var canvas = Make("Canvas").transform;
        // The camera starts over the farmer's spot (10, -8) at z -10, in front of the objects
        // placed at small negative z.
        var camera = Make("Main Camera", null, new Vector3(10, -8, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var cameraMovement = camera.AddComponent<CameraMovement>();
        var snow = Make("Snow", camera.transform);
        // Three flakes falling at speeds 1, 1.5 and 2; the group is then hidden and handed to
        // Winter through its snow field.
        for (var i = 0; i < 3; i++)
        {
            var flake = Make("Snowflake", snow.transform);
            flake.AddComponent<SpriteRenderer>().sprite = Art("Snowflake");
            flake.AddComponent<Snow>().fallSpeed = 1 + i * 0.5f;
        }
        snow.SetActive(false);

        var farmer = Make("Farmer", null, new Vector3(10, -8, -0.15f)).AddComponent<Farmer>();
        var farmerSprite = farmer.gameObject.AddComponent<SpriteRenderer>();
        farmerSprite.sprite = Art("Farmer");
        farmer.gameObject.AddComponent<Animator>();
        var farmerCollider = farmer.gameObject.AddComponent<PolygonCollider2D>();
        farmerCollider.enabled = false;
        var job = Make("Job", canvas);
        var hunger = Make("Hunger Bar", canvas).AddComponent<Image>();
        hunger.color = new Color(0.3f, 0.8f, 0.3f);
        Set(farmer, "sprite", farmerSprite);
        // Job holds the bar's background image and its child Job Bar the fill; Job is hidden
        // further down once both are handed over.
        Set(farmer, "jobBar", job.AddComponent<Image>());
        Set(farmer, "jobBarFill", Make("Job Bar", job.transform).AddComponent<Image>());
        Set(farmer, "hands", Make("Hands", farmer.transform, new Vector3(0.3f, -0.1f, -0.01f)).AddComponent<SpriteRenderer>());
        Set(farmer, "blinkSprites", Blinks("Farmer"));
        Set(farmer, "hungerBar", hunger);
        Set(farmer, "cam", cameraMovement);
        Set(farmer, "collider", farmerCollider);
        job.SetActive(false);
        // Together with the farmer's cam field above, this links camera and farmer both ways.
        Set(cameraMovement, "target", farmer.transform);

        var prompt = Make("Prompt", canvas);
        Make("Prompt Text", prompt.transform).AddComponent<Text>();
        var interaction = Make("Interaction").AddComponent<Interaction>();
        Set(interaction, "interactionUi", prompt);

        // Not a component: made with new and only reachable once set on GameManager below.
        var ui = new UserInterface();
        Set(ui, "itemDescTitle", Make("Item Title", canvas).AddComponent<Text>());
        Set(ui, "itemDesc", Make("Item Description", canvas).AddComponent<Text>());
        Set(ui, "tileDescTitle", Make("Tile Title", canvas).AddComponent<Text>());
        Set(ui, "tileDesc", Make("Tile Description", canvas).AddComponent<Text>());
        var purse = new Purse();
        Set(purse, "coinUi", Make("Coins", canvas).AddComponent<Text>());

        var slot = Make("Slot");
        // Template for inventory slots. It is an Image, Button and InventorySlot with Icon and
        // Stack children, which Describe prints as the slot's sprite and count.
        slot.prefab = true;
        slot.AddComponent<Image>();
        slot.AddComponent<Button>();
        slot.AddComponent<InventorySlot>();
        Make("Icon", slot.transform).AddComponent<Image>();
        Make("Stack", slot.transform).AddComponent<Text>();
        var inventory = new Inventory();
        Set(inventory, "inventoryWindow", Make("Inventory", canvas).transform);
        Set(inventory, "inventorySlotPrefab", slot);
        // Built from the items table, so each item's name, sprite name and description come from
        // one entry.
        Set(inventory, "itemDatabase", new ItemDatabase { items = items.Select(Item).ToArray() });

        var egg = Make("Egg");
        egg.prefab = true;
        egg.AddComponent<SpriteRenderer>().sprite = Art("Egg");
        egg.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        egg.AddComponent<Egg>();
        var spawner = new AnimalSpawner();
        // All three animals use the Sheep component; the cow and chicken flags pick the kind, and
        // only the chicken gets the egg template.
        Set(spawner, "sheep", Animal("Sheep", false, false, null));
        Set(spawner, "cow", Animal("Cow", true, false, null));
        Set(spawner, "chicken", Animal("Chicken", false, true, egg));

        // A shop's place in this array is its id, matched by each building's shopId below.
        var shop = new Shop { shops = shops.Select(Shop).ToArray() };
        var window = Make("Shop Window", canvas);
        Set(shop, "shopWindow", window);
        Set(shop, "shopTitle", Make("Shop Title", window.transform).AddComponent<Text>());
        Set(shop, "buyItemHolders", Make("Buy", window.transform).transform);
        Set(shop, "sellItemHolders", Make("Sell", window.transform).transform);
        // The close button's listener is the ShopWindow attached to the window on this same line.
        Button("Close", window.transform).onClick.AddListener(window.AddComponent<ShopWindow>().CloseShop);
        // Hidden after its children are made, so show prints nothing for it while it stays hidden.
        window.SetActive(false);
        var shopItem = Make("Shop Item");
        shopItem.prefab = true;
        shopItem.AddComponent<Button>();
        shopItem.AddComponent<ShopSlot>();
        Make("Icon", shopItem.transform).AddComponent<Image>();
        var price = Make("Price", shopItem.transform);
        Make("Price Text", price.transform).AddComponent<Text>();
        Make("Coin", price.transform).AddComponent<Image>().sprite = Art("Coin");
        Set(shop, "itemPrefab", shopItem);
        for (var id = 0; id < shops.Length; id++)
        {
            // Shop buildings stand in a row at y 2, with x 4, 7, 10 and 13 in shop order.
            var building = Building(shops[id][0], new Vector3(4 + 3 * id, 2, -0.5f)).AddComponent<ShopObject>();
            Set(building, "shopId", id);
            Set(building, "title", shops[id][0]);
            Set(building, "desc", shops[id][1]);
        }
        var windmill = Building("Windmill", new Vector3(21, -6, -0.5f));
        // The blades sit 0.5 above the windmill and 0.1 nearer the camera.
        var blades = Make("Blades", windmill.transform, new Vector3(0, 0.5f, -0.1f));
        blades.AddComponent<SpriteRenderer>().sprite = Art("Blades");
        Set(windmill.AddComponent<WindMill>(), "blades", blades.transform);
        Building("Cheese Vat", new Vector3(21, -9, -0.5f)).AddComponent<CheeseVat>();

        var winter = new Winter();
        var cold = Make("Cold Bar", canvas).AddComponent<Image>();
        cold.color = new Color(0.5f, 0.8f, 1);
        Set(winter, "coldBar", cold);
        Set(winter, "snow", snow);

        var world = new World();
        Set(world, "worldSize", 20);
        Set(world, "tickSpeed", 5f);
        var bank = new SpriteBank();
        Set(bank, "floorSprites", Enum.GetValues<Floor>().Select(f => Pack(new FloorSpritePack(), "floor", f, f.ToString())).ToArray());
        // global:: is needed because this class's Item method hides the Item type here. Flag is
        // the one item with two sprites, Flag and Flag 2.
        Set(bank, "itemSprites", Enum.GetValues<Item>().Select(i => Pack(new ItemSpritePack(), "item", i, i == global::Item.Flag ? new[] { "Flag", "Flag 2" } : new[] { i.ToString() })).ToArray());

        // Program reaches Interaction through this object, via GameManager.Instance.
        var manager = Make("GameManager").AddComponent<GameManager>();
        Set(manager, "farmer", farmer);
        Set(manager, "world", world);
        Set(manager, "spriteBank", bank);
        Set(manager, "inventory", inventory);
        Set(manager, "interaction", interaction);
        Set(manager, "coinPurse", purse);
        Set(manager, "ui", ui);
        Set(manager, "animalspawner", spawner);
        Set(manager, "shop", shop);
        Set(manager, "winter", winter);

        var tutorial = Make("Tutorial", canvas);
        tutorial.AddComponent<Image>().sprite = Art("Tutorial");
        tutorial.AddComponent<Tutorial>();
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent);
        // Set after parenting because SetParent keeps world position, so the given position is
        // relative to the parent. For example, Hands at (0.3, -0.1, -0.01) under the farmer at
        // (10, -8, -0.15) sits at (10.3, -8.1, -0.16).
        made.transform.localPosition = position;
        return made;
    }

    /// <summary>
    /// What the scene file does for a [SerializeField] field.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // Reaches private fields too. A misspelt name makes GetField return null, so the call
        // fails with a NullReferenceException, and a value the field can't hold makes SetValue
        // throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A placeholder sprite carries only a name, which is what show and look print.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Blinks("Jack") gives Jack, Jack Blink 1, Jack Blink 2 and Jack Blink 3.
    /// </summary>
    static Sprite[] Blinks(string name) => new[] { Art(name), Art(name + " Blink 1"), Art(name + " Blink 2"), Art(name + " Blink 3") };

    static Button Button(string name, Transform parent)
    {
        var button = Make(name, parent);
        // A Text of its own name lets show list the button by its label.
        button.AddComponent<Text>().text = name;
        return button.AddComponent<Button>();
    }

    static GameObject Building(string name, Vector3 position)
    {
        var building = Make(name, null, position);
        building.AddComponent<SpriteRenderer>().sprite = Art(name);
        building.AddComponent<BoxCollider2D>();
        return building;
    }

    static GameObject Animal(string name, bool cow, bool chicken, GameObject egg)
    {
        var animal = Make(name);
        animal.prefab = true;
        // Cows and chickens get this tag as well, so a search by it finds all three kinds.
        animal.tag = "Sheep";
        var sprite = animal.AddComponent<SpriteRenderer>();
        sprite.sprite = Art(name);
        animal.AddComponent<Animator>();
        animal.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        var sheep = animal.AddComponent<Sheep>();
        Set(sheep, "sprite", sprite);
        Set(sheep, "cow", cow);
        Set(sheep, "chicken", chicken);
        Set(sheep, "normal", sprite.sprite);
        // Every kind gets a "Shorn" sprite pair, cows and chickens included.
        Set(sheep, "shawn", Art("Shorn " + name));
        Set(sheep, "blinkNormalSprites", Blinks(name));
        Set(sheep, "blinkShawnSprites", Blinks("Shorn " + name));
        Set(sheep, "egg", egg);
        return animal;
    }

    static InventoryItem Item(string entry)
    {
        var parts = entry.Split('|');
        var percent = percentItems.Contains(parts[0]);
        // "Hoe|Turns grass..." gives name and sprite Hoe, showPercent true and stack 100, while
        // "Egg|Fresh from the hen." gives stack 1. Only the text up to a second bar would be kept
        // as the description.
        return new InventoryItem { name = parts[0], sprite = Art(parts[0]), descrption = parts[1], showPercent = percent, startingStack = percent ? 100 : 1 };
    }

    static ShopType Shop(string[] shop) => new ShopType
    {
        name = shop[0],
        buyableItems = Prices(shop[2]).Select(p => new BuyableItem { item = p.item, buyPrice = p.price }).ToArray(),
        sellableItems = Prices(shop[3]).Select(p => new SellableItem { item = p.item, sellPrice = p.price }).ToArray()
    };

    static (string item, int price)[] Prices(string list) =>
        list.Split(", ").Select(p => (p.Substring(0, p.LastIndexOf(' ')), int.Parse(p.Substring(p.LastIndexOf(' ') + 1)))).ToArray();

    static T Pack<T>(T pack, string field, object value, params string[] sprites)
    {
        // If T is a struct, passing pack to Set each time would box a fresh copy and lose the
        // writes. One box keeps all three, and the cast back returns the filled value. The first
        // sprite name doubles as the title.
        object box = pack;
        Set(box, "title", sprites[0]);
        Set(box, field, value);
        Set(box, "sprites", sprites.Select(Art).ToArray());
        return (T)box;
    }
}
