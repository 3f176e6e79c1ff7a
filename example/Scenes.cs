// The game's three scenes, built in code as the engine's scene loader would build them from its scene
// files: the real scripts from src/ attached and their fields set. Sprites and sounds are blank
// placeholders named after their field.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using UIButton = UnityEngine.UI.Button;

public static class Scenes
{
    static readonly Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();

    public static void Register()
    {
        Engine.Layers[8] = "Contamination";
        Engine.Layers[9] = "selected";
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Level1", () => Level(cats: 3, minutes: 2, next: "Level2"));
        Engine.RegisterScene("Level2", () => Level(cats: 5, minutes: 3, next: "MainMenu"));
    }

    static void MainMenu()
    {
        Basics();
        var menu = Make("Menu").AddComponent<Button>();
        menu.IsHomeScreen = true;
        menu.listofActiveMenus = new List<GameObject>();
        menu.Tutorial = Tutorial("HowToPlayPanel", menu);
        Press("Level1", 20, 2, () => menu.ToGameLevel(0));
        Press("Level2", 20, 1, () => menu.ToGameLevel(1));
        Press("HowToPlay", 20, 0, menu.ToggleTutorial);
        Press("Quit", 20, -1, menu.Quit);
    }

    // The room spans about x -8..8, y -4..5; the street runs along y = -5; all UI sits at x >= 20.
    static void Level(int cats, float minutes, string next)
    {
        Basics();
        var prefabs = Make("Prefabs", 0, 100);
        var poop = Thing("Poop", 0, 0, prefabs);
        poop.layer = LayerMask.NameToLayer("Contamination");
        var cat = Cat(prefabs, poop);
        var person = Thing("Person", 0, 0, prefabs, "Person");
        person.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        person.AddComponent<PersonMovement>().speed = 2;
        var foodBag = Thing("FoodBag", 0, 0, prefabs);
        foodBag.AddComponent<Animator>();
        var waterBottle = Thing("WaterBottle", 0, 0, prefabs);
        waterBottle.AddComponent<Animator>();
        var foodBowl = Bowl("FoodBowl", "FoodBowl", 0, 0, prefabs);
        var waterBowl = Bowl("WaterBowl", "WaterBowl", 0, 0, prefabs);
        var broom = Make("Broom", 0, 0, prefabs);
        broom.AddComponent<SpriteRenderer>().sprite = Art("Broom");
        var broomPoop = Make("BroomPoop", 0, 0, prefabs);
        broomPoop.AddComponent<SpriteRenderer>().sprite = Art("BroomPoop");
        prefabs.SetActive(false);

        var sprites = Make("Sprites").AddComponent<GlobalSpriteStorage>();
        sprites.FoodBowl = Art("FoodBowl");
        sprites.WaterBowl = Art("WaterBowl");
        sprites.filledFoodBowl = Art("filledFoodBowl");
        sprites.filledWaterBowl = Art("filledWaterBowl");
        sprites.HalfWaterBowl = Art("HalfWaterBowl");
        sprites.contaminatedPublicFoodBowl = Art("contaminatedPublicFoodBowl");
        sprites.stagnentWater = Art("stagnentWater");
        sprites.beserkCat = Art("beserkCat");
        sprites.broomItem = broom;
        sprites.broomPoopItem = broomPoop;

        // The stand-in bowls, far off, are where a choosing cat settles when no real bowl is free.
        Make("StandInFoodBowl", -100, 100, tag: "filledFoodBowls");
        Make("StandInWaterBowl", 100, 100, tag: "filledWaterBowls");
        Bowl("FoodBowl", "FoodBowl", -3, -2);
        Bowl("FoodBowl", "FoodBowl (1)", 3, -2);
        Bowl("WaterBowl", "WaterBowl", -3, 1);
        Bowl("WaterBowl", "WaterBowl (1)", 3, 1);
        var catsParent = Make("Cats");
        var catSpawns = new[] { Make("CatSpawn", -7, 2).transform, Make("CatSpawn (1)", 7, 2).transform };
        Make("CatExit", 0, 4.5f);

        var counter = Make("CatCounter", 20, 6, tag: "catCounter");
        var spawner = counter.AddComponent<CatCountAndSpawner>();
        spawner.numOfCatsFed = Make("CatsFed", 0, 0, counter).AddComponent<TextMeshProUGUI>();
        SetSerialized(spawner, "source", counter.AddComponent<AudioSource>());
        SetSerialized(spawner, "spawnSounds", new[] { new AudioClip { name = "spawnSounds1" }, new AudioClip { name = "spawnSounds2" } });
        spawner.parentObject = catsParent;
        spawner.spawnLocations = catSpawns;
        spawner.numOfCatsToFeed = cats;
        spawner.interval = 8;
        spawner.catToSpawn = cat;

        var cleanliness = Make("CleanlinessBar", 22, 6).AddComponent<CleanlinessBar>();
        cleanliness.contaminationLayer = 1 << LayerMask.NameToLayer("Contamination");
        cleanliness.cleanlinessImage = cleanliness.gameObject.AddComponent<Image>();

        var winOrLose = Make("Ui").AddComponent<WinOrLose>();
        winOrLose.catCount = spawner;
        winOrLose.cleaninessBar = cleanliness;
        winOrLose.GameWinScreen = EndScreen("WinScreen", 50, next);
        winOrLose.GameLoseScreen = EndScreen("LoseScreen", 60, next);

        var clock = Make("Clock", 24, 6).AddComponent<Clock>();
        clock.winOrLose = winOrLose;
        clock.levelDuration = minutes;
        clock.timerImage = clock.gameObject.AddComponent<Image>();
        clock.timerImage.fillAmount = 0;
        clock.clockHandle = new GameObject("Hand").AddComponent<RectTransform>();
        clock.clockHandle.parent = clock.transform;
        clock.clockHandle.position = clock.transform.position;

        var itemBarObject = Make("ItemBar", 20, -3);
        var itemBar = itemBarObject.AddComponent<ItemBar>();
        itemBar.bowl = foodBowl;
        itemBar.water = waterBowl;
        itemBar.foodbag = foodBag;
        itemBar.waterbottle = waterBottle;
        itemBar.listOfCats = catsParent;
        var switches = itemBarObject.AddComponent<Switch>();
        switches.itemBar = itemBar;
        var order = itemBarObject.AddComponent<OnClickOrder>();
        order.itemBar = itemBar;
        order.switchs = switches;
        Press("Food", 20, -4, order.ClickOrder, tag: "Food");
        Press("Water", 21, -4, order.ClickOrder, tag: "Water");
        Press("NewFoodBowl", 22, -4, order.ClickOrder, tag: "CatBowlUI");
        Press("NewWaterBowl", 23, -4, order.ClickOrder, tag: "WaterBowlUI");
        var trash = Press("Trash", 24, -4, null);
        var drop = trash.gameObject.AddComponent<Destroy>();
        drop.itemBar = itemBar;
        trash.onClick = drop.OnObjectClick;

        var currentTool = Press("CleaningTool", 20, -6, null, tag: "CurrentCleaningTool");
        currentTool.gameObject.AddComponent<Image>().sprite = Art("BroomTool");
        currentTool.onClick = currentTool.gameObject.AddComponent<Cleaning>().CleaningToolActive;
        var moreTools = Press("MoreTools", 21, -6, null);
        var extraTools = moreTools.gameObject.AddComponent<ExtraCleaningTools>();
        moreTools.onClick = extraTools.OpenExtraTools;
        extraTools.extraCleaningToolsToolBar = Make("ToolsBar", 22, -7);
        string[] tools = { "BroomTool", "PoopTool", "WaterTool" };
        for (int id = 0; id < tools.Length; id++)
        {
            var tool = Press(tools[id], id, 0, extraTools.SwapIfUnderParent, extraTools.extraCleaningToolsToolBar).gameObject;
            tool.AddComponent<Image>().sprite = Art(tools[id]);
            tool.AddComponent<Cleaning>().ActiveToolID = id;
        }
        extraTools.extraCleaningToolsToolBar.SetActive(false);

        var street = Make("PersonSpawn", 0, -5, tag: "PersonSpawn");
        var people = Make("People").AddComponent<PeopleSpawner>();
        people.spawnLocations = new[] { Make("StreetLeft", -12, 0, street).transform, Make("StreetRight", 12, 0, street).transform };
        people.person = person;
        people.interval = 6;

        var pause = Make("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenu = Make("PausePanel", 30, 0);
        pause.listofActiveMenus = new List<GameObject> { pause.pauseMenu };
        Press("Pause", 20, 4, pause.Toggle);
        Press("Resume", 0, 1, pause.Toggle, pause.pauseMenu);
        Press("ExitGame", 0, 0, pause.ExitGame, pause.pauseMenu);
        Press("ReturnToMain", 0, -1, pause.ReturnToMain, pause.pauseMenu);
        Press("RetryGame", 0, -2, pause.RetryGame, pause.pauseMenu);
        pause.pauseMenu.SetActive(false);
        Make("Reset").AddComponent<Reset>();

        var help = Make("Help").AddComponent<Button>();
        help.listofActiveMenus = new List<GameObject>();
        help.Tutorial = Tutorial("TutorialPanel", help);
    }

    static GameObject Cat(GameObject parent, GameObject poop)
    {
        var cat = Thing("Cat", 0, 0, parent);
        var animator = cat.AddComponent<Animator>();
        var needs = cat.AddComponent<HungerAndThirst>();
        needs.randomRange = new float[] { 20, 40, 60, 80, 100 };
        needs.hungerImage = Make("HungerBar", 0, 1, cat).AddComponent<Image>();
        needs.thirstImage = Make("ThirstBar", 0, 1.3f, cat).AddComponent<Image>();
        var movement = cat.AddComponent<CatMovement>();
        movement.speed = 1;
        movement.contamination = poop;
        movement.Odds = 3;
        movement.hungerAndthirst = needs;
        movement.catAnimator = animator;
        var berserk = cat.AddComponent<BeserkCat>();
        berserk.hungerAndThirst = needs;
        berserk.anim = animator;
        berserk.timeUntilBeserk = 10;
        needs.catMovement = movement;
        movement.beserkCat = berserk;
        return cat;
    }

    static GameObject Bowl(string kind, string name, float x, float y, GameObject parent = null)
    {
        var bowl = Thing(kind, x, y, parent, kind);
        bowl.name = name;
        Make("Left", -1, 0, bowl);
        Make("Right", 1, 0, bowl);
        if (kind == "WaterBowl") bowl.AddComponent<WaterStagnation>().timeUntilStagnation = 30;
        return bowl;
    }

    static GameObject Tutorial(string name, Button owner)
    {
        var panel = Make(name, 40, 0);
        var display = panel.AddComponent<Image>();
        var pages = panel.AddComponent<NavigateTutorial>();
        pages.TutorialImages = new[] { Art("TutorialImages1"), Art("TutorialImages2"), Art("TutorialImages3") };
        display.sprite = pages.TutorialImages[0];
        pages.TutorialDisplay = display;
        pages.BackButton = Press("Back", -2, -3, pages.Back, panel).gameObject;
        pages.NextButton = Press("Next", 2, -3, pages.Next, panel).gameObject;
        Press("Close", 3, 3, owner.ToggleTutorial, panel);
        panel.SetActive(false);
        return panel;
    }

    static GameObject EndScreen(string name, float x, string next)
    {
        var screen = Make(name, x, 0);
        var end = screen.AddComponent<GameEndUI>();
        end.nextLevel = next;
        end.homePage = "MainMenu";
        Press("Restart", -1, -2, end.Restart, screen);
        Press("Continue", 0, -2, end.Continue, screen);
        Press("Home", 1, -2, end.Home, screen);
        screen.SetActive(false);
        return screen;
    }

    static void Basics()
    {
        Make("Camera", tag: "MainCamera").AddComponent<Camera>();
        Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
    }

    // A child's x and y are offsets from its parent.
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = (parent is null ? Vector3.zero : parent.transform.position) + new Vector3(x, y);
        return made;
    }

    static GameObject Thing(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var thing = Make(name, x, y, parent, tag);
        thing.AddComponent<SpriteRenderer>().sprite = Art(name);
        thing.AddComponent<BoxCollider2D>();
        return thing;
    }

    static UIButton Press(string name, float x, float y, Action onClick, GameObject parent = null, string tag = "Untagged")
    {
        var button = Make(name, x, y, parent, tag).AddComponent<UIButton>();
        button.onClick = onClick;
        return button;
    }

    static Sprite Art(string name)
    {
        if (!art.TryGetValue(name, out var sprite)) art[name] = sprite = new Sprite { name = name };
        return sprite;
    }

    // A serialized private field, set as the scene file would set it.
    static void SetSerialized(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
