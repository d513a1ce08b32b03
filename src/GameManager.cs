/*
 * Scene-wide singleton that exposes the main systems and drives setup and per-frame updates for
 * several of them. Start builds the farm, sets up the inventory, refreshes the coin display and
 * starts winter, in that order. Each frame it updates the inventory and winter, then checks the
 * quit and coin shortcuts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    #region Singleton

    private static GameManager instance;
    public static GameManager Instance => instance;

    #endregion

    [SerializeField] private Farmer farmer;
    public Farmer Farmer => farmer;
    [SerializeField] private World world;
    public World World => world;
    [SerializeField] private SpriteBank spriteBank;
    public SpriteBank SpriteBank => spriteBank;
    [SerializeField] private Inventory inventory;
    public Inventory Inventory => inventory;
    [SerializeField] private Interaction interaction;
    public Interaction Interaction => interaction;
    [SerializeField] private Purse coinPurse;
    public Purse CoinPurse => coinPurse;
    [SerializeField] private UserInterface ui;
    public UserInterface UserInterface => ui;
    [SerializeField] private AnimalSpawner animalspawner;
    public AnimalSpawner AnimalSpawner => animalspawner;
    [SerializeField] private Shop shop;
    public Shop Shop => shop;
    [SerializeField] private Winter winter;

    private void Awake()
    {
        // When a second manager awakes, the older one's GameObject is destroyed and the newest
        // instance becomes Instance.
        if (instance != null && instance != this) Destroy(instance.gameObject);
        instance = this;
    }

    private void Start()
    {
        world.BuildFarm();
        inventory.SetupInventory();
        coinPurse.UpdateUi();
        winter.Start();
    }

    private void Update()
    {
        // The inventory and winter objects have their Update called here each frame, not by the
        // engine.
        inventory.Update();
        winter.Update();

        if (Input.GetKey(KeyCode.Escape))
        {
            // GetKey is true on every frame the key is held, and each of those frames loads the
            // scene at build index 0.
            SceneManager.LoadScene(0);
        }

        // Shift+M grants 100 coins once per press of M, because GetKeyDown is true only on the
        // frame M goes down.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.M))
        {
            coinPurse.Give(100);
        }
    }
}
