// The rules the jobs rest on, where a fault would otherwise go unseen, grouped by script.
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void CatMovementWantsFoodFirstPassesOverContaminatedBowlsAndEatsFromABowlOnItsWay()
    {
        Play.Level();
        Play.CatPrefab.Odds = 0;
        var cat = Play.NextCat(40);
        var near = Play.Find(cat.transform.position.x < 0 ? "FoodBowl" : "FoodBowl (1)");
        var far = Play.Find(cat.transform.position.x < 0 ? "FoodBowl (1)" : "FoodBowl");
        // Water alone must not secure a place, and a contaminated bowl, though filled, must not
        // become the destination.
        Play.Fill("Water", "WaterBowl");
        Assert.False(cat.LocationSecured);
        near.layer = Play.Contamination;
        Play.Fill("Food", near.name);
        Assert.Null(cat.destination);
        // A new bowl goes at x = -side, across the centre from the cat (x = 1 for a cat at -7) and
        // is left empty until the far bowl has been chosen; filling it then should make the cat
        // eat there, leaving the far bowl full.
        Game.Press("NewFoodBowl");
        float side = System.Math.Sign(cat.transform.position.x);
        Game.Click(-side, -1.2f);
        Game.Press("Trash");
        Play.Fill("Food", far.name);
        Assert.True(cat.destination == far.transform && cat.LocationSecured);

        Play.Fill("Food", "FoodBowl(Clone)");
        Play.Until(() => cat.hasCatAte, 10);
        Assert.Equal("FoodBowl", Play.Find("FoodBowl(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("filledFoodBowl", far.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void CleaningNeedsAnArmedToolOfTheMessesKindAndDisarmsOnAnyMess()
    {
        Play.Level();
        Play.Spawner.interval = 1000;
        var tool = Play.Get<Cleaning>("CleaningTool");
        var poop = Object.Instantiate(Play.CatPrefab.contamination, new Vector3(0, -3), Quaternion.identity);
        // Clicking a mess with nothing armed leaves it; the tool armed from the button is not the
        // poop tool, so its click leaves the poop too yet still disarms.
        Play.ClickOn(poop);
        Engine.Frame();
        Assert.True(poop != null);
        Game.Press("CleaningTool");
        Play.ClickOn(poop);
        Engine.Frame();
        Assert.True(poop != null);
        Assert.False(tool.CleaningToolSelected);
    }
}
