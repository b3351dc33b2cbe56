/*
 * xUnit checks of the main menu and level selection scenes built by Scenes: the mode buttons and
 * the scenes they load, the rating dialog's timing, quitting via Escape, the slideshow's timing,
 * the lock display and the level buttons. Everything is driven by direct button calls, Host.Frame
 * and Input.Press.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenu : Play
{
    [Fact]
    public void PlayAndFreeModeSetTheModeAndLoadTheirScenes()
    {
        Load("MainMenu");
        Find<MainMenuScriptNew>().PlayButtonClicked();
        // Play stores mode 1; free mode stores 0, read with a default of −1 so that an unset key
        // would fail.
        Assert.Equal(1, PlayerPrefs.GetInt("ModeSelection"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);

        Load("MainMenu");
        Find<MainMenuScriptNew>().FreeModeButtonClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("ModeSelection", -1));
        Assert.Contains("Ad: interstitial shown", Printed);
        Assert.Equal("Environment Selection", Application.loadedLevelName);
    }

    [Fact]
    public void EveryThirdStartAsksForARating()
    {
        Load("MainMenu");
        // After two menu loads there is no rating dialog yet; the third load asks.
        Load("MainMenu");
        var menu = Find<MainMenuScriptNew>();
        Shown(false, menu.RateUsDialog);
        Load("MainMenu");
        menu = Find<MainMenuScriptNew>();
        Shown(true, menu.RateUsDialog);
        Shown(false, menu.MainMenuButtons);
        menu.LaterButtonClicked();
        Shown(false, menu.RateUsDialog);
        Shown(true, menu.MainMenuButtons);

        // Three more loads reach the sixth, which asks again; this time the player rates.
        for (int i = 0; i < 3; i++) Load("MainMenu");
        menu = Find<MainMenuScriptNew>();
        menu.LikeButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Shown(false, menu.RateUsDialog);
        Shown(true, menu.MainMenuButtons);
        Assert.Contains("OpenURL: market://details?id=", Printed);
    }

    [Fact]
    public void AnAlreadyRatedPlayerIsNotAsked()
    {
        // Already rated: even the third load shows the menu buttons.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        for (int i = 0; i < 3; i++) Load("MainMenu");
        Shown(false, Find<MainMenuScriptNew>().RateUsDialog);
        Shown(true, Find<MainMenuScriptNew>().MainMenuButtons);
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Load("MainMenu");
        var menu = Find<MainMenuScriptNew>();
        // The key counts as down only during the next frame, so one frame delivers it.
        Input.Press(KeyCode.Escape);
        Host.Frame(0.5f);
        Assert.Contains("Ad: Unity Ads video shown", Printed);
        Shown(false, menu.MainMenuButtons);
        Shown(true, menu.ExitDialog);
        menu.NoButtonClicked();
        Shown(true, menu.MainMenuButtons);
        Shown(false, menu.ExitDialog);
        menu.QuitButtonClicked();
        // Quitting takes QuitButtonClicked and then YesButtonClicked.
        menu.YesButtonClicked();
        Assert.Contains("Application.Quit", Printed);
    }

    [Fact]
    public void MoreAppsOpensTheDeveloperPage()
    {
        Load("MainMenu");
        Find<MainMenuScriptNew>().MoreAppsButtonClicked();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=", Printed);
    }

    [Fact]
    public void TheSlideshowShowsOneImageEverySixSeconds()
    {
        Load("MainMenu");
        var show = Find<MainMenuAnimationScript>();
        var images = new[] { show.img1, show.img2, show.img3, show.img4 };
        // Passes when exactly one image is active and it is the one expected.
        void Only(GameObject image) => Assert.Same(image, Assert.Single(images, g => g.activeSelf));
        Only(show.img1);
        // Frames end at 3, 6, 12, 18 and 24 s: img1 lasts until 6 s, then each image lasts 6 s,
        // and img4 is followed by img1 at 24 s.
        Host.Frame(3);
        Only(show.img1);
        Host.Frame(3);
        Only(show.img2);
        Host.Frame(6);
        Only(show.img3);
        Host.Frame(6);
        Only(show.img4);
        Host.Frame(6);
        Only(show.img1);
    }
}

public class LevelSelection : Play
{
    [Fact]
    public void LevelsPastTheUnlockedOnesAreLockedAndALevelButtonGoesToBusSelection()
    {
        // Set to 0 first, so the 1 after loading shows that the scene resets it.
        Time.timeScale = 0;
        Load("LevelSelection");
        Assert.Equal(1, Time.timeScale);
        var locks = Find<LevelSelectionScript>().locks;
        Shown(false, locks[0]);
        // With only level 1 open, lock 1 is hidden and locks 2 to 10 stay shown.
        Shown(true, locks[1..]);

        var click = GameObject.Find("buttonclick").GetComponent<AudioSource>();
        var loading = GameObject.Find("Loading").GetComponent<Image>();
        // Button index 1 stores level 2: CurrentLevel is the index plus one.
        Find<LevelSelectionScript>().LevelButtonClicked(1);
        Assert.True(click.isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(loading.enabled);
        Assert.Contains("Ad: interstitial shown", Printed);
        Assert.Equal("BusSelection", Application.loadedLevelName);

        Load("LevelSelection");
        Find<LevelSelectionScript>().BackButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheScrollingSelectionGoesToEnvironmentSelection()
    {
        Load("LevelSelection");
        // Scenes builds no scroll script, so the test adds one; index 2 stores level 3.
        var scroll = new GameObject("LevelSelectionScroll").AddComponent<LevelSelectionScriptScroll>();
        var loading = GameObject.Find("Loading").GetComponent<Image>();
        scroll.LevelButtonClicked(2);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(loading.enabled);
        Assert.Equal("Environment Selection", Application.loadedLevelName);

        Load("LevelSelection");
        // A new object joins the loaded scene, which the back button then leaves.
        new GameObject().AddComponent<LevelSelectionScriptScroll>().BackButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
