/*
 * Models one square of the farm grid: the floor beneath it, the item on it, and the two stacked
 * sprites that show them. It also creates a WorldTile game object, which forwards hover, click and
 * trample events back to this tile. Tick is called from outside to advance the tile's state: bare
 * tilled soil slowly turns back to grass, and crops climb through their growth stages. Hovering
 * shows a prompt and highlight that depend on the equipped inventory item. A right-click queues a
 * farmer job whose callback changes the tile, updates the inventory and re-runs the hover logic,
 * and the interactable flag stays cleared while that job is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain C# object rather than a MonoBehaviour. Its presence in the scene is the WorldTile it
/// builds, which holds a reference back to it in its tile field.
/// </summary>
public class Tile
{
    private Floor floor;
    private Item item;
    /// <summary>
    /// Grid coordinates. The y value also sets the item sprite's sorting order, so lower rows draw
    /// over the rows above them.
    /// </summary>
    private Vector2 tileLocation;
    /// <summary>
    /// Screen position with y negated, so grid rows run downward; for example, grid (3, 4) sits at
    /// world (3, -4). It places the sprites, and it is the target for farmer walks and jobs.
    /// </summary>
    private Vector2 worldLocation;
    /// <summary>
    /// Renderer on the WorldTile object itself. Snow and EndSnow swap its sprite without changing
    /// the floor field.
    /// </summary>
    private SpriteRenderer floorSprite;
    /// <summary>
    /// Renderer on a child object drawn over the floor. When the item is Nothing it is hidden by
    /// alpha 0 rather than by clearing its sprite.
    /// </summary>
    private SpriteRenderer itemSprite;
    private WorldTile worldTile;
    /// <summary>
    /// True between hover enter and hover exit. Every state change checks it and re-runs
    /// OnHoverEnter, so the prompt and highlight follow the new state while the cursor stays on the
    /// tile.
    /// </summary>
    private bool hovering;
    /// <summary>
    /// Cleared when a job for this tile is queued and set again in the job's callback. While it is
    /// false, right-clicks only walk the farmer and tilled-soil decay in Tick is paused.
    /// </summary>
    private bool interactable=true;
    /// <summary>
    /// Decay budget for bare tilled soil, in ticks.
    /// </summary>
    private int maxHp=70;
    /// <summary>
    /// Remaining decay ticks. UpdateFloor and UpdateItem reset it to maxHp whenever the floor or
    /// item actually changes.
    /// </summary>
    private int hp=70;
    /// <summary>
    /// Ticks spent in the current crop stage. It is reset to 0 when a stage advances and whenever
    /// the tile holds no growing crop.
    /// </summary>
    private int growth=0;
    /// <summary>
    /// Set by watering and cleared when the crop is harvested, trampled or dug up, so it carries over
    /// every growth stage of one crop.
    /// </summary>
    private bool watered=false;

    /// <summary>
    /// Builds the scene objects first, because UpdateFloor and UpdateItem write to the renderers
    /// that BuildGameObject creates.
    /// </summary>
    public Tile(Vector2 location, Floor floor)
    {
        this.tileLocation = location;
        this.worldLocation = new Vector2(location.x, -location.y);
        this.BuildGameObject(floor);
        // UpdateFloor returns early when the floor already equals the field's value, so only a
        // real change assigns a sprite and resets hp.
        this.UpdateFloor(floor);
        // BuildGameObject has already made the item sprite transparent, so an empty tile shows
        // nothing even if this call returns early.
        this.UpdateItem(Item.Nothing);
    }

    /// <summary>
    /// Read-only view of the item. Changes go through UpdateItem so the sprite, hp and hover state
    /// stay in step.
    /// </summary>
    public Item Item
    {
        get { return item; }
    }

    /// <summary>
    /// Replaces the floor and its sprite. Calling it with the current floor does nothing, so hp is
    /// not reset.
    /// </summary>
    public void UpdateFloor(Floor floor)
    {
        if (this.floor == floor) return;
        this.floor = floor;
        this.floorSprite.sprite = GameManager.Instance.SpriteBank.GetSprite(floor);
        // A fresh floor gets full decay time; for example, newly hoed soil starts with 70 ticks.
        this.hp = maxHp;
        // Re-evaluates the prompt, since the available action usually depends on the floor.
        if (hovering)
        {
            this.OnHoverEnter();
        }
    }

    /// <summary>
    /// Changes only the displayed sprite, never the floor field, so EndSnow can restore the real
    /// look.
    /// </summary>
    public void Snow()
    {
        if (floor == Floor.TilledSoil)
        {
            this.floorSprite.sprite = GameManager.Instance.SpriteBank.GetSprite(Floor.TilledSnow);
            // Range(0,2) with ints returns 0 or 1, so each snowfall has an even chance to trample
            // tilled soil.
            if(UnityEngine.Random.Range(0,2)==0)
            {
                // Trample only removes wheat stages, so other crops survive this roll.
                this.Trample();
            }
        }
        else
        {
            this.floorSprite.sprite = GameManager.Instance.SpriteBank.GetSprite(Floor.Snow);
        }
    }

    /// <summary>
    /// Restores the sprite of the stored floor after snow. Any highlight colour on the renderer is
    /// left as it is.
    /// </summary>
    public void EndSnow()
    {
        this.floorSprite.sprite = GameManager.Instance.SpriteBank.GetSprite(floor);
    }

    /// <summary>
    /// Re-enables clicks and decay from outside this class, the same way each job callback does.
    /// </summary>
    public void SetInteractable()
    {
        this.interactable = true;
    }

    /// <summary>
    /// Replaces the item, its sorting order and its visibility. Calling it with the current item
    /// does nothing.
    /// </summary>
    public void UpdateItem(Item item)
    {
        if (this.item == item) return;
        // Walls sort three steps below other items in the same row. For y = 4, a wall gets order 9
        // and a crop gets 12.
        if (item == Item.Wall)
        {
            this.itemSprite.sortingOrder = 5+(int)tileLocation.y;
        }
        else
        {
            this.itemSprite.sortingOrder = 8+(int)tileLocation.y;
        }
        this.item = item;
        if (item != Item.Nothing)
        {
            this.itemSprite.sprite = GameManager.Instance.SpriteBank.GetSprite(item);
            // Full alpha makes the item visible again after it was hidden.
            this.itemSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            // Hides the renderer without clearing its sprite. Highlight and OnHoverExit avoid
            // recolouring it for empty tiles, because their opaque colours would reveal it.
            this.itemSprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }
        // Any item change restores soil hp, so harvesting or digging out a crop restarts the
        // 70-tick decay.
        this.hp = maxHp;
        if (hovering)
        {
            this.OnHoverEnter();
        }
    }

    /// <summary>
    /// The object is named after the starting floor and is not renamed when the floor changes
    /// later.
    /// </summary>
    private void BuildGameObject(Floor floor)
    {
        this.worldTile = new GameObject(floor.ToString()+" Tile").AddComponent<WorldTile>();
        // These subscriptions are the only route by which input reaches the tile's private
        // handlers.
        this.worldTile.onHoverEnter += this.OnHoverEnter;
        this.worldTile.onHoverExit += this.OnHoverExit;
        this.worldTile.onLeftClickDown += this.OnLeftMouseDown;
        this.worldTile.onRightClickDown += this.OnRightMouseDown;
        this.worldTile.onTrample += this.Trample;
        this.worldTile.tile = this;
        this.floorSprite = worldTile.gameObject.AddComponent<SpriteRenderer>();
        this.floorSprite.transform.position = worldLocation;
        // A one-by-one unit collider matches the one-unit spacing of worldLocation, giving each
        // cell its own hit area.
        this.floorSprite.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.0f, 1.0f);
        // A separate child object lets the item render on its own sorting order above the floor.
        this.itemSprite = new GameObject("FloorTile").AddComponent<SpriteRenderer>();
        this.itemSprite.transform.SetParent(this.worldTile.transform);
        this.itemSprite.transform.localPosition = Vector2.zero;
        // The same order that UpdateItem uses for non-wall items.
        this.itemSprite.sortingOrder = 8+(int)tileLocation.y;
        // Starts transparent until UpdateItem sets a real item.
        this.itemSprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    /// <summary>
    /// One step of simulation. Bare tilled soil decays toward grass; any other tile runs the crop
    /// growth state machine.
    /// </summary>
    public void Tick()
    {
        // Decay pauses while a job for this tile is pending, so soil cannot revert to grass under
        // the farmer.
        if(floor==Floor.TilledSoil&&item==Item.Nothing&&interactable)
        {
            // Trace from a fresh hp of 70: the first 44 ticks bring hp to 26 with no chance of
            // reverting. From hp 25 down, each tick reverts with chance 1/(hp+1), which is 1/26 at
            // hp 25 and 1/2 at hp 1. Reaching 0 reverts for certain, so the soil lasts at most 70
            // ticks.
            hp--;
            if(hp==0)
            {
                // UpdateFloor resets hp to 70, so grass that is hoed again starts a full
                // countdown.
                this.UpdateFloor(Floor.Grass);
            }
            else if(hp<=25)
            {
                if(UnityEngine.Random.Range(0,hp+1)==0)
                {
                    this.UpdateFloor(Floor.Grass);
                }
            }
        }
        else
        {
            // Reached by any tile other than bare, unlocked tilled soil, including grass and lake
            // tiles with no item.
            switch (this.item)
            {
                // No item, or any item not listed below, keeps the growth counter at 0.
                case Item.Nothing:
                default:
                    this.growth = 0;
                    break;
                // Every growing stage follows one pattern. Once growth exceeds the crop's
                // threshold, each tick has a 1-in-3 chance to advance. The counter resets to 0 and
                // is then still incremented in the same tick, so the new stage starts at 1, or 2
                // if watered.
                case Item.WheatSeeds:
                    // Unwatered, growth is checked at 0 through 28, so the first chance to advance
                    // comes on tick 29. Watered, the checks run 0, 2, ... 28, so the first chance
                    // comes on tick 15.
                    if (this.growth > 27)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.WheatMin);
                        }
                    }
                    // Watering doubles the growth rate. The flag is not cleared between stages.
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.WheatMin:
                    if (this.growth > 27)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.WheatMid);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.WheatMid:
                    if (this.growth > 27)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.WheatMax);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                // A final stage holds growth at 0 and waits for harvest; nothing in Tick removes
                // it.
                case Item.WheatMax:
                    this.growth = 0;
                    break;
                case Item.CornSeeds:
                    // Corn has three stages before the final one, like wheat, with a threshold of
                    // 25.
                    if (this.growth > 25)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.CornMin);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.CornMin:
                    if (this.growth > 25)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.CornMid);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.CornMid:
                    if (this.growth > 25)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.CornMax);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.CornMax:
                    this.growth = 0;
                    break;
                case Item.CarrotSeeds:
                    // Carrots have two stages before the final one and the shortest threshold, 15.
                    if (this.growth > 15)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.CarrotsMid);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.CarrotsMid:
                    if (this.growth > 15)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.CarrotsMax);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.CarrotsMax:
                    this.growth = 0;
                    break;
                case Item.TomatoSeeds:
                    // Tomatoes have two stages before the final one, with a threshold of 21.
                    if (this.growth > 21)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.TomatoMid);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.TomatoMid:
                    if (this.growth > 21)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.TomatoMax);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.TomatoMax:
                    this.growth = 0;
                    break;
                case Item.PotatoSeeds:
                    // Potatoes have two stages before the final one and the longest threshold, 28.
                    if (this.growth > 28)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.PotatoMid);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.PotatoMid:
                    if (this.growth > 28)
                    {
                        if(UnityEngine.Random.Range(0,3)==0)
                        {
                            this.growth = 0;
                            this.UpdateItem(Item.PotatoMax);
                        }
                    }
                    this.growth += this.watered ? 2 : 1;
                    break;
                case Item.PotatoMax:
                    this.growth = 0;
                    break;
                // A raised flag leaves growth as it is, neither resetting it nor increasing it.
                case Item.Flag:
                    break;
            }
            // A stage change can open a new action, such as harvesting, so the prompt is
            // refreshed. The decay branch needs no refresh here because UpdateFloor does its own.
            if(hovering)
            {
                this.OnHoverEnter();
            }
        }
    }

    /// <summary>
    /// Shows the tile description, then walks an ordered if-else chain where the first match wins.
    /// The order is the priority: a demasted flag beats any equipped tool, and a Spade on tilled
    /// soil beats planting seeds there. Keep these conditions in step with OnRightMouseDown, which
    /// performs the action the prompt names.
    /// </summary>
    private void OnHoverEnter()
    {
        hovering = true;
        // Clears the previous prompt first, so branches that show no text leave none behind.
        GameManager.Instance.Interaction.HideInteractionText();
        GameManager.Instance.UserInterface.ShowTileDescription(item, floor);
        // While the farmer is busy, no action is offered and the tile is drawn unhighlighted.
        if (GameManager.Instance.Farmer.PerformingJob)
        {
            this.Highlight(false);
        }
        else if(item==Item.DemastedFlag)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Raise Flag");
            this.Highlight(true);
        }
        else if(GameManager.Instance.Inventory.EquippedItem()=="Spade"&&floor==Floor.TilledSoil)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Dig up Soil");
            // The Spade changes the floor itself, so the dirt is highlighted along with the item.
            this.Highlight(true,true);
        }
        else if (item == Item.Flag)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Lower Flag");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Sheep"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Place Sheep");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Cow"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Place Cow");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Chicken"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Place Chicken");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Cornish Wall"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Build Wall");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Picaxe"&&floor==Floor.Grass&&item==Item.Wall)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Remove Wall");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Hoe"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Till Soil");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Wheat Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Plant Wheat");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Corn Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Plant Corn");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Carrot Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Plant Carrots");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Tomato Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Plant Tomatoes");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Potato Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Plant Potatoes");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Bucket"&&(floor == Floor.Lake || item == Item.Well))
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Collect Water");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Fishing Rod" && floor == Floor.Lake && GameManager.Instance.Inventory.Has("Worms"))
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Fish");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Sythe" && floor == Floor.TilledSoil && item == Item.WheatMax)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Harvest Wheat");
            this.Highlight(true);
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Sythe" && floor == Floor.TilledSoil && item == Item.CornMax)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Harvest Corn");
            this.Highlight(true);
        }
        else if (floor == Floor.TilledSoil && item == Item.CarrotsMax)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Pick Carrots");
            this.Highlight(true);
        }
        else if (floor == Floor.TilledSoil && item == Item.TomatoMax)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Pick Tomatoes");
            this.Highlight(true);
        }
        else if (floor == Floor.TilledSoil && item == Item.PotatoMax)
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Pick Potatoes");
            this.Highlight(true);
        }
        else if (!watered && GameManager.Instance.Inventory.EquippedItem() == "Bucket of Water" && floor == Floor.TilledSoil && (item == Item.WheatSeeds || item == Item.WheatMin || item == Item.WheatMid || item==Item.TomatoSeeds || item==Item.TomatoMid || item==Item.CarrotSeeds || item==Item.CarrotsMid || item==Item.PotatoSeeds || item==Item.PotatoMid || item==Item.CornSeeds || item==Item.CornMin || item==Item.CornMid))
        {
            GameManager.Instance.Interaction.ShowInteractionText(this.worldLocation, "Water Crop");
            // Watering also highlights the dirt.
            this.Highlight(true,true);
        }
        else
        {
            // No action applies, so both sprites get the neutral dimmed tint.
            this.Highlight(false);
        }
    }

    /// <summary>
    /// Only clears wheat, at any stage, from tilled soil. Other crops, empty soil and other floors
    /// are unchanged, because the switch has no default case.
    /// </summary>
    public void Trample()
    {
        if (floor == Floor.TilledSoil)
        {
            switch(item)
            {
                case Item.Nothing:
                    break;
                case Item.WheatSeeds:
                case Item.WheatMin:
                case Item.WheatMid:
                case Item.WheatMax:
                    this.watered = false;
                    this.UpdateItem(Item.Nothing);
                    break;
            }
        }
    }

    /// <summary>
    /// Here interactable is the parameter, not the field. Actionable tiles are tinted blue (0, 0.6,
    /// 1) and others a light grey (0.929); both colours are opaque.
    /// </summary>
    private void Highlight(bool interactable, bool includeDirt=false)
    {
        if (interactable)
        {
            // With an item present, the item turns blue and the floor is dimmed, unless
            // includeDirt also tints the floor blue.
            if(item!=Item.Nothing)
            {
                this.itemSprite.color = new Color(0, 0.6f, 1);
                this.floorSprite.color = new Color(0.929f, 0.929f, 0.929f);
                if (includeDirt)
                {
                    this.floorSprite.color = new Color(0, 0.6f, 1);
                }
            }
            else
            {
                // An empty tile has only the floor to tint. The transparent item sprite is left
                // alone so that it stays hidden.
                this.floorSprite.color = new Color(0, 0.6f, 1);
            }
        }
        else
        {
            // The item sprite is dimmed only when it is visible.
            if (item != Item.Nothing)
            {
                this.itemSprite.color = new Color(0.929f, 0.929f, 0.929f);
            }
            this.floorSprite.color = new Color(0.929f, 0.929f, 0.929f);
        }
    }

    /// <summary>
    /// Restores both sprites to white and clears the description. As in Highlight, the item
    /// renderer is skipped when empty so it stays transparent.
    /// </summary>
    private void OnHoverExit()
    {
        hovering = false;
        GameManager.Instance.UserInterface.ShowTileDescription(Item.Nothing, Floor.Nothing);
        if (item != Item.Nothing)
        {
            this.itemSprite.color = Color.white;
        }
        this.floorSprite.color = Color.white;
        GameManager.Instance.Interaction.HideInteractionText();
    }

    /// <summary>
    /// Mirrors the hover chain. Each action hides the prompt, clears interactable and calls AddJob
    /// with the equipped item name (String.Empty where no tool is involved), the target position, a
    /// duration and a callback. The callback sets interactable again, applies the change, adjusts
    /// the inventory and refreshes the hover state.
    /// </summary>
    private void OnRightMouseDown()
    {
        // A tile with a pending job, or a busy farmer, only walks the farmer there, so the same
        // tile cannot be queued twice.
        if(!interactable)
        {
            GameManager.Instance.Farmer.Walk(worldLocation);
        }
        else if (GameManager.Instance.Farmer.Working())
        {
            GameManager.Instance.Farmer.Walk(worldLocation);
        }
        else if(item==Item.DemastedFlag)
        {
            // Cleared before queuing, so clicks made while the job is pending only walk the
            // farmer.
            this.interactable = false;
            GameManager.Instance.Interaction.HideInteractionText();
            // Raising uses a duration of 0.2, against 2.0 for lowering.
            GameManager.Instance.Farmer.AddJob(String.Empty, this.worldLocation, 0.2f, () =>
            {
                this.UpdateItem(Item.Flag);
                this.interactable = true;
            });
        }
        else if (item == Item.Flag)
        {
            this.interactable = false;
            GameManager.Instance.Interaction.HideInteractionText();
            GameManager.Instance.Farmer.AddJob(String.Empty, this.worldLocation, 2.0f, () =>
            {
                this.UpdateItem(Item.DemastedFlag);
                this.interactable = true;
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Sheep"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Sheep", this.worldLocation, 0.1f, () =>
            {
                this.interactable = true;
                // Animals spawn at the tile's position, and the tile's own item and floor stay
                // unchanged.
                GameManager.Instance.AnimalSpawner.SpawnSheep(this.worldLocation);
                GameManager.Instance.Inventory.Remove("Sheep",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Cow"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Cow", this.worldLocation, 0.1f, () =>
            {
                this.interactable = true;
                GameManager.Instance.AnimalSpawner.SpawnCow(this.worldLocation);
                GameManager.Instance.Inventory.Remove("Cow",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Chicken"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Chicken", this.worldLocation, 0.1f, () =>
            {
                this.interactable = true;
                GameManager.Instance.AnimalSpawner.SpawnChicken(this.worldLocation);
                GameManager.Instance.Inventory.Remove("Chicken",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Cornish Wall"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            // A wall becomes the tile's item, and UpdateItem gives it the lower wall sorting
            // order.
            GameManager.Instance.Farmer.AddJob("Cornish Wall", this.worldLocation, 1.0f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.Wall);
                GameManager.Instance.Inventory.Remove("Cornish Wall",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Spade"&&floor==Floor.TilledSoil)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            // The count passed to Inventory.Remove varies by action: 5 for Spade, 4 for Hoe, 2 for
            // Picaxe, Sythe and Fishing Rod, 10 for Bucket of Water, and 1 for placed items and
            // seeds.
            GameManager.Instance.Farmer.AddJob("Spade", this.worldLocation, 1.5f, () =>
            {
                this.interactable = true;
                // Digging clears any crop and the watered flag, then returns the floor to grass.
                // Both updates reset hp.
                this.watered = false;
                this.UpdateItem(Item.Nothing);
                this.UpdateFloor(Floor.Grass);
                GameManager.Instance.Inventory.Remove("Spade",5);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Picaxe"&&floor==Floor.Grass&&item==Item.Wall)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Picaxe", this.worldLocation, 1.0f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.Nothing);
                GameManager.Instance.Inventory.Remove("Picaxe",2);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Hoe"&&floor==Floor.Grass&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Hoe", this.worldLocation, 1.0f, () =>
            {
                this.interactable = true;
                // Hoeing resets hp through UpdateFloor, so the new soil starts its 70-tick decay
                // unless something is planted.
                this.UpdateFloor(Floor.TilledSoil);
                GameManager.Instance.Inventory.Remove("Hoe",4);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Wheat Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Wheat Seeds", this.worldLocation, 0.6f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.WheatSeeds);
                GameManager.Instance.Inventory.Remove("Wheat Seeds",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Corn Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Corn Seeds", this.worldLocation, 0.6f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.CornSeeds);
                GameManager.Instance.Inventory.Remove("Corn Seeds",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Carrot Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Carrot Seeds", this.worldLocation, 0.6f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.CarrotSeeds);
                GameManager.Instance.Inventory.Remove("Carrot Seeds",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Tomato Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Tomato Seeds", this.worldLocation, 0.6f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.TomatoSeeds);
                GameManager.Instance.Inventory.Remove("Tomato Seeds",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Potato Seeds"&&floor==Floor.TilledSoil&&item==Item.Nothing)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Potato Seeds", this.worldLocation, 0.6f, () =>
            {
                this.interactable = true;
                this.UpdateItem(Item.PotatoSeeds);
                GameManager.Instance.Inventory.Remove("Potato Seeds",1);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Bucket"&&(floor == Floor.Lake || item == Item.Well))
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            // A well takes 4.0 against 1.5 at a lake.
            GameManager.Instance.Farmer.AddJob("Bucket", this.worldLocation, item==Item.Well?4f:1.5f, () =>
            {
                this.interactable = true;
                GameManager.Instance.Inventory.Remove("Bucket",1);
                // Swaps the empty bucket for a full one and equips it, so the next hover can offer
                // Water Crop.
                GameManager.Instance.Inventory.Add("Bucket of Water",1);
                GameManager.Instance.Inventory.Equip("Bucket of Water");
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Fishing Rod" && floor == Floor.Lake && GameManager.Instance.Inventory.Has("Worms"))
        {
            GameManager.Instance.Interaction.HideInteractionText();
            interactable = false;
            // The float overload of Range returns a random duration between 5.0 and 10.0.
            GameManager.Instance.Farmer.AddJob("Fishing Rod", this.worldLocation, UnityEngine.Random.Range(5.0f,10.0f), () =>
            {
                this.interactable = true;
                // Worms and rod use are deducted on every attempt, whether or not anything is
                // caught.
                GameManager.Instance.Inventory.Remove("Worms",1);
                GameManager.Instance.Inventory.Remove("Fishing Rod",2);
                // Combined per cast: Clown Fish 1/15 (5/75), Salmon 14/75, Tuna 28/75, and nothing
                // 28/75.
                if(UnityEngine.Random.Range(0,15)==0)//1/15 chance of getting a clownfish
                {
                    GameManager.Instance.Inventory.Add("Clown Fish",1);
                }
                else
                {
                    if(UnityEngine.Random.Range(0,5)==0)//1/5 chance of getting a salmon
                    {
                        GameManager.Instance.Inventory.Add("Salmon",1);
                    }
                    else
                    {
                        if(UnityEngine.Random.Range(0, 2)==0)//1/2 chance of getting a tuna
                        {
                            GameManager.Instance.Inventory.Add("Tuna",1);
                        }
                        //else get nothing
                    }
                }
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Sythe"&&floor==Floor.TilledSoil&&item==Item.WheatMax)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob("Sythe", this.worldLocation, 3.0f, () =>
            {
                this.interactable = true;
                this.watered = false;
                this.UpdateItem(Item.Nothing);
                // Int Range(1,3) yields 1 or 2 wheat.
                GameManager.Instance.Inventory.Add("Wheat",UnityEngine.Random.Range(1,3));
                GameManager.Instance.Inventory.Remove("Sythe",2);
                if(hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (GameManager.Instance.Inventory.EquippedItem() == "Sythe" && floor == Floor.TilledSoil && item == Item.CornMax)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            // Corn takes 2.5 against 3.0 for wheat, with the same yield and tool count.
            GameManager.Instance.Farmer.AddJob("Sythe", this.worldLocation, 2.5f, () =>
            {
                this.interactable = true;
                this.watered = false;
                this.UpdateItem(Item.Nothing);
                GameManager.Instance.Inventory.Add("Corn", UnityEngine.Random.Range(1, 3));
                GameManager.Instance.Inventory.Remove("Sythe", 2);
                if (hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (floor == Floor.TilledSoil && item == Item.CarrotsMax)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            // Picking uses no tool, so no tool count is removed.
            GameManager.Instance.Farmer.AddJob(String.Empty, this.worldLocation, 2.0f, () =>
            {
                this.interactable = true;
                this.watered = false;
                this.UpdateItem(Item.Nothing);
                GameManager.Instance.Inventory.Add("Carrot", UnityEngine.Random.Range(1, 3));
                if (hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (floor == Floor.TilledSoil && item == Item.TomatoMax)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob(String.Empty, this.worldLocation, 2.0f, () =>
            {
                this.interactable = true;
                this.watered = false;
                this.UpdateItem(Item.Nothing);
                GameManager.Instance.Inventory.Add("Tomato", UnityEngine.Random.Range(1, 3));
                if (hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if (floor == Floor.TilledSoil && item == Item.PotatoMax)
        {
            GameManager.Instance.Interaction.HideInteractionText();
            this.interactable = false;
            GameManager.Instance.Farmer.AddJob(String.Empty, this.worldLocation, 2.5f, () =>
            {
                this.interactable = true;
                this.watered = false;
                this.UpdateItem(Item.Nothing);
                GameManager.Instance.Inventory.Add("Potato", UnityEngine.Random.Range(1, 3));
                if (hovering)
                {
                    this.OnHoverEnter();
                }
            });
        }
        else if(!watered)
        {
            if (GameManager.Instance.Inventory.EquippedItem() == "Bucket of Water" && floor == Floor.TilledSoil && (item == Item.WheatSeeds || item == Item.WheatMin || item==Item.WheatMid || item==Item.TomatoSeeds || item==Item.TomatoMid || item==Item.CarrotSeeds || item==Item.CarrotsMid || item==Item.PotatoSeeds || item==Item.PotatoMid || item==Item.CornSeeds || item==Item.CornMin || item==Item.CornMid))
            {
                GameManager.Instance.Interaction.HideInteractionText();
                this.interactable = false;
                GameManager.Instance.Farmer.AddJob("Bucket of Water", this.worldLocation, 2f, () =>
                {
                    this.interactable = true;
                    // The crop stays watered for all its remaining stages, until it is harvested,
                    // dug up or trampled.
                    this.watered = true;
                    GameManager.Instance.Inventory.Remove("Bucket of Water",10);
                    if(hovering)
                    {
                        this.OnHoverEnter();
                    }
                });
            }
            else
            {
                // Fallback when no action matches: the farmer just walks to the tile.
                GameManager.Instance.Farmer.Walk(worldLocation);
            }
        }
        else
        {
            GameManager.Instance.Farmer.Walk(worldLocation);
        }
    }

    /// <summary>
    /// Left-click never acts on the tile. It only sends the farmer to its position.
    /// </summary>
    private void OnLeftMouseDown()
    {
        GameManager.Instance.Farmer.Walk(worldLocation);
    }
}
