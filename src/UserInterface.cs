/*
 * Fills two pairs of UI Text fields: one shows the selected inventory item's name and description,
 * the other describes the hovered tile. Tile text either comes as ready strings, as WindMill
 * passes, or is chosen from the tile's item and floor. The floor is consulted only when the tile
 * holds no item. Each path that has nothing to show writes empty strings, so text from an earlier
 * hover is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
 
[System.Serializable] 
public class UserInterface
{
    /// <summary>
    /// These Text targets are assigned in the Unity inspector and are never null-checked, so each
    /// must be set before any Show method runs.
    /// </summary>
    [SerializeField] private Text itemDescTitle;
    [SerializeField] private Text itemDesc;
    [SerializeField] private Text tileDescTitle;
    [SerializeField] private Text tileDesc;

    public void ShowItemDescription(InventoryItem item)
    {
        // A null item clears both item fields instead of throwing.
        if(item == null)
        {
            itemDesc.text = string.Empty;
            itemDescTitle.text = string.Empty;
            return;
        }
        
        
        itemDescTitle.text = item.name;
        itemDesc.text = item.descrption;
    }

    /// <summary>
    /// Shows the given strings unchanged, for objects that are not described by the item and floor
    /// tables below.
    /// </summary>
    public void ShowTileDescription(string title, string desc)
    {
        tileDescTitle.text = title;
        tileDesc.text = desc;
    }

    public void ShowTileDescription(Item item, Floor floor)
    {
        // Floor.Nothing overrides the item: a tile holding Item.Well on Floor.Nothing leaves both
        // fields empty.
        if(floor == Floor.Nothing)
        {
            tileDesc.text = string.Empty;
            tileDescTitle.text = string.Empty;
            return;
        }

        // The item wins over the floor, so WheatMid on TilledSoil reads "Wheat", not "Tilled
        // Soil". Every stage before Max shares one growing text, and Max has its own harvest text.
        switch(item)
        {
            case Item.WheatSeeds:
            case Item.WheatMin:
            case Item.WheatMid:    
            tileDescTitle.text = "Wheat";
            tileDesc.text = "The wheat is busy growing.";
            break;

            case Item.WheatMax:
            tileDescTitle.text = "Wheat";
            tileDesc.text = "The wheat is ready to be harvested with a sythe.";
            break;

            // Both flag states share one title and differ only in the description.
            case Item.Flag:
            tileDescTitle.text = "Cornish Flag";
            tileDesc.text = "The Cornish Flag is majesticly blowing in the wind, inspiring all within sight.";
            break;

            case Item.DemastedFlag:
            tileDescTitle.text = "Cornish Flag";
            tileDesc.text = "The Cornish Flag is lowered, this is usally done when Rowe's shuts for the weekend.";
            break;

            case Item.Wall:
            tileDescTitle.text = "Cornish Wall";
            tileDesc.text = "A strong Cornish built wall, pretty good at keeping sheep in and Devon people out.";
            break;

            case Item.Outhouse:
            tileDescTitle.text = "Outhouse";
            tileDesc.text = "Natural fertilizer generator.";
            break;

            case Item.Well:
            tileDescTitle.text = "Well";
            tileDesc.text = "Can be used to aqquire water.";
            break;

            case Item.CarrotSeeds:
            case Item.CarrotsMid:
            tileDescTitle.text = "Carrots";
            tileDesc.text = "The carrots are busy growing.";
            break;

            case Item.PotatoSeeds:
            case Item.PotatoMid:
            tileDescTitle.text = "Potatoes";
            tileDesc.text = "The potatoes is busy growing.";
            break;

            case Item.TomatoSeeds:
            case Item.TomatoMid:
            tileDescTitle.text = "Tomatoes";
            tileDesc.text = "The tomatoes is busy growing.";
            break;

            case Item.CornSeeds:
            case Item.CornMin:
            case Item.CornMid:
            tileDescTitle.text = "Corn";
            tileDesc.text = "The corn is busy growing.";
            break;

            case Item.CarrotsMax:
            tileDescTitle.text = "Carrots";
            tileDesc.text = "The carrots are ready to be pick.";
            break;

            case Item.PotatoMax:
            tileDescTitle.text = "Potatoes";
            tileDesc.text = "The potatoes are ready to be pick.";
            break;

            case Item.TomatoMax:
            tileDescTitle.text = "Tomatoes";
            tileDesc.text = "The tomatoes are ready to be pick.";
            break;

            case Item.CornMax:
            tileDescTitle.text = "Corn";
            tileDesc.text = "The corn is ready to be harvested with a sythe.";
            break;

            // Only an empty tile falls through to a description of its floor.
            case Item.Nothing:
            switch(floor)
            {
                case Floor.Grass:
                tileDescTitle.text = "Grass";
                tileDesc.text = "Primary source of nutrition for vegans.";
                break;

                case Floor.TilledSoil:
                tileDescTitle.text = "Tilled Soil";
                tileDesc.text = "Ready to have seeds planted within it.";
                break;

                case Floor.Lake:
                tileDescTitle.text = "Lake";
                tileDesc.text = "It's a bit dirty but can be used for fishing or collecting water.";
                break;

                // Snow and TilledSnow have no case, so a bare snowy tile clears both fields.
                case Floor.Nothing:
                default:
                    tileDescTitle.text = string.Empty;
                    tileDesc.text = string.Empty;
                break;
            }
            break;

            // Every named Item has its own case, so this only catches integers cast to Item
            // outside the enum.
            default:
            tileDescTitle.text = string.Empty;
            tileDesc.text = string.Empty;
            break;
        }
    }
        
}
