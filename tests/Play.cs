// Drives the start's scenes through the same calls as the typed commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static int Contamination => LayerMask.NameToLayer("Contamination");

    public static void Open(string scene)
    {
        Game.Log.Clear();
        Game.Open(scene);
    }

    // A level with its tutorial closed.
    public static void Level()
    {
        Open("Level1");
        Game.Press("Close");
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static CatCountAndSpawner Spawner => Get<CatCountAndSpawner>("CatCounter");
    public static CatMovement CatPrefab => Spawner.catToSpawn.GetComponent<CatMovement>();

    // Waits for the next cat, made to start with this hunger and thirst, and lets it start.
    public static CatMovement NextCat(float need)
    {
        CatPrefab.GetComponent<HungerAndThirst>().randomRange = new[] { need };
        int before = Cats().Length;
        Until(() => Cats().Length > before, 10);
        Engine.Frame();
        return Cats().Last();
    }

    public static CatMovement[] Cats() =>
        Engine.ActiveObjects().Select(o => o.GetComponent<CatMovement>()).Where(c => c != null).ToArray();

    public static void Until(System.Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds / Engine.FrameTime && !condition(); frame++) Engine.Frame();
        Assert.True(condition());
    }

    // A menu panel that is open freezes time; a closed one lets it run.
    public static void AssertOpen(string panel, bool open)
    {
        Assert.Equal(open, Find(panel) != null);
        Assert.Equal(open ? 0 : 1, Time.timeScale);
    }

    public static void ClickOn(GameObject target) => Game.Click(target.transform.position.x, target.transform.position.y);

    // Waits, as a player would, for a fresh item once the last one placed has bounced.
    public static void Fill(string item, string bowl)
    {
        Game.Press(item);
        Until(() => Get<ItemBar>("ItemBar").selectedItem != null, 2);
        ClickOn(Find(bowl));
    }

    // Puts the tool from the tool bar in the current slot, armed, and clicks the mess.
    public static void Clean(string tool, GameObject mess)
    {
        if (Find("ToolsBar") == null) Game.Press("MoreTools");
        Game.Press(tool);
        ClickOn(mess);
        Engine.Frame();
    }
}
