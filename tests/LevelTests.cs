/*
 * xUnit checks that drive a level the way Program does: button methods called directly, Host.Frame
 * for time, Scenes.Enter for trigger contacts. They cover the objective gate, the countdown and
 * failing on time, parking and boarding, finishing with its rewards, and the pause menu, whose
 * saved control choice the last test carries into Level2.
 */
using UnityEngine;
using Xunit;

public class Level : Play
{
    [Fact]
    public void TheObjectiveDialogHoldsTheGameButtonsUntilOk()
    {
        Load("Level1");
        var game = Find<GameplayScript>();
        var dialog = Find<ObjectiveDialogScript>();
        Shown(false, game.GameButtons);
        dialog.OkButtonClicked();
        Assert.True(GameplayScript.isGameStarted);
        // With no control choice saved, the left and right buttons and pause show, while the
        // steering wheel, index 2, stays hidden.
        Shown(true, game.GameButtons[0], game.GameButtons[1], game.GameButtons[3]);
        Shown(false, game.GameButtons[2], dialog.ObjectiveDialog);
    }

    [Fact]
    public void TheTimerCountsDownOnlyOnceStarted()
    {
        Load("Level1");
        Assert.NotNull(GameObject.Find("City_envoirnment_updated(Clone)"));
        var game = Find<GameplayScript>();
        Host.Frame(1);
        Assert.Null(game.TimeText.text);
        Find<ObjectiveDialogScript>().OkButtonClicked();
        Host.Frame(0.5f);
        Host.Frame(0.5f);
        // Two half-second frames after OK leave 65 − 1 = 64 s, shown as minutes : seconds, so 1 :
        // 04.
        Assert.Equal("1 : 04", game.TimeText.text);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevel()
    {
        var game = StartLevel();
        // One frame spends all 65 s; a further half-second frame comes before failure is checked.
        Host.Frame(Scenes.LevelTime);
        Host.Frame(0.5f);
        Assert.True(GameObject.Find("LevelFailSound").GetComponent<AudioSource>().isPlaying);
        Shown(false, game.GameButtons);
        Shown(true, game.GameFailDialog);
        // Failure leaves time at 0.01, not the 0 of a completed level.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Contains("Ad: interstitial shown", Printed);
    }

    [Fact]
    public void TheBusParksAtTheStopAndThreePassengersBoard()
    {
        StartLevel();
        var stop = Find<ParkingPositionScript>();
        var bus = GameObject.Find("Bus");
        var marker = stop.transform.GetChild(0).gameObject;
        Scenes.Enter(stop.gameObject, bus);
        Shown(true, stop.parkingImage.gameObject);
        Host.Frame(0.5f);
        Assert.Equal(0.5f, stop.parkingImage.fillAmount);
        Host.Frame(0.5f);
        Host.Frame(0.5f);
        // After 1.5 s the bus holds the stop's x and z at its own height of 1, takes the stop's
        // rotation and turns kinematic.
        Assert.Equal(new Vector3(12, 1, 30), bus.transform.position);
        Assert.Equal(stop.transform.rotation, bus.transform.rotation);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Shown(true, stop.ParkingCamera, stop.OpenGateButton);
        Shown(false, stop.MainCamera, marker);

        stop.DoorOpenButtonClicked();
        Shown(false, stop.OpenGateButton);
        var characters = stop.transform.Find("Characters");
        for (int i = 0; i < 3; i++)
        {
            var walker = characters.GetChild(i).gameObject;
            Assert.True(walker.GetComponent<SWS.splineMove>().enabled);
            Assert.True(walker.GetComponent<Animator>().GetBool("walk"));
            // Each walker touching the door is hidden at once, before any frame.
            Scenes.Enter(GameObject.Find("BusDoor"), walker);
            Shown(false, walker);
        }
        Host.Frame(0.5f);
        Shown(true, stop.MainCamera, stop.FinalPosition);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
        // Find gives null whether the stop was destroyed or made inactive; the test accepts
        // either.
        Assert.Null(GameObject.Find("BusStop"));
    }

    [Fact]
    public void LeavingTheStopEarlyOrAnUntaggedColliderDoesNotPark()
    {
        StartLevel();
        var stop = Find<ParkingPositionScript>();
        var bus = GameObject.Find("Bus");
        Scenes.Enter(stop.gameObject, bus);
        Host.Frame(0.5f);
        // Sent directly, since Scenes.Enter only delivers OnTriggerEnter; leaving resets and hides
        // the fill.
        stop.gameObject.SendMessage("OnTriggerExit", bus.GetComponent<Collider>());
        Assert.Equal(0, stop.parkingImage.fillAmount);
        Shown(false, stop.parkingImage.gameObject);

        // Untagged, so 1.5 s in the stop parks nothing, unlike the bus.
        var crate = new GameObject("Crate");
        crate.AddComponent<Collider>();
        Scenes.Enter(stop.gameObject, crate);
        for (int i = 0; i < 3; i++) Host.Frame(0.5f);
        Shown(false, stop.parkingImage.gameObject, stop.ParkingCamera);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
    }

    /// <summary>
    /// Skips parking: showing FinalPosition and running a frame lets FinalPositionScript.Start zero
    /// the static count first; the frame after the three walkers lets its Update see 3.
    /// </summary>
    static GameplayScript DropOffThreePassengers(string scene)
    {
        var game = StartLevel(scene);
        var final = Find<ParkingPositionScript>().FinalPosition;
        final.SetActive(true);
        Host.Frame(0.5f);
        for (int i = 0; i < 3; i++) Scenes.Enter(final, final.transform.GetChild(i).gameObject);
        Host.Frame(0.5f);
        return game;
    }

    [Fact]
    public void ThreePassengersAtTheFinalPositionCompleteTheLevel()
    {
        var game = DropOffThreePassengers("Level1");
        Assert.True(GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().isPlaying);
        Shown(false, game.GameButtons);
        Shown(true, game.GameCompleteDialog);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad: interstitial shown", Printed);
        // A first clear of level 1 unlocks level 2 and pays 1000.
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void AReplayedOlderLevelPaysButUnlocksNothing()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        // With three unlocked, clearing level 2 leaves totalLevels at 3 yet pays.
        DropOffThreePassengers("Level2");
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(2000, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void PauseStopsTheTimerAndRestartOrHomeLeaves()
    {
        var game = StartLevel();
        var pause = Find<PauseMenuScript>();
        Host.Frame(1);
        pause.PauseButtonClicked();
        Assert.True(PauseMenuScript.isGamePaused);
        Shown(true, pause.PauseDialog);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad: ", Printed);
        // While paused, timeScale 0 makes this frame's deltaTime 0, so a second of frame time
        // leaves the timer at 1 : 04.
        Host.Frame(1);
        Assert.Equal("1 : 04", game.TimeText.text);
        pause.ResumeButtonClicked();
        Shown(false, pause.PauseDialog);
        Assert.Equal(1, Time.timeScale);
        // Once resumed, one more second gives 1 : 03.
        Host.Frame(1);
        Assert.Equal("1 : 03", game.TimeText.text);

        int level = Application.loadedLevel;
        pause.PauseButtonClicked();
        pause.RestartButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(level, Application.loadedLevel);
        // Restart reloads the same build index; nothing reopens the scene here, so the old Bus is
        // gone.
        Assert.Null(GameObject.Find("Bus"));

        // Restart left an empty scene, so the level is built again.
        Load("Level1");
        Find<PauseMenuScript>().PauseButtonClicked();
        Find<PauseMenuScript>().HomeButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheChosenControlsShowTheirButtonsNowAndInTheNextLevel()
    {
        Load("Level1");
        var pause = Find<PauseMenuScript>();
        pause.TiltOptionClicked();
        // Controls values: 1 for buttons, 2 for the steering wheel, 3 for tilt, which shows
        // neither.
        Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
        Shown(true, pause.tiltchecked);
        Shown(false, pause.buttonschecked, pause.steeringchecked, pause.LeftButton, pause.RightButton, pause.Steering);
        pause.ButtonsOptionClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Shown(true, pause.buttonschecked, pause.LeftButton, pause.RightButton);
        Shown(false, pause.steeringchecked, pause.tiltchecked, pause.Steering);
        pause.SteeringOptionClicked();
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
        Shown(true, pause.steeringchecked, pause.Steering);
        Shown(false, pause.buttonschecked, pause.tiltchecked, pause.LeftButton, pause.RightButton);

        var game = StartLevel("Level2");
        pause = Find<PauseMenuScript>();
        // The steering choice saved in Level1 shows only the wheel in Level2.
        Shown(true, pause.steeringchecked, game.GameButtons[2]);
        Shown(false, pause.buttonschecked, pause.tiltchecked, game.GameButtons[0], game.GameButtons[1]);
    }
}
