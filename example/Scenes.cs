// The scenes are not written: Scenes.Open makes the objects of the scene just loaded, with the names, tags, children
// and components that its scripts look up or are handed, as the Unity editor would have saved them, and runs its first frame.
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every GameObject made here joins Host.objects, so each builder assumes Application.LoadLevel has
/// just emptied that list.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The level timer's seconds: one second after the objective is accepted, the tests expect 64
    /// left, shown as 1 : 04.
    /// </summary>
    public const float LevelTime = 65;

    /// <summary>
    /// Call after Application.LoadLevel names the scene; the closing zero-second frame runs every
    /// new script's Awake, Start and first Update without moving the clock.
    /// </summary>
    public static void Open()
    {
        switch (Application.loadedLevelName)
        {
            case "MainMenu": MainMenu(); break;
            case "LevelSelection": LevelSelection(); break;
            case "BusSelection": BusSelection(); break;
            // Any other name, Level1 or Level2 among them, builds this layout.
            default: Level(); break;
        }
        Host.Frame(0);
    }

    /// <summary>
    /// An inactive object hides its whole subtree from GameObject.Find and FindObjectOfType, which
    /// check every parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static void MainMenu()
    {
        Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        var menu = Make("MainMenu").AddComponent<MainMenuScriptNew>();
        menu.MainMenuButtons = Make("MainMenuButtons");
        menu.RateUsDialog = Make("RateUsDialog");
        menu.ExitDialog = Make("ExitDialog");
        var slides = Make("Slideshow").AddComponent<MainMenuAnimationScript>();
        slides.img1 = Make("img1", slides.gameObject);
        slides.img2 = Make("img2", slides.gameObject);
        slides.img3 = Make("img3", slides.gameObject);
        slides.img4 = Make("img4", slides.gameObject);
    }

    static void LevelSelection()
    {
        Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        Make("buttonclick").AddComponent<AudioSource>();
        Make("Loading").AddComponent<Image>().enabled = false;
        var selection = Make("LevelSelection").AddComponent<LevelSelectionScript>();
        // Lock1 to Lock10 become locks[0] to locks[9]; with one unlocked level the tests expect
        // only locks[0] hidden.
        selection.locks = new GameObject[10];
        for (int i = 0; i < 10; i++) selection.locks[i] = Make("Lock" + (i + 1), selection.gameObject);
    }

    static void BusSelection()
    {
        Make("Purchaser").AddComponent<Purchaser>();
        Make("BusSelection").AddComponent<BusSelectionScriptNew>();
    }

    static void Level()
    {
        Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        Make("LevelCompleteSound").AddComponent<AudioSource>();
        Make("LevelFailSound").AddComponent<AudioSource>();
        var ui = Make("Canvas");
        // These three go both to GameplayScript, as GameButtons 0 to 2, and to PauseMenuScript, so
        // both scripts switch one set of buttons.
        GameObject left = Make("LeftButton", ui), right = Make("RightButton", ui), wheel = Make("Steering", ui);

        var game = Make("Gameplay").AddComponent<GameplayScript>();
        game.GameButtons = new[] { left, right, wheel, Make("PauseButton", ui) };
        game.TimeText = Make("TimeText", ui).AddComponent<Text>();
        game.LevelTime = LevelTime;
        game.GameCompleteDialog = Make("GameCompleteDialog", ui, false);
        game.GameFailDialog = Make("GameFailDialog", ui, false);

        var objective = Make("ObjectiveDialog", ui);
        objective.AddComponent<ObjectiveDialogScript>().ObjectiveDialog = objective;

        var pause = Make("PauseMenu").AddComponent<PauseMenuScript>();
        pause.PauseDialog = Make("PauseDialog", ui, false);
        // These sit under the inactive PauseDialog: activeSelf still gives their own flag, but
        // Find misses them until the dialog shows.
        pause.buttonschecked = Make("ButtonsChecked", pause.PauseDialog, false);
        pause.steeringchecked = Make("SteeringChecked", pause.PauseDialog, false);
        pause.tiltchecked = Make("TiltChecked", pause.PauseDialog, false);
        pause.LeftButton = left;
        pause.RightButton = right;
        pause.Steering = wheel;

        var bus = Make("Bus", tag: "Player");
        // Parking keeps this height of 1: the bus ends at (12, 1, 30), the stop's x and z.
        bus.transform.position = new Vector3(0, 1, -40);
        bus.AddComponent<Collider>();
        bus.AddComponent<Rigidbody>();
        var door = Make("BusDoor", bus);
        door.AddComponent<Collider>();
        door.AddComponent<PassengerEndPosition>();

        var stop = Make("BusStop");
        stop.transform.position = new Vector3(12, 0, 30);
        // (0, sin 45°, 0, cos 45°) is a 90° turn about y, which is copied onto the parked bus.
        stop.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
        stop.AddComponent<Collider>();
        var parking = stop.AddComponent<ParkingPositionScript>();
        // Made before Characters so it is child 0, the marker the tests expect hidden.
        Make("StopMarker", stop);
        Walkers(Make("Characters", stop));
        parking.parkingImage = Make("ParkingImage", ui, false).AddComponent<Image>();
        // An Image starts filled to 1; parking fills from 0 and reaches 0.5 after half a second.
        parking.parkingImage.fillAmount = 0;
        parking.MainCamera = Make("MainCamera");
        parking.ParkingCamera = Make("ParkingCamera", active: false);
        parking.Buses = new[] { bus };
        parking.OpenGateButton = Make("OpenDoorButton", ui, false);

        // Inactive, so FinalPositionScript neither Starts (which resets the static passenger
        // count) nor runs Update until the stop shows it; callers run a frame after that before
        // entering its walkers.
        parking.FinalPosition = Make("FinalPosition", active: false);
        parking.FinalPosition.AddComponent<Collider>();
        parking.FinalPosition.AddComponent<FinalPositionScript>();
        parking.FinalPosition.AddComponent<PassengerEndPositionFinalPosition>();
        Walkers(parking.FinalPosition);
    }

    static void Walkers(GameObject parent)
    {
        for (int i = 1; i <= 3; i++)
        {
            // Passenger1 to Passenger3 become children 0 to 2; the Collider is what Scenes.Enter
            // hands to a trigger.
            var walker = Make("Passenger" + i, parent, tag: "passengers");
            walker.AddComponent<Collider>();
            // Off until the door opens; the tests expect it on, with the Animator's walk flag set,
            // after DoorOpenButtonClicked.
            walker.AddComponent<SWS.splineMove>().enabled = false;
            walker.AddComponent<Animator>();
        }
    }

    // What physics would report: the collider of `other` entered the trigger on `trigger`.
    public static void Enter(GameObject trigger, GameObject other) => trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
}
