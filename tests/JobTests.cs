// One test a job of the player's (see the README), each through the start's own scenes.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Image = UnityEngine.UI.Image;

/// <summary>
/// Every test opens its scene through Play, which clears Game.Log first; Play also turns off
/// parallel test runs for the assembly, which matters because all tests share the static Engine,
/// Time.timeScale and Game.Log.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuLoadsEachLevelRefusesAnUnknownOneAndQuits()
    {
        Play.Open("MainMenu");
        // Level1 and Level2 are each reached from a freshly opened menu, since the first press
        // leaves MainMenu behind.
        Assert.True(Game.Press("Level1"));
        Assert.Equal("Level1", Engine.ActiveScene);
        Play.Open("MainMenu");
        Game.Press("Level2");
        Assert.Equal("Level2", Engine.ActiveScene);

        Play.Open("MainMenu");
        // Button here is not the UI stub's class, as only Image is imported from UnityEngine.UI;
        // ToGameLevel is called directly with an ID that has no level, and the short wait gives
        // any load it starts time to happen before the scene is checked.
        Play.Get<Button>("Menu").ToGameLevel(7);
        Game.Wait(0.1f);
        Assert.Contains("Error: Unknown level ID: 7", Game.Log);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        // The stub's Application.Quit only sets Engine.QuitRequested, so the flag is the one thing
        // to check and the menu stays loaded.
        Game.Press("Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TutorialFreezesALevelUntilClosedAndPagesThroughItsImages()
    {
        // Play.Open rather than Play.Level keeps the tutorial up; AssertOpen checks both that the
        // panel exists and that Time.timeScale is 0 while it does.
        Play.Open("Level1");
        Play.AssertOpen("TutorialPanel", true);
        Game.Press("Close");
        Play.AssertOpen("TutorialPanel", false);

        Play.Open("MainMenu");
        Game.Press("HowToPlay");
        Play.AssertOpen("HowToPlayPanel", true);
        // The panel's own Image shows the page; the test expects three pages, with Back absent on
        // the first and Next absent on the last, checked by Find giving null.
        var display = Play.Get<Image>("HowToPlayPanel");
        Assert.Null(Play.Find("Back"));
        Game.Press("Next");
        Assert.Equal("TutorialImages2", display.sprite.name);
        Assert.NotNull(Play.Find("Back"));
        Game.Press("Next");
        Assert.Equal("TutorialImages3", display.sprite.name);
        Assert.Null(Play.Find("Next"));
        Game.Press("Back");
        Assert.Equal("TutorialImages2", display.sprite.name);
        Game.Press("Close");
        Play.AssertOpen("HowToPlayPanel", false);
    }

    [Fact]
    public void CatsArriveEveryIntervalUntilAllHaveCome()
    {
        Play.Level();
        // The delay is raised on the prefab, so every cat spawned from it keeps it and none turns
        // berserk within the roughly 32 s this test runs.
        Play.CatPrefab.beserkCat.timeUntilBeserk = 1000;
        var cats = Play.Find("Cats").transform;
        // The first cat is expected between 7.9 s and 8.1 s, at 7 units left or right of the
        // centre, with a spawn sound logged.
        Game.Wait(7.9f);
        Assert.Equal(0, cats.childCount);
        Game.Wait(0.2f);
        Assert.Equal(1, cats.childCount);
        Assert.Equal(7, System.Math.Abs(cats.GetChild(0).position.x));
        Assert.Contains(Game.Log, line => line.StartsWith("Sound: spawnSounds"));
        // This runs to about 32 s in all; the count of 3 matches the target in the 0/3 text, and
        // none of the three has been fed.
        Game.Wait(24);
        Assert.Equal(3, cats.childCount);
        Assert.Equal("0/3", Play.Get<TextMeshProUGUI>("CatsFed").text);
    }

    [Fact]
    public void HungryCatsIdleWhileTheirBarsDrain()
    {
        Play.Level();
        // NextCat sets the prefab's random range to the single value 40, so the cat starts with
        // both needs at 40; with no bowl filled, 4 s later both bars are expected near 0.3 and the
        // cat still idling where it stood.
        var cat = Play.NextCat(40);
        var start = cat.transform.position;
        Game.Wait(4);
        Assert.True(cat.catAnimator.GetBool("Idle"));
        Assert.Equal(start, cat.transform.position);
        Assert.InRange(cat.hungerAndthirst.hungerImage.fillAmount, 0.29f, 0.31f);
        Assert.InRange(cat.hungerAndthirst.thirstImage.fillAmount, 0.29f, 0.31f);
    }

    [Fact]
    public void FoodAndWaterFillEmptyBowlsAndCallTheWaitingCat()
    {
        Play.Level();
        var cat = Play.NextCat(40);
        // Filling a bowl while a hungry cat waits is expected to send that cat to it and mark its
        // place as secured.
        Play.Fill("Food", "FoodBowl");
        var bowl = Play.Find("FoodBowl");
        Assert.Equal("filledFoodBowl", bowl.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("filledFoodBowls", bowl.tag);
        Assert.True(cat.destination == bowl.transform && cat.LocationSecured);

        // The used bag stays half a unit above the filled bowl while it animates; a click on the
        // second bowl meanwhile neither fills it nor moves the bag.
        var bag = Play.Find("FoodBag(Clone)");
        Assert.True(bag.GetComponent<Animator>().GetBool("AnimActive"));
        Play.ClickOn(Play.Find("FoodBowl (1)"));
        Assert.Equal("FoodBowl", Play.Find("FoodBowl (1)").tag);
        Assert.Equal(bowl.transform.position + Vector3.up / 2, bag.transform.position);
        // After 1.6 s the used bag is gone and a fresh one is held; a click at (10, -10) is then
        // expected to remove the held bag.
        Game.Wait(1.6f);
        // Compared with == rather than Assert.Null, so any equality operator the class defines for
        // destroyed objects applies; Assert.Null would test only the bare reference.
        Assert.True(bag == null);
        var fresh = Play.Find("FoodBag(Clone)");
        Assert.NotNull(fresh);
        Game.Click(10, -10);
        Assert.True(fresh == null);

        Play.Fill("Water", "WaterBowl (1)");
        Assert.Equal("filledWaterBowls", Play.Find("WaterBowl (1)").tag);
        Assert.Equal("filledWaterBowl", Play.Find("WaterBowl (1)").GetComponent<SpriteRenderer>().sprite.name);
        // Food is pressed while the bottle just used is still placed; after 1.6 s exactly one bag
        // or bottle is expected, and it is the held bag, so the bottle going away hands out no
        // second item.
        Game.Press("Food");
        Game.Wait(1.6f);
        Assert.Single(Engine.ActiveObjects(), o => o.name == "FoodBag(Clone)" || o.name == "WaterBottle(Clone)");
        Assert.Equal("FoodBag(Clone)", Play.Get<ItemBar>("ItemBar").selectedItem.name);
    }

    [Fact]
    public void NewBowlsStayWhereClickedAndCanBeFilled()
    {
        Play.Level();
        // Each new bowl is held until the next click puts it down; the clicks at (0, -3) and (5,
        // -3) are where the bowls are expected to stay after being filled, with a single FoodBowl
        // copy in the scene.
        Game.Press("NewFoodBowl");
        var foodBowl = Play.Find("FoodBowl(Clone)");
        Game.Click(0, -3);
        Game.Press("NewWaterBowl");
        var waterBowl = Play.Find("WaterBowl(Clone)");
        Game.Click(5, -3);
        Play.Fill("Food", "FoodBowl(Clone)");
        Play.Fill("Water", "WaterBowl(Clone)");

        Assert.Equal(new Vector3(0, -3), foodBowl.transform.position);
        Assert.Equal(new Vector3(5, -3), waterBowl.transform.position);
        Assert.Equal("filledFoodBowls", foodBowl.tag);
        Assert.Equal("filledWaterBowls", waterBowl.tag);
        Assert.Single(Engine.ActiveObjects(), o => o.name == "FoodBowl(Clone)");
    }

    [Fact]
    public void AnotherItemSwapsTheHeldOneTheSameRepeatsItAndTrashDropsIt()
    {
        Play.Level();
        var itemBar = Play.Get<ItemBar>("ItemBar");
        // Pressing another item destroys the held one; pressing the same item again also replaces
        // it with a new copy, so the earlier bottle is gone too.
        Game.Press("Food");
        var bag = itemBar.selectedItem;
        Game.Press("Water");
        Assert.True(bag == null);
        var bottle = itemBar.selectedItem;
        Assert.Equal("WaterBottle(Clone)", bottle.name);
        Game.Press("Water");
        Assert.True(bottle == null);
        Assert.Equal("WaterBottle(Clone)", itemBar.selectedItem.name);
        // Trash is expected to drop even a held new bowl; the last check skips cat copies, which
        // are clones as well.
        Game.Press("NewFoodBowl");
        Game.Press("Trash");
        Assert.True(itemBar.selectedItem == null);
        Assert.DoesNotContain(Engine.ActiveObjects(), o => o.name.EndsWith("(Clone)") && o.GetComponent<CatMovement>() == null);
    }

    [Fact]
    public void ACatEatsAtTheNearestBowlDrinksAndLeaves()
    {
        Play.Level();
        // With Odds at 0 the emptied bowl is expected back on layer 0; the winning test sets 1 and
        // expects a contaminated bowl.
        Play.CatPrefab.Odds = 0;
        Play.Fill("Food", "FoodBowl");
        Play.Fill("Food", "FoodBowl (1)");
        var cat = Play.NextCat(40);
        // Both bowls are filled before the cat comes, and the test takes FoodBowl as the near one
        // for a cat at negative x, such as -7, and FoodBowl (1) for one at 7.
        var near = Play.Find(cat.transform.position.x < 0 ? "FoodBowl" : "FoodBowl (1)");
        Assert.True(cat.destination == near.transform);
        Play.Until(() => cat.catAnimator.GetBool("Eating"), 10);
        Play.Until(() => cat.hasCatAte, 10);
        // Eating is expected to top hunger up to a full bar and return the bowl to its empty
        // sprite.
        Assert.Equal(1, cat.hungerAndthirst.hungerImage.fillAmount);
        Assert.Equal(0, near.layer);
        Assert.Equal("FoodBowl", near.GetComponent<SpriteRenderer>().sprite.name);

        Play.Fill("Water", "WaterBowl");
        Play.Until(() => cat.hasCatDrank, 15);
        // Either water sprite is accepted, so a bowl left half full still passes.
        Assert.Contains(Play.Find("WaterBowl").GetComponent<SpriteRenderer>().sprite.name, new[] { "HalfWaterBowl", "WaterBowl" });
        Play.Until(() => cat == null, 15);
        // The cat leaving counts as fed: 1 of the 3 cats.
        Assert.Equal("1/3", Play.Get<TextMeshProUGUI>("CatsFed").text);
    }

    [Fact]
    public void AFedCatOnItsWayLeavesPoop()
    {
        Play.Level();
        // randomInterval is 0 here and 1000 in the winning test; with it at 0, poop is expected
        // within 20 s of filling both bowls.
        Play.CatPrefab.randomInterval = 0;
        var cat = Play.NextCat(40);
        Play.Fill("Water", "WaterBowl");
        Play.Fill("Food", "FoodBowl");
        Play.Until(() => Play.Find("Poop(Clone)") != null, 20);
        Assert.True(cat.hasCatAte);
        Assert.Equal(Play.Contamination, Play.Find("Poop(Clone)").layer);
    }

    [Fact]
    public void FilledWaterTurnsStagnant()
    {
        Play.Level();
        // A long interval keeps cats from coming, so only the filled bowl changes.
        Play.Spawner.interval = 1000;
        Play.Fill("Water", "WaterBowl");
        var bowl = Play.Find("WaterBowl");
        // Counting from the click that filled it, the bowl is expected still clean after 29 s and
        // stagnant by 30.5 s.
        Game.Wait(29);
        Assert.Equal(0, bowl.layer);
        Game.Wait(1.5f);
        Assert.Equal(Play.Contamination, bowl.layer);
        Assert.Equal("stagnentWater", bowl.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void CleanlinessDropsForEachMessAndRecoversWhenOneIsCleaned()
    {
        Play.Level();
        Play.Spawner.interval = 1000;
        var bar = Play.Get<Image>("CleanlinessBar");
        Play.Fill("Water", "WaterBowl");
        Play.Fill("Water", "WaterBowl (1)");
        // Both bowls turn stagnant within 31 s; the expected fills fit 0.3 per mess: 1 - 2 × 0.3 =
        // 0.4, and 0.7 once one bowl is cleaned.
        Game.Wait(31);
        Assert.InRange(bar.fillAmount, 0.39f, 0.41f);
        Play.Clean("WaterTool", Play.Find("WaterBowl"));
        Assert.InRange(bar.fillAmount, 0.69f, 0.71f);

        // Four poops at x = -7, -5, -3 and -1, plus the bowl left stagnant, make five messes, and
        // 1 - 5 × 0.3 is below zero, so the bar is expected at 0 once a frame has run.
        var poops = new GameObject[4];
        for (int i = 0; i < poops.Length; i++)
            poops[i] = Object.Instantiate(Play.CatPrefab.contamination, new Vector3(2 * i - 7, -3), Quaternion.identity);
        Engine.Frame();
        Assert.Equal(0, bar.fillAmount);
        // Cleaning the poops leaves only the stagnant bowl, so the bar returns to 0.7 and
        // everythingIsClean stays false.
        foreach (var poop in poops) Play.Clean("PoopTool", poop);
        Assert.InRange(bar.fillAmount, 0.69f, 0.71f);
        Assert.False(Play.Get<CleanlinessBar>("CleanlinessBar").everythingIsClean);
    }

    [Fact]
    public void EachToolCleansItsOwnKindOfMess()
    {
        Play.Level();
        Play.Spawner.interval = 1000;
        var tool = Play.Get<Cleaning>("CleaningTool");
        var foodBowl = Play.Find("FoodBowl");
        // Putting the bowl on the Contamination layer by hand makes it a mess without waiting; the
        // tool armed from the button cleans it, leaves a broom behind and disarms.
        foodBowl.layer = Play.Contamination;
        Game.Press("CleaningTool");
        Assert.True(tool.CleaningToolSelected);
        Play.ClickOn(foodBowl);
        Assert.Equal(0, foodBowl.layer);
        Assert.Equal("FoodBowl", foodBowl.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(Play.Find("Broom(Clone)"));
        Assert.False(tool.CleaningToolSelected);

        var poop = Object.Instantiate(Play.CatPrefab.contamination, new Vector3(0, -3), Quaternion.identity);
        // Picking a tool from the opened tool bar puts it in the slot already armed, as ID 1 with
        // its own sprite; the poop is then destroyed and a poop broom left.
        Game.Press("MoreTools");
        Game.Press("PoopTool");
        Assert.Equal(1, tool.ActiveToolID);
        Assert.True(tool.CleaningToolSelected);
        Assert.Equal("PoopTool", Play.Get<Image>("CleaningTool").sprite.name);
        Play.ClickOn(poop);
        Assert.True(poop == null);
        Assert.NotNull(Play.Find("BroomPoop(Clone)"));

        // The water bowl also gets the filled tag by hand; the water tool is expected to reset
        // layer, tag and sprite together.
        var water = Play.Find("WaterBowl");
        water.layer = Play.Contamination;
        water.tag = "filledWaterBowls";
        Play.Clean("WaterTool", water);
        Assert.Equal(0, water.layer);
        Assert.Equal("WaterBowl", water.tag);
        Assert.Equal("WaterBowl", water.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void AStarvedCatTurnsOnPeopleTakesTheNextOneAndLosesTheLevel()
    {
        Play.Level();
        Play.Spawner.numOfCatsToFeed = 1;
        // With both needs starting at 20 and no bowl filled, the cat is expected to turn berserk
        // within 30 s and head for a person.
        var cat = Play.NextCat(20);
        Play.Until(() => cat.beserkCat.isBeserk, 30);
        Assert.Equal("beserkCat", cat.GetComponent<SpriteRenderer>().sprite.name);
        var first = cat.destination.gameObject;
        Assert.Equal("Person", first.tag);
        // 0.6 s later the game still runs, so the first person has not ended it yet.
        Game.Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        // Destroying the target clears the cat's destination by the next frame and another person
        // is taken within 10 s; reaching one is expected to stop time and show the lose screen.
        Object.Destroy(first);
        Engine.Frame();
        Assert.True(cat.destination == null);
        Play.Until(() => cat.destination != null, 10);
        Assert.Equal("Person", cat.destination.tag);
        Play.Until(() => Time.timeScale == 0, 30);
        Assert.Contains("Collision with person: Game Over", Game.Log);
        Assert.True(Play.Get<WinOrLose>("Ui").GameLoseScreen.activeSelf);
    }

    [Fact]
    public void PeopleWalkFromOneStreetPointToTheOtherAndLeave()
    {
        Play.Level();
        Play.Spawner.interval = 1000;
        // With cats held back, a person is expected by 6.1 s, starting 12 units left or right and
        // heading for the mirrored point.
        Game.Wait(6.1f);
        var person = Play.Get<PersonMovement>("Person(Clone)");
        float from = person.currentSpawn.position.x;
        Assert.Equal(12, System.Math.Abs(from));
        Assert.Equal(-from, person.destination.position.x);
        // The checks fit a walk of 24 units taking about 12 s: near the middle 6 s later, gone 6.5
        // s after that, with another person already out.
        Game.Wait(6);
        Assert.InRange(person.transform.position.x, -1.5f, 1.5f);
        Game.Wait(6.5f);
        Assert.True(person == null);
        Assert.NotNull(Play.Find("Person(Clone)"));
    }

    [Fact]
    public void TheClockStandsStillWhileFrozenThenFillsTurnsAndEndsTheLevel()
    {
        // Play.Open keeps the tutorial open, so 5 s of waiting must not move the clock.
        Play.Open("Level1");
        Play.Spawner.interval = 1000;
        var clock = Play.Get<Clock>("Clock");
        float before = clock.timerImage.fillAmount;
        Game.Wait(5);
        Assert.Equal(before, clock.timerImage.fillAmount);
        Game.Press("Close");
        // After 60 s of running time the clock is expected half full with its handle turned 180
        // degrees, which fits a 120-s level; 61 s more passes that end.
        Game.Wait(60);
        Assert.InRange(clock.timerImage.fillAmount, 0.49f, 0.51f);
        Assert.InRange(clock.clockHandle.rotation.eulerAngles.z, -181f, -179f);
        Game.Wait(61);
        Assert.Contains("Time's up!", Game.Log);
        Assert.True(Play.Get<WinOrLose>("Ui").GameLoseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FeedingEveryCatAndCleaningUpWinsTheLevel()
    {
        Play.Level();
        Play.Spawner.numOfCatsToFeed = 1;
        Play.CatPrefab.Odds = 1;
        Play.CatPrefab.randomInterval = 1000;
        var cat = Play.NextCat(40);
        // The settings make the emptied food bowl the mess to clean: it is expected to show the
        // contaminated sprite once the cat has gone.
        Play.Fill("Food", "FoodBowl");
        Play.Fill("Water", "WaterBowl");
        Play.Until(() => cat == null, 40);
        var bowl = Play.Find("FoodBowl");
        Assert.Equal("contaminatedPublicFoodBowl", bowl.GetComponent<SpriteRenderer>().sprite.name);
        // A second with the mess still there must not end the level; cleaning it with the tool
        // armed from the button should win within 0.1 s and stop time.
        Game.Wait(1);
        Assert.Equal(1, Time.timeScale);
        Game.Press("CleaningTool");
        Play.ClickOn(bowl);
        Game.Wait(0.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Get<WinOrLose>("Ui").GameWinScreen.activeSelf);
    }

    [Fact]
    public void EndScreensRestartContinueOrGoHome()
    {
        // Each pass loses a fresh level by calling Lose directly and runs one frame before
        // pressing; the old Ui is expected gone once the new scene loads.
        foreach (var (button, scene) in new[] { ("Restart", "Level1"), ("Continue", "Level2"), ("Home", "MainMenu") })
        {
            Play.Level();
            var ui = Play.Get<WinOrLose>("Ui");
            ui.Lose();
            Engine.Frame();
            Assert.True(Game.Press(button));
            Assert.Equal(scene, Engine.ActiveScene);
            Assert.True(ui == null);
        }
        // Lose stops time, so the buttons are expected to restart it.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesAndResumesAndOffersQuitMenuAndRetry()
    {
        Play.Level();
        // Escape and the Pause button both toggle the panel, and AssertOpen also checks that time
        // is frozen while it is open and running once it closes.
        Game.Key(KeyCode.Escape);
        Play.AssertOpen("PausePanel", true);
        Game.Key(KeyCode.Escape);
        Play.AssertOpen("PausePanel", false);
        Game.Press("Pause");
        Play.AssertOpen("PausePanel", true);
        Game.Press("Resume");
        Play.AssertOpen("PausePanel", false);

        Game.Press("Pause");
        // Since quitting only raises the flag, the pause panel is still there for RetryGame, which
        // reloads Level1 with its tutorial up, hence Close before pausing again.
        Game.Press("ExitGame");
        Assert.True(Engine.QuitRequested);
        var ui = Play.Find("Ui");
        Game.Press("RetryGame");
        Assert.Equal("Level1", Engine.ActiveScene);
        Assert.True(ui == null);
        Game.Press("Close");
        Game.Press("Pause");
        Game.Press("ReturnToMain");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RReloadsTheLevelWithTimeRunning()
    {
        Play.Level();
        var ui = Play.Find("Ui");
        // Escape freezes time first, so the check right after R shows that R sets it running
        // again; the old Ui is checked only after one more frame.
        Game.Key(KeyCode.Escape);
        Game.Key(KeyCode.R);
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        Assert.True(ui == null);
        Assert.Equal("Level1", Engine.ActiveScene);
        Assert.NotNull(Play.Find("Ui"));
    }
}
