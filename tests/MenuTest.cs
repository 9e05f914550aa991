/*
 * Builds the menu scene for the menu tests from plain GameObjects and the game's components. Each
 * field the components read is assigned before they start. LoadMenu activates NewItemsManager
 * last, after its icon and pop-up references are set, and then runs one frame. Badge adds a
 * NewItemsSetter button later, on the finished scene. The protected fields let tests reach the
 * screens, cars and managers directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene from the game's own classes, loaded and run one frame: two cars, two worlds (the
/// second unlocked at 5 stars), the top menu shown, the unlock pop-up hidden, and NewItemsManager.
/// </summary>
public abstract class MenuTest : SceneTest
{
    /// <summary>
    /// Shorthand for the Engine tune type, used as a dictionary key and in click calls.
    /// </summary>
    protected const TuneType.tuneTypeEnum Engine = TuneType.tuneTypeEnum.Engine;
    protected CarSelector carSelector;
    protected GameObject[] cars, worldPanels;
    protected GameObject topMenu, carSelection, mapsPanel, gameTypeScreen, newMapIcon;
    protected TrackManager trackManager;
    protected AudioManager audio;
    protected TuneCar tuneCar;
    protected NewCarAndMapController popup;
    protected NewItemsManager manager;

    protected void LoadMenu()
    {
        carSelector = new GameObject("Cars").AddComponent<CarSelector>();
        // Engine and Turbo products by the pilot level that unlocks them.
        cars = new[] { Car(0, new[] { 1, 1 }, new[] { 1 }), Car(1, new[] { 1 }, new[] { 1, 5 }) };
        // Car 0 starts selected.
        carSelector._car = cars[0];
        tuneCar = new GameObject("Tune Car").AddComponent<TuneCar>();
        // Adds one TuneType child per category, Engine first and Turbo second. Badge's index picks
        // among these, so index 0 is Engine and 1 is Turbo.
        tuneCar.tuneType = new[] { Engine, TuneType.tuneTypeEnum.Turbo }.Select(t =>
        {
            TuneType type = Add<TuneType>(tuneCar.transform, t.ToString());
            type.tuneType = t;
            return type;
        }).ToArray();

        GameObject worlds = new GameObject("WorldContainer", typeof(WorldContainer)) { tag = "WorldContainer" };
        // World 0 needs 0 stars and World 1 needs 5, each with a single track. Tests set
        // AllEarnedStars to 5 to reach the second world.
        worlds.GetComponent<WorldContainer>().worldContainer = Enumerable.Range(0, 2).Select(i =>
            new World { worldName = "World " + i, StarsToUnlock = 5 * i, trackContainer = { new Track { trackName = "Track " + i } } }).ToList();
        new GameObject("GameProgress", typeof(GameProgress));
        new GameObject("GameManager", typeof(CoinManager));
        audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // Each sound has its own AudioSource, so tests can check which one is playing.
        audio.clickEffect = audio.gameObject.AddComponent<AudioSource>();
        audio.newUnlock = audio.gameObject.AddComponent<AudioSource>();
        audio.charge = audio.gameObject.AddComponent<AudioSource>();
        audio.swoosh = audio.gameObject.AddComponent<AudioSource>();

        Transform canvas = new GameObject("MenuCanvas").transform;
        SwitchScreens screens = canvas.gameObject.AddComponent<SwitchScreens>();
        screens.topMenuScreen = topMenu = Child(canvas, "Top Menu");
        screens.carSelectionScreen = carSelection = Child(canvas, "Car Selection Screen");
        screens.selectLevelScreen = mapsPanel = Child(canvas, "Maps Panel");
        WorldManager worldManager = Add<WorldManager>(mapsPanel.transform, "Select Track Screen");
        worldManager.worldPanels = worldPanels = new[] { Child(worldManager.transform, "World 0"), Child(worldManager.transform, "World 1") };
        trackManager = Add<TrackManager>(canvas, "Select Game Type Screen");
        screens.selectGameTypeScreen = gameTypeScreen = trackManager.gameObject;
        gameTypeScreen.tag = "SelectGameTypeScreen";
        trackManager.trackNameText = Add<Text>(gameTypeScreen.transform, "Track Name");
        trackManager.worldNameText = Add<Text>(gameTypeScreen.transform, "World Name");
        trackManager.raceList = Add<ScrollRect>(gameTypeScreen.transform, "Races");
        // Only the top menu stays active.
        foreach (GameObject screen in new[] { carSelection, mapsPanel, gameTypeScreen })
            screen.SetActive(false);
        newMapIcon = Child(canvas, "New Map Icon");

        Transform pop = Child(canvas, "New Item Popup").transform;
        // The pop-up starts hidden; tests expect NewItemsManager to open it when something is new.
        pop.gameObject.SetActive(false);
        popup = pop.gameObject.AddComponent<NewCarAndMapController>();
        popup.backgroundButton = Add<Button>(pop, "Background");
        popup.goToButton = Add<Button>(pop, "Go To");
        popup.messageText = Add<Text>(pop, "Message");
        popup.messagePopText = Add<Text>(pop, "Message Pop");
        popup.buttonText = Add<Text>(pop, "Button Text");
        popup.newCarIcon = Child(pop, "Car Icon");
        popup.newWorldIcon = Child(pop, "World Icon");
        popup.newChallengingIcon = Child(pop, "Challenging Icon");

        GameObject items = new GameObject("New Items");
        // The manager's object is activated only after newMapIcon and the pop-up are assigned, so
        // its activation sees them.
        items.SetActive(false);
        manager = items.AddComponent<NewItemsManager>();
        manager.newMapIcon = newMapIcon;
        manager.newCarAndMapController = popup;
        items.SetActive(true);
        Frames(1);
    }

    /// <summary>
    /// A tune button of the given type for tune category index, with its NewItemIcon/Text badge.
    /// </summary>
    protected Text Badge(NewItemsSetter.ButtonType type, int index)
    {
        GameObject button = new GameObject("Tune Button");
        // The button stays inactive while IndexHolder, the badge Text and the setter's references
        // are added, so the setter finds them all when the button is activated.
        button.SetActive(false);
        button.AddComponent<IndexHolder>().index = index;
        // The badge Text sits under a NewItemIcon child. Tests read that child's active state to
        // see whether the badge is shown.
        Text text = Add<Text>(Child(button.transform, "NewItemIcon").transform, "Text");
        NewItemsSetter setter = button.AddComponent<NewItemsSetter>();
        setter.buttonType = type;
        setter.tuneCar = tuneCar;
        setter.carSelector = carSelector;
        setter.newItemsManager = manager;
        button.SetActive(true);
        return text;
    }

    GameObject Car(int id, int[] engine, int[] turbo)
    {
        CarSpecs specs = Add<CarSpecs>(carSelector.transform, "Car " + id);
        specs.id = id;
        // Each product list is stored in CarSpecs under its tune type.
        specs.tuneTypeDict[Engine] = Products(engine);
        specs.tuneTypeDict[TuneType.tuneTypeEnum.Turbo] = Products(turbo);
        return specs.gameObject;
    }

    static List<TuneBase> Products(int[] levels)
    {
        // One product per level, each unlocked at that pilot level. Car 1's level-5 Turbo product
        // is expected not to count.
        return levels.Select(level => new TuneBase { Prerequirements = { UnlockAtLevel = level } }).ToList();
    }

    /// <summary>
    /// Plain child object, without the RectTransform that Make.Go adds.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }
}
