/*
 * Checks, from the new farm that Play's constructor builds, the rules for inventory, coins, crop
 * growth, jobs and shops. Items are often added straight through Inventory, and results are read
 * back from what show and look print. World actions use Act and Walk, with waits long enough for
 * the farmer's job to finish before a check.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, from a new farm.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void InventoryStacksGivesPercentItemsTheirOwnSlotAndCompactsOnRemoval()
    {
        Inventory.Add("Carrot Seeds", 3);
        Inventory.Add("Hoe", 1);
        Run("wait 0.02");
        // Adding 3 seeds shows 12, so the farm already held 9. The Hoe, shown as a percent, takes
        // its own new slot.
        Assert.Equal("Inventory/2: Carrot Seeds, \"12\"", Line("Inventory/2"));
        Assert.Equal("Inventory/4: Hoe, \"100%\"", Line("Inventory/4"));

        // Removing the Sythe's full 100 empties its slot. Every later slot shifts down by one, so
        // slot 4 is left empty.
        Inventory.Remove("Sythe", 100);
        Run("wait 0.02");
        Assert.Equal("Inventory/1: Carrot Seeds, \"12\"", Line("Inventory/1"));
        Assert.Equal("Inventory/3: Hoe, \"100%\"", Line("Inventory/3"));
        Assert.Null(Line("Inventory/4"));
    }

    [Fact]
    public void AFullInventoryDropsANewItemButStillStacks()
    {
        // Ten Spades fill slots 4 to 13. The Egg then finds no slot and is dropped, but the Carrot
        // Seeds still stack from 9 to 10.
        for (var slot = 4; slot < 14; slot++) Inventory.Add("Spade", 1);
        Inventory.Add("Egg", 1);
        Inventory.Add("Carrot Seeds", 1);
        Run("wait 0.02");
        Assert.Equal("Inventory/13: Spade, \"100%\"", Line("Inventory/13"));
        Assert.Equal(0, Stack("Egg"));
        Assert.Equal(10, Stack("Carrot Seeds"));
    }

    [Fact]
    public void AnEmptiedBucketOfWaterBecomesAnEquippedBucket()
    {
        Inventory.Add("Bucket of Water", 1);
        Inventory.Equip("Bucket of Water");
        // Emptying all the water keeps the slot selected and leaves a plain Bucket in it.
        Inventory.Remove("Bucket of Water", 100);
        Run("wait 0.02");
        Assert.Equal("Inventory/4: selected, Bucket, \"1\"", Line("Inventory/4"));
        Assert.Equal(0, Stack("Bucket of Water"));
    }

    [Fact]
    public void EquippingIsRefusedWhileTheFarmerUsesAnItem()
    {
        Run("key Alpha4");
        Act(10, -8, 1);
        // This press comes while the pasty from slot 3 is still being used, so it is refused.
        Run("key Alpha1");
        Assert.Equal("Inventory/3: selected, Cornish Pasty, \"1\"", Line("Inventory/3"));
        Run("wait 4.5", "key Alpha1");
        Assert.Equal("Inventory/0: selected, Hoe, \"100%\"", Line("Inventory/0"));
    }

    [Fact]
    public void SpendingMoreThanHeldIsRefusedAndTheCoinsStay()
    {
        // 11 is more than the 10 held, so nothing is spent. Exactly 10 is allowed and leaves 0.
        GameManager.Instance.CoinPurse.Spend(11);
        Assert.Equal("Coins: \"10 coins\"", Line("Coins"));
        GameManager.Instance.CoinPurse.Spend(10);
        Assert.Equal("Coins: \"0 coins\"", Line("Coins"));
    }

    [Fact]
    public void WateringMakesACropGrowTwiceAsFast()
    {
        Inventory.Add("Potato Seeds", 4);
        Inventory.Add("Bucket of Water", 1);
        for (var x = 11; x < 15; x++)
        {
            Inventory.Equip("Hoe");
            Act(x, -8, 2.5f);
            Inventory.Equip("Potato Seeds");
            Act(x, -8, 1);
        }
        Inventory.Equip("Bucket of Water");
        // Only x 13, 12 and 11 are watered, so x 14 is left dry to compare.
        for (var x = 13; x > 10; x--) Act(x, -8, 3);

        // The unwatered potato cannot pass its first stage before its 30th tick.
        Run("wait 130");
        Assert.Contains("PotatoSeeds", Sprites(14, -8));
        // An index above 0 means the PotatoMid sprite is not the backmost one on the tile.
        Assert.Contains(new[] { 11, 12, 13 }, x => System.Array.IndexOf(Sprites(x, -8), "PotatoMid") > 0);
    }

    [Fact]
    public void ASecondJobIsIgnoredWhileOneRunsAndTheBuildingsTakeWorkAfterIt()
    {
        Inventory.Add("Wheat", 1);
        Run("key Alpha1");
        Act(11, -8, 1.5f);
        // With no wait, this click lands while the hoeing at x 11 runs and is ignored. The farmer
        // staying at x 11 shows the building click made no walk either.
        Act(12, -8);
        Act(21, -6, 1);
        Assert.Equal("TilledSoil", Sprites(11, -8)[0]);
        Assert.Equal("Grass", Sprites(12, -8)[0]);
        Assert.Equal(11, Where("Farmer").x, 0.05);

        Act(21, -6, 10.2f + 2);
        Assert.Equal(1, Stack("Loaf of Bread"));
    }

    [Fact]
    public void AWalkCancelsAJobNotYetStartedButNotOneInProgress()
    {
        Run("key Alpha1");
        Act(14, -8, 1);
        // The walk comes before the tilling at x 14 starts, so that job is dropped.
        Walk(10, -10, 4);
        Assert.Equal("Grass", Sprites(14, -8)[0]);

        Act(11, -10, 1.5f);
        // This time the tilling has begun, so the walk is ignored and the farmer stays at (11,
        // -10).
        Walk(10, -14, 1);
        Assert.Equal("TilledSoil", Sprites(11, -10)[0]);
        Assert.Equal(11, Where("Farmer").x, 0.05);
        Assert.Equal(-10, Where("Farmer").y, 0.05);
    }

    [Fact]
    public void ShopButtonsAreOffWhenUnaffordableFullOrNoneHeldAndAnUnknownShopIsRefused()
    {
        Inventory.Add("Bucket", 1);
        // With 10 coins, the 15-coin Hoe is off while the Spade is on. Wool is off because none is
        // held.
        Act(4, 2, 12);
        Assert.Equal("Buy/0: off, Hoe, \"Buy for 15\", Coin", Line("Buy/0"));
        Assert.Equal("Buy/2: Spade, \"Buy for 10\", Coin", Line("Buy/2"));
        Assert.Equal("Sell/0: off, Wool, \"Sell for 6\", Coin", Line("Sell/0"));
        Run("button Close");

        // Nine Hoes fill slots 5 to 13 beside the Bucket, so a Spade has no room. A Bucket stays
        // buyable next to the held one.
        for (var slot = 5; slot < 14; slot++) Inventory.Add("Hoe", 1);
        Act(4, 2, 0.5f);
        Assert.Equal("Buy/2: off, Spade, \"Buy for 10\", Coin", Line("Buy/2"));
        Assert.Equal("Buy/6: Bucket, \"Buy for 10\", Coin", Line("Buy/6"));
        Run("button Close");

        // No shop is known at index 4, so nothing opens and show prints no title.
        GameManager.Instance.Shop.OpenShop(4);
        Assert.Null(Line("Shop Title"));
    }
}
