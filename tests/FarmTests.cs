/*
 * Plays the farm scene through the Play base class and checks each job of the game. Each test
 * starts from a new farm and drives it with host commands passed to Run ("key", "hold", "release",
 * "mouse", "scroll", "button", "hover", "wait") and with the Act, Walk and Inventory helpers. It
 * then reads the outcome back as sprite names at a world point, lines of the UI dump, object
 * positions and stack sizes. Many expected values are counts of percent points or items taken from
 * that readout, so a change to a tool's wear or a crop's timing shows up here as a changed number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the farm scene, played from a new farm: the farmer stands on tile (10, 8),
/// world point (10, -8).
/// </summary>
public class FarmTests : Play
{
    [Fact]
    public void NewFarmHasItsGridInventoryPurseWinterCountdownAndTutorial()
    {
        // Sprites lists the names drawn at a world point; as these assertions read it, index 0 is
        // the ground tile and index 1 is what stands on it.
        Assert.Equal("Grass", Sprites(0, 0)[0]);
        Assert.Contains("DemastedFlag", Sprites(16, -5));
        Assert.Contains("Outhouse", Sprites(17, -5));
        Assert.Contains("Well", Sprites(17, -17));
        Assert.Equal("Lake", Sprites(3, -3)[0]);
        Assert.Equal("Grass", Sprites(1, -1)[0]);
        var show = Show();
        Assert.Contains("Inventory/0: Hoe, \"100%\"", show);
        Assert.Contains("Inventory/1: Sythe, \"100%\"", show);
        Assert.Contains("Inventory/2: Carrot Seeds, \"9\"", show);
        Assert.Contains("Inventory/3: Cornish Pasty, \"1\"", show);
        Assert.DoesNotContain("Inventory/4", show);
        Assert.Contains("Coins: \"10 coins\"", show);
        Assert.Contains("Tutorial: Tutorial", show);

        // Thirty seconds of play fill the cold bar to 5%, and the tutorial stays up until it is
        // clicked away.
        Run("wait 30");
        Assert.Equal("Cold Bar: 5%", Line("Cold Bar"));
        Assert.Contains("Tutorial", Show());
        Run("click 2");
        Assert.DoesNotContain("Tutorial", Show());
    }

    [Fact]
    public void PointingShowsTitleDescriptionPromptAndHighlightAndPointingAwayClearsThem()
    {
        // (4, 2) lies under the tools shop; the seed shop is acted on at (7, 2) further down.
        Run("mouse 4 2");
        Assert.Equal("Tile Title: \"Tools Shop\"", Line("Tile Title"));
        Assert.Equal("Prompt: \"Enter Shop\"", Line("Prompt"));

        Run("mouse 16 -5");
        Assert.Equal("Tile Title: \"Cornish Flag\"", Line("Tile Title"));
        Assert.StartsWith("Tile Description: \"The Cornish Flag is lowered", Line("Tile Description"));
        Assert.Equal("Prompt: \"Raise Flag\"", Line("Prompt"));
        // The pointed object gets a blue tint, which pointing far off the map at (-50, 50) removes
        // again.
        Assert.Contains("DemastedFlag (order 13, tinted (0, 0.6, 1, 1))", Look(16, -5));

        Run("mouse -50 50");
        Assert.Null(Line("Tile Title"));
        Assert.Null(Line("Prompt"));
        Assert.DoesNotContain("tinted", Look(16, -5));
    }

    [Fact]
    public void WalkingMovesTheFarmerTheCameraFollowsUntilPannedAndAgainOnTheNextWalk()
    {
        Walk(13, -8, 4);
        Assert.Equal(13, Where("Farmer").x, 0.05);
        var camera = Where("Main Camera").x;
        Assert.Equal(13, camera, 0.1);

        Run("key D", "hold D", "wait 1", "release D", "wait 1");
        // The expected pan is a whole multiple of Program.FrameTime, so the assertion allows only
        // 0.01 of slack.
        Assert.Equal(camera + 51 * 2 * Program.FrameTime, Where("Main Camera").x, 0.01);
        camera = Where("Main Camera").x;
        Run("mouse 0 0", "hold Mouse2", "mouse 5 0", "release Mouse2");
        // The minus sign shows a right-button drag pans the camera against the drag: moving the
        // pointer 5 to the right moves the camera left.
        Assert.Equal(camera - 5 * 2 * 2 * Program.FrameTime, Where("Main Camera").x, 0.01);

        // A new walk brings the camera back onto the farmer in both x and y, even after the manual
        // pans above.
        Walk(13, -10, 3);
        Assert.Equal(13, Where("Main Camera").x, 0.1);
        Assert.Equal(-10, Where("Main Camera").y, 0.1);
    }

    [Fact]
    public void KeysWheelAndClicksEquipTheSameKeyUnequipsAndHoveringDescribesASlot()
    {
        Run("key Alpha2");
        Assert.Equal("Inventory/1: selected, Sythe, \"100%\"", Line("Inventory/1"));
        Assert.Equal("Item Title: \"Sythe\"", Line("Item Title"));
        // (10.3, -8.1) is just off the farmer's tile at (10, -8), where the held item is drawn.
        Assert.Contains("Sythe", Sprites(10.3f, -8.1f));

        // Pressing the key of the item already equipped unequips it, so neither the selection nor
        // the held sprite remains.
        Run("key Alpha2");
        Assert.DoesNotContain("selected", Show());
        Assert.DoesNotContain("Sythe", Sprites(10.3f, -8.1f));

        Run("scroll -1");
        Assert.Equal("Inventory/0: selected, Hoe, \"100%\"", Line("Inventory/0"));
        Run("button Inventory/3");
        Assert.Equal("Inventory/3: selected, Cornish Pasty, \"1\"", Line("Inventory/3"));
        Assert.Contains("Cornish Pasty (order 0, scale 0.6)", Look(10.3f, -8.1f));

        Run("hover Inventory/2");
        Assert.Equal("Item Title: \"Carrot Seeds\"", Line("Item Title"));
        // Once the pointer leaves the slot, the title falls back to the equipped item.
        Run("unhover");
        Assert.Equal("Item Title: \"Cornish Pasty\"", Line("Item Title"));
    }

    [Fact]
    public void HoeTillsGrassAndOnlyEmptySoilGoesBackToGrass()
    {
        Run("key Alpha1");
        Act(11, -8, 2.5f);
        Assert.Equal("TilledSoil", Sprites(11, -8)[0]);
        // One tilling wears the hoe from 100% to 96%.
        Assert.Equal(96, Stack("Hoe"));
        Act(12, -8, 2.5f);
        Run("key Alpha3");
        // Tile 12 gets a carrot seed and tile 11 stays empty, so only tile 11 may go back to grass
        // during the wait.
        Act(12, -8, 1);

        Run("wait 355");
        Assert.Equal("Grass", Sprites(11, -8)[0]);
        Assert.Equal("TilledSoil", Sprites(12, -8)[0]);
    }

    [Fact]
    public void EachSeedIsPlantedInTilledSoilAndGrowsStageByStage()
    {
        var seeds = new[]
        {
            ("Wheat Seeds", "WheatSeeds", "Wheat"), ("Corn Seeds", "CornSeeds", "Corn"), ("Carrot Seeds", "CarrotSeeds", "Carrots"),
            ("Tomato Seeds", "TomatoSeeds", "Tomato"), ("Potato Seeds", "PotatoSeeds", "Potato")
        };
        // Each seed type gets its own stack, added after the four starting slots.
        foreach (var seed in seeds) Inventory.Add(seed.Item1, 1);
        for (var i = 0; i < seeds.Length; i++)
        {
            Inventory.Equip("Hoe");
            Act(11 + i, -8, 2.5f);
            Inventory.Equip(seeds[i].Item1);
            Act(11 + i, -8, 1);
            // Right after planting, index 1 is the seed sprite, e.g. "CornSeeds" on tile 12.
            Assert.Equal(seeds[i].Item2, Sprites(11 + i, -8)[1]);
        }

        Run("wait 400");
        for (var i = 0; i < seeds.Length; i++)
        {
            // After 400 s each tile has left its seed sprite but still shows its crop, e.g. a name
            // that starts with "Carrots".
            Assert.NotEqual(seeds[i].Item2, Sprites(11 + i, -8)[1]);
            Assert.StartsWith(seeds[i].Item3, Sprites(11 + i, -8)[1]);
        }
    }

    [Fact]
    public void BucketFillsAtTheLakeAndTheWellAndWateringCostsTenPercent()
    {
        Inventory.Add("Bucket", 2);
        Walk(5, -4, 7);
        Inventory.Equip("Bucket");
        Act(5, -4, 1.3f);
        // Filling takes a moment: the act alone leaves no water, and 0.4 s more completes it.
        Assert.Equal(0, Stack("Bucket of Water"));
        Run("wait 0.4");
        Assert.Equal("Inventory/5: selected, Bucket of Water, \"100%\"", Line("Inventory/5"));

        Walk(17, -17, 18.5f);
        Inventory.Equip("Bucket");
        Act(17, -17, 3.8f);
        // At the well only one of the two buckets has been used up when the act returns; the
        // second fills during the next 0.4 s.
        Assert.Equal(1, Stack("Bucket"));
        Run("wait 0.4");
        Assert.Equal(0, Stack("Bucket"));
        Assert.Equal("Inventory/5: Bucket of Water, \"100%\"", Line("Inventory/5"));

        Run("key Alpha1");
        Act(16, -17, 2.5f);
        Run("key Alpha3");
        Act(16, -17, 1);
        Inventory.Equip("Bucket of Water");
        Act(16, -17, 2.5f);
        // Watering the fresh carrot seed takes one tenth of the water: 100% becomes 90%.
        Assert.Equal("Inventory/4: selected, Bucket of Water, \"90%\"", Line("Inventory/4"));
    }

    [Fact]
    public void SytheHarvestsRipeWheatAndCornAndRipeVegetablesArePickedByHand()
    {
        var crops = new[] { ("Wheat Seeds", "Wheat"), ("Corn Seeds", "Corn"), ("Carrot Seeds", "Carrot"), ("Tomato Seeds", "Tomato"), ("Potato Seeds", "Potato") };
        foreach (var crop in crops) Inventory.Add(crop.Item1, 1);
        Inventory.Add("Bucket of Water", 1);
        for (var i = 0; i < crops.Length; i++)
        {
            Inventory.Equip("Hoe");
            Act(11 + i, -8, 2.5f);
            Inventory.Equip(crops[i].Item1);
            Act(11 + i, -8, 1);
            Inventory.Equip("Bucket of Water");
            // Every crop is watered once, so the bucket drops ten points per crop.
            Act(11 + i, -8, 2.5f);
        }

        Run("wait 480", "key Alpha4");
        Act(15, -8, 5.1f);
        Run("key Alpha2");
        for (var i = 0; i < crops.Length; i++)
        {
            // The first tile, wheat, gets a longer act (8) than the four others (4).
            Act(11 + i, -8, i == 0 ? 8 : 4);
            // Each harvest gives one or two of the crop, and the tile stays tilled with no fully
            // grown ("...Max") sprite left.
            Assert.InRange(Stack(crops[i].Item2), 1, 2);
            Assert.Equal("TilledSoil", Sprites(11 + i, -8)[0]);
            Assert.DoesNotContain(Sprites(11 + i, -8), sprite => sprite.EndsWith("Max"));
        }
        Assert.Equal(96, Stack("Sythe"));
    }

    [Fact]
    public void SpadeDigsTilledSoilBackToGrassWithItsCrop()
    {
        Inventory.Add("Spade", 1);
        Inventory.Add("Bucket of Water", 1);
        Run("key Alpha1");
        Act(11, -8, 2.5f);
        Run("key Alpha3");
        Act(11, -8, 1);
        Inventory.Equip("Bucket of Water");
        Act(11, -8, 2.5f);
        Inventory.Equip("Spade");
        Act(11, -8, 2);
        Assert.Equal("Grass", Sprites(11, -8)[0]);
        Assert.DoesNotContain("CarrotSeeds", Sprites(11, -8));
        // Digging wears the spade from 100% to 95% and removes the carrot seed with the soil.
        Assert.Equal(95, Stack("Spade"));

        // The crop planted next starts unwatered.
        Inventory.Equip("Hoe");
        Act(11, -8, 2.5f);
        Inventory.Equip("Carrot Seeds");
        Act(11, -8, 1);
        Inventory.Equip("Bucket of Water");
        Act(11, -8, 2.5f);
        // The bucket went 100 to 90 on the first crop and 90 to 80 here; watering the replanted
        // seed still took water, because the new crop starts unwatered.
        Assert.Equal(80, Stack("Bucket of Water"));
    }

    [Fact]
    public void CornishWallIsBuiltOnGrassAndThePicaxeRemovesIt()
    {
        Inventory.Add("Cornish Wall", 1);
        Inventory.Add("Picaxe", 1);
        Inventory.Equip("Cornish Wall");
        Act(11, -8, 2.5f);
        Assert.Contains("Wall", Sprites(11, -8));
        Assert.Equal(0, Stack("Cornish Wall"));

        Inventory.Equip("Picaxe");
        Act(11, -8, 1.5f);
        Assert.DoesNotContain("Wall", Sprites(11, -8));
        // Breaking the wall wears the picaxe from 100% to 98%.
        Assert.Equal(98, Stack("Picaxe"));
    }

    [Fact]
    public void ActingOnTheLoweredFlagRaisesItAndOnTheRaisedFlagLowersIt()
    {
        // Raising the lowered flag needs a longer act (8) than lowering it again (2.5).
        Act(16, -5, 8);
        Assert.StartsWith("Flag", Sprites(16, -5)[1]);
        Act(16, -5, 2.5f);
        Assert.Equal("DemastedFlag", Sprites(16, -5)[1]);
    }

    [Fact]
    public void FishingAtTheLakeUsesAWormAndWearsTheRodUntilAFishBites()
    {
        Inventory.Add("Fishing Rod", 1);
        Inventory.Add("Worms", 20);
        Inventory.Equip("Fishing Rod");
        Walk(5, -4, 7);
        var casts = 0;
        // Casts go on until any of the three fish is caught; every cast must have used one worm
        // and two percent of the rod. For example, after 3 casts there are 17 worms and the rod
        // shows 94.
        while (new[] { "Clown Fish", "Salmon", "Tuna" }.All(fish => Stack(fish) == 0))
        {
            Act(5, -4, 10.1f);
            casts++;
            Assert.Equal(20 - casts, Stack("Worms"));
            Assert.Equal(100 - 2 * casts, Stack("Fishing Rod"));
        }
    }

    [Fact]
    public void AnimalsArePlacedOnGrassThenRestWanderInsideTheMapAndBlink()
    {
        var animals = new[] { "Sheep", "Cow", "Chicken" };
        for (var i = 0; i < animals.Length; i++)
        {
            Inventory.Add(animals[i], 1);
            Inventory.Equip(animals[i]);
            // The first placement also walks the farmer over to the left edge, hence its longer
            // act; the next two tiles, two apart, are close by.
            Act(0, -14 - 2 * i, i == 0 ? 12.5f : 2.5f);
            // A placed animal sits exactly on the tile centre, at z = -1.
            Assert.Equal(new Vector3(0, -14 - 2 * i, -1), Where(animals[i] + "(Clone)"));
            Assert.Equal(0, Stack(animals[i]));
        }

        // Placed on the left edge, they keep trying to step off the farm, whose edge is half a
        // tile outside the outer tiles.
        var placed = animals.Select(animal => GameObject.Find(animal + "(Clone)")).ToArray();
        var seen = animals.Select(_ => new HashSet<string>()).ToArray();
        var farthest = new float[animals.Length];
        // This runs 600 / Program.FrameTime steps, each a 0.02-second wait.
        for (var frame = 0; frame < 600 / Program.FrameTime; frame++)
        {
            Run("wait 0.02");
            for (var i = 0; i < animals.Length; i++)
            {
                var animal = placed[i];
                // Tile 0 reaches from x = -0.5 to 0.5 and tile 19 from 18.5 to 19.5, hence the
                // bounds in x and, mirrored, in y.
                Assert.InRange(animal.transform.position.x, -0.5f, 19.5f);
                Assert.InRange(animal.transform.position.y, -19.5f, 0.5f);
                farthest[i] = System.Math.Max(farthest[i], Vector2.Distance(animal.transform.position, new Vector2(0, -14 - 2 * i)));
                seen[i].Add(animal.GetComponent<SpriteRenderer>().sprite.name);
            }
        }
        for (var i = 0; i < animals.Length; i++)
        {
            Assert.True(farthest[i] >= 1);
            // Superset checks only that every sprite seen is the animal or one of its three blink
            // frames; not every frame has to appear.
            Assert.Superset(new HashSet<string> { animals[i], animals[i] + " Blink 1", animals[i] + " Blink 2", animals[i] + " Blink 3" }, seen[i]);
        }
    }

    /// <summary>
    /// Ring yields the eight neighbours of a tile, going round it; Ring(5, -12) starts at (4, -13)
    /// and ends at (4, -12).
    /// </summary>
    static IEnumerable<(float x, float y)> Ring(float x, float y) =>
        new[] { (-1, -1), (0, -1), (1, -1), (1, 0), (1, 1), (0, 1), (-1, 1), (-1, 0) }.Select(d => (x + d.Item1, y + d.Item2));

    [Fact]
    public void AnAnimalTramplesOnlyWheatAndGoesHomeFromAWall()
    {
        Inventory.Add("Cornish Wall", 8);
        Inventory.Add("Wheat Seeds", 4);
        Inventory.Add("Sheep", 2);
        Walk(5, -12, 8);
        Inventory.Equip("Cornish Wall");
        // Eight walls surround (5, -12) as a pen for the second sheep.
        foreach (var (x, y) in Ring(5, -12)) Act(x, y, 2.5f);
        Walk(14, -12, 10);
        Run("key Alpha1");
        foreach (var (x, y) in Ring(14, -12)) Act(x, y, 2.5f);
        foreach (var (x, y) in Ring(14, -12))
        {
            // The four edge tiles, which share x or y with the centre, get the four wheat seeds;
            // the four corners get carrot seeds from the starting stack.
            Inventory.Equip(x == 14 || y == -12 ? "Wheat Seeds" : "Carrot Seeds");
            Act(x, y, 2);
        }
        Inventory.Equip("Sheep");
        Act(14, -12, 2);
        var trampler = GameObject.Find("Sheep(Clone)");
        Walk(5, -12, 10);
        Inventory.Equip("Sheep");
        Act(5, -12, 1);

        Run("wait 60");
        // The tag finds both sheep, and the penned one is whichever is not the trampler.
        var penned = GameObject.FindGameObjectsWithTag("Sheep").Single(sheep => sheep != trampler).transform;
        Assert.Equal(5, penned.position.x, 0.5);
        Assert.Equal(-12, penned.position.y, 0.5);
        // All four carrot corners still carry a carrot sprite, while at least one wheat tile has
        // lost its seed to the trampler.
        foreach (var (x, y) in Ring(14, -12).Where(t => t.x != 14 && t.y != -12)) Assert.Contains(Sprites(x, y), s => s.StartsWith("Carrot"));
        Assert.Contains(Ring(14, -12).Where(t => t.x == 14 || t.y == -12), t => !Sprites(t.x, t.y).Contains("WheatSeeds"));

        // Its walks home end on the same point, so it never comes to rest inside a wall.
        Run("wait 840");
        // After 840 s more the penned sheep is still within half a tile of the pen centre.
        Assert.Equal(5, penned.position.x, 0.5);
        Assert.Equal(-12, penned.position.y, 0.5);
    }

    [Fact]
    public void ShearsTakeOneOrTwoWoolAndTheSheepRegrows()
    {
        Inventory.Add("Sheep", 1);
        Inventory.Add("Shears", 1);
        Inventory.Equip("Sheep");
        Act(10, -8, 1);
        var sheep = GameObject.Find("Sheep(Clone)").GetComponent<SpriteRenderer>();
        Inventory.Equip("Shears");
        Act(10, -8, 5.5f);
        // Shearing gives one or two wool and wears the shears from 100% to 90%.
        Assert.InRange(Stack("Wool"), 1, 2);
        Assert.Equal(90, Stack("Shears"));
        Assert.StartsWith("Shorn Sheep", sheep.sprite.name);

        Run("wait 61");
        Assert.DoesNotContain("Shorn", sheep.sprite.name);
    }

    static void PointAt(string name)
    {
        var at = Where(name);
        // Pointing off the map first makes each call a fresh point, so pointing at the same cow
        // twice still reads its current description.
        Run("mouse -50 50", $"mouse {at.x} {at.y}");
    }

    [Fact]
    public void BucketMilksACowWithMilkAndTheCowRefillsLater()
    {
        Inventory.Add("Cow", 1);
        Inventory.Add("Bucket", 1);
        Inventory.Equip("Cow");
        Act(10, -8, 1);
        Inventory.Equip("Bucket");
        Act(10, -8, 5.5f);
        // The bucket of milk replaces the used bucket in slot 4 and stays selected.
        Assert.Equal("Inventory/4: selected, Bucket of Milk, \"1\"", Line("Inventory/4"));
        Assert.Equal(0, Stack("Bucket"));
        PointAt("Cow(Clone)");
        Assert.Equal("Tile Description: \"Currently constructing milk in its udders.\"", Line("Tile Description"));

        Run("wait 61");
        PointAt("Cow(Clone)");
        Assert.Equal("Tile Description: \"Ready to be milked (requires a bucket)!\"", Line("Tile Description"));
    }

    [Fact]
    public void ButchersKnifeTurnsEachAnimalIntoMeat()
    {
        Inventory.Add("Butcher's Knife", 1);
        foreach (var (animal, meat) in new[] { ("Sheep", "Lamb Chop"), ("Cow", "Beef"), ("Chicken", "Chicken Drumstick") })
        {
            Inventory.Add(animal, 1);
            Inventory.Equip(animal);
            Act(10, -8, 1);
            Inventory.Equip("Butcher's Knife");
            Act(10, -8, 2.5f);
            // Each animal gives one to three of its meat and is gone from the scene afterwards.
            Assert.InRange(Stack(meat), 1, 3);
            Assert.Null(GameObject.Find(animal + "(Clone)"));
        }
    }

    [Fact]
    public void ChickensLayEggsAndActingOnAnEggPicksItUp()
    {
        Inventory.Add("Chicken", 1);
        Inventory.Equip("Chicken");
        Act(10, -8, 1);
        // The helper waits until an egg object appears, with 61 passed as its second argument.
        WaitUntil(() => GameObject.Find("Egg(Clone)"), 61);
        var egg = Where("Egg(Clone)");
        // Act is called here without its third argument.
        Act(egg.x, egg.y);
        WaitUntil(() => Stack("Egg") == 1, 15);
        Assert.Null(GameObject.Find("Egg(Clone)"));
    }

    [Fact]
    public void WindmillBakesTheFirstWheatStackIntoBreadAndItsBladesTurn()
    {
        var turned = GameObject.Find("Blades").transform.eulerAngles.z;
        Inventory.Add("Wheat", 3);
        Act(21, -6, 11.2f + 4.6f);
        Assert.Equal("Inventory/4: Loaf of Bread, \"3\"", Line("Inventory/4"));
        Assert.Equal(0, Stack("Wheat"));
        // The blades have turned by more than ten degrees while the bread was made.
        Assert.True(GameObject.Find("Blades").transform.eulerAngles.z > turned + 10);

        Run("key Alpha5");
        // The held loaf is drawn at the same (0.3, -0.1) offset as held items earlier, at order 16
        // and scale 0.7.
        Assert.Contains("Loaf of Bread (order 16, scale 0.7)", Look(21.3f, -6.1f));
    }

    [Fact]
    public void CheeseVatTurnsABucketOfMilkIntoCheeseAndGivesTheBucketBack()
    {
        Inventory.Add("Bucket of Milk", 1);
        Act(21, -9, 11.1f + 5.1f);
        Assert.Equal(0, Stack("Bucket of Milk"));
        Assert.Equal(1, Stack("Cheese"));
        // The cheese vat takes the milk and hands back an empty bucket.
        Assert.Equal(1, Stack("Bucket"));
    }

    [Fact]
    public void ShopWindowBuysSellsDescribesAndClosesGivingTheWorldItsClicksBack()
    {
        Inventory.Add("Potato", 2);
        Act(7, 2, 11);
        Assert.Equal("Shop Title: \"Seed Shop\"", Line("Shop Title"));
        Run("button Buy/2");
        // Buy/2 costs two coins (10 to 8) and adds one carrot seed (9 to 10).
        Assert.Equal("Coins: \"8 coins\"", Line("Coins"));
        Assert.Equal(10, Stack("Carrot Seeds"));
        // Selling one potato earns four coins (8 to 12).
        Run("button Sell/4");
        Assert.Equal("Coins: \"12 coins\"", Line("Coins"));
        Assert.Equal(1, Stack("Potato"));

        Run("hover Buy/0");
        Assert.Equal("Item Title: \"Wheat Seeds\"", Line("Item Title"));
        Run("unhover");

        Run("button Close");
        Assert.Null(Line("Shop Title"));
        Walk(7, 0, 2.5f);
        // After Close the world takes clicks again: a walk to (7, 0) reaches y = 0.
        Assert.Equal(0, Where("Farmer").y, 0.05);
    }

    [Fact]
    public void ShiftMGivesAHundredCoins()
    {
        Run("key M");
        // M alone leaves the purse at 10 coins; only with Shift held does it add 100.
        Assert.Equal("Coins: \"10 coins\"", Line("Coins"));
        Run("hold LeftShift", "key M", "release LeftShift");
        Assert.Equal("Coins: \"110 coins\"", Line("Coins"));
    }

    [Fact]
    public void HungerFallsTurnsRedSlowsTheFarmerAndACornishPastyFillsIt()
    {
        Run("wait 370");
        Assert.Equal("Hunger Bar: 26%", Line("Hunger Bar"));
        Run("wait 130");
        Assert.Equal("Hunger Bar: 0%, red", Line("Hunger Bar"));
        Walk(10, -9, 1);
        // Hungry, the farmer covers only 0.3 of a tile toward (10, -9) in one unit of act time.
        Assert.Equal(-8.3, Where("Farmer").y, 0.05);

        Run("wait 3", "key Alpha4");
        Act(10, -9, 5.1f);
        Assert.Equal("Hunger Bar: 100%", Line("Hunger Bar"));
        Assert.Equal(0, Stack("Cornish Pasty"));
        // Fed, the same one-unit walk toward (10, -13) covers two tiles, from -8 to -10.
        Walk(10, -13, 1);
        Assert.Equal(-10, Where("Farmer").y, 0.05);
    }

    [Fact]
    public void WinterFillsTheColdBarSnowsThenThawsAndStartsAgain()
    {
        Run("key Alpha1");
        Act(11, -8, 2.5f);
        Run("key Alpha3");
        Act(11, -8, 1);
        Run("wait 470");
        Assert.Equal("Cold Bar: 79%", Line("Cold Bar"));
        Run("wait 10");
        // The cold bar turns red once it passes 80%: 79% is plain, 81% is red.
        Assert.Equal("Cold Bar: 81%, red", Line("Cold Bar"));
        Run("wait 90");
        Assert.Null(GameObject.Find("Snowflake"));
        Run("wait 10");
        // Snowflakes appear only between 570 s and 580 s of this test.
        Assert.NotNull(GameObject.Find("Snowflake"));

        Run("wait 20");
        Assert.Equal("Snow", Sprites(0, 0)[0]);
        // Tilled ground has its own winter sprite, which goes back to TilledSoil at the thaw.
        Assert.Equal("TilledSnow", Sprites(11, -8)[0]);
        Run("wait 10");
        Assert.Equal("Grass", Sprites(0, 0)[0]);
        Assert.Equal("TilledSoil", Sprites(11, -8)[0]);
        Assert.NotNull(GameObject.Find("Snowflake"));
        Run("wait 10");
        Assert.Null(GameObject.Find("Snowflake"));
        // A single-digit reading shows the cold bar has started over after the thaw.
        Assert.Matches(@"^Cold Bar: \d%$", Line("Cold Bar"));
    }

    [Fact]
    public void EscapeReturnsToTheMenu()
    {
        Run("key Escape");
        Assert.Equal("Play: \"Play\"", Line("Play"));
        // The player loop loads a requested scene at the end of the frame, so the menu is up and
        // the farmer gone once the key command returns.
        Assert.Null(GameObject.Find("Farmer"));
    }
}
