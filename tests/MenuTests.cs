/*
 * Checks the menu scripts outside a battle: main, level selection, quit, in-game pause, level
 * buttons, level locks and spawn data. Menu resets the host and builds the ad object, plus a
 * canvas holding an AudioSource and the menu script T, which a test may fill before its first
 * frame. Tests then call the methods that buttons call, press keys, run time, and read the active
 * scene, PlayerPrefs, printed output and Host.quitRequested. Scene loads take effect at the end of
 * a frame, so each load is only checked after Host.Frame or Host.Run.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    // A menu scene's object with its script, as a canvas holds it; a button calls its methods.
    static T Menu<T>(Action<T> fill = null) where T : MonoBehaviour, new()
    {
        Host.Reset();
        T menu = null;
        Host.Build(() =>
        {
            // The ad object is present so that scripts which show interstitials can find it.
            new GameObject("ReklamScript").AddComponent<ReklamScript>();
            var canvas = new GameObject("canvas");
            canvas.AddComponent<AudioSource>();
            menu = canvas.AddComponent<T>();
            // fill runs inside the build, so its fields are set before the script's first frame.
            fill?.Invoke(menu);
        });
        return menu;
    }

    /// <summary>
    /// The name of the scene loaded last.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void StartPlaysTheLevelFromTypedCommands()
    {
        Host.Reset();
        // The commands go in one per line: look, tap a base, wait half a second, press Escape,
        // look again.
        Console.SetIn(new StringReader("look\ntap __PlayerGround\nwait 0.5\nkey Escape\nlook\n"));
        string shown = Play.Output(() => Program.Main(new[] { "levelOne-1" }));
        // The home base shows 12 units, the tap names the renamed base, 6 of the units are
        // selected, and Escape shows an interstitial.
        Assert.Contains("(captured): 12 units", shown);
        Assert.Contains("Tapped base name: __PlayerGroundBase_", shown);
        Assert.Contains("selectedUnitCounter1: 6", shown);
        Assert.Contains("Interstitial ad shown", shown);
    }

    [Fact]
    public void MainMenuLoadsLevelsAndQuitAndEscapeShowsAnAd()
    {
        // StartLevels loads "levels" within 0.6 s.
        Menu<menuManager>().StartLevels();
        Host.Run(0.6f);
        Assert.Equal("levels", Scene);
        // BackToQuit loads "quit" the same way.
        Menu<menuManager>().BackToQuit();
        Host.Run(0.6f);
        Assert.Equal("quit", Scene);
        // On the main menu, Escape shows an interstitial and the scene ends as "quit".
        Menu<menuManager>();
        Host.Key(KeyCode.Escape);
        Assert.Contains("Interstitial ad shown", Play.Output(() => Host.Run(0.6f)));
        Assert.Equal("quit", Scene);
    }

    [Fact]
    public void LevelSelectionSavesTheLevelShowsTheLoadingBarAndLoads()
    {
        // The loading bar, its text and the level slider are created here because the script reads
        // and sets them.
        Action<levelselectmanager> fill = select =>
        {
            select.LoadingBar = new GameObject("LoadingBar").AddComponent<Slider>();
            select.progressText = select.LoadingBar.gameObject.AddComponent<Text>();
            select.LevelSlider = new GameObject("LevelSlider");
        };
        var levels = Menu(fill);
        // The loading bar stays hidden until a level is picked.
        Assert.False(levels.LoadingBar.gameObject.activeSelf);
        // Picking "3" saves it, swaps the slider for the loading bar, and loads GameScene within
        // 0.1 s with the bar past half.
        levels.StarGame("3");
        Assert.Equal("3", PlayerPrefs.GetString("WW3CurrentLevel"));
        Assert.False(levels.LevelSlider.activeSelf);
        Assert.True(levels.LoadingBar.gameObject.activeSelf);
        Host.Run(0.1f);
        Assert.Equal("GameScene", Scene);
        Assert.True(levels.LoadingBar.value > 0.5f);

        // home loads the menu by the next frame.
        Menu(fill).home();
        Host.Frame();
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void QuitMenuQuitsGoesBackAndOpensStorePages()
    {
        var quit = Menu<quitmenu>();
        // Each of the two store buttons prints an OpenURL to a Play Store app page.
        string opened = Play.Output(() => { quit.RateUs(); quit.Ad2(); });
        Assert.Equal(2, Play.Count(opened, "OpenURL: https://play.google.com/store/apps/details?id="));
        // NoButton goes back to the menu without quitting.
        quit.NoButton();
        Host.Run(0.6f);
        Assert.Equal("menu", Scene);
        Assert.False(Host.quitRequested);
        // Quit sets the host's quit request.
        Menu<quitmenu>().Quit();
        Assert.True(Host.quitRequested);
        // On the quit menu, Escape also quits.
        Menu<quitmenu>();
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void InGameMenuPausesWithAnAdAndItsButtonsContinueOrLoad()
    {
        var menu = Menu<levelmenu>(m =>
        {
            m.pausemenu = new GameObject("pausemenu");
            m.pausemenu.SetActive(false);
        });
        GameObject pause = menu.pausemenu;
        Host.Frame();
        // Escape shows an ad, stops time and shows the pause menu.
        Host.Key(KeyCode.Escape);
        Assert.Contains("Interstitial ad shown", Play.Output(() => Host.Frame()));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.activeSelf);
        // gameContinue restores time and hides the menu.
        menu.gameContinue();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.activeSelf);
        // replay loads GameScene.
        menu.replay();
        Host.Frame();
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void LevelButtonsUnlockUpToTheSavedLevel()
    {
        Host.Reset();
        // The saved value unlocks levels up to 5.
        PlayerPrefs.SetString("WW3UnlockedLevel", "5");
        var buttons = new Button[2];
        Host.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                // Each button's level number is in its name, after the #.
                buttons[i] = new GameObject(i == 0 ? "level#3" : "level#6").AddComponent<Button>();
                buttons[i].gameObject.AddComponent<Image>();
                // Each button has a lock child with an image and a text.
                var overlay = new GameObject("lock");
                overlay.transform.parent = buttons[i].transform;
                overlay.AddComponent<Image>();
                overlay.AddComponent<Text>();
                buttons[i].gameObject.AddComponent<LockUnlockButton>();
            }
        });
        Host.Frame();
        // Level 3 is at or below 5, so its lock image is hidden and the button is usable.
        Assert.False(buttons[0].transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.True(buttons[0].interactable);
        // Level 6 is above 5, so its lock shows the number 6, its image is on and the button is
        // disabled.
        Assert.Equal("6", buttons[1].GetComponentInChildren<Text>().text);
        Assert.True(buttons[1].transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.False(buttons[1].interactable);
    }

    [Fact]
    public void LevelLocksAreWrittenAndMenuLocksHideOnlyWhereTheLevelIsSaved()
    {
        Host.Reset();
        // The saved-level values and one scene key are set before the scripts start.
        PlayerPrefs.SetInt("SavedLevel3", 1);
        PlayerPrefs.SetInt("SavedLevel2", 2);
        PlayerPrefs.SetInt("scene1:2", 1);
        MenuLevelLock locks = null;
        Host.Build(() =>
        {
            locks = new GameObject("menuLocks").AddComponent<MenuLevelLock>();
            // Reflection gives each public GameObject field its own object, named after the field,
            // so the lock script has all its targets.
            foreach (var field in typeof(MenuLevelLock).GetFields())
                if (field.FieldType == typeof(GameObject)) field.SetValue(locks, new GameObject(field.Name));
            new GameObject("locker").AddComponent<LockLevel>();
        });
        Host.Frame();
        // The level 4 marker, with no SavedLevel4 value, is off; the markers for 3 and 2 are on.
        Assert.False(locks.level4Unlocked.activeSelf);
        Assert.True(locks.level3Unlocked.activeSelf);
        Assert.True(locks.level2Unlocked.activeSelf);
        // LockLevel keeps the existing scene1:2 value, writes scene4:20, and does not create
        // scene1:1.
        Assert.Equal(1, PlayerPrefs.GetInt("scene1:2"));
        Assert.True(PlayerPrefs.HasKey("scene4:20"));
        Assert.False(PlayerPrefs.HasKey("scene1:1"));
    }

    [Fact]
    public void SpawnDataServesTheCurrentLevelAndThrowsPastItsTable()
    {
        Host.Reset();
        var data = new EnemySpawnData();
        // With no current level saved, the default level's properties are served: StartWait 5.
        Assert.Equal(5, data.GetLevelProperties().StartWait);
        PlayerPrefs.SetString("WW3CurrentLevel", "33");
        // Level 33 serves its own row.
        Assert.Equal(13, data.GetLevelProperties().StartEnemyCount);
        Assert.Equal(2, data.GetLevelProperties().WaveWait);
        // Level 34 lies past the table and throws.
        PlayerPrefs.SetString("WW3CurrentLevel", "34");
        Assert.Throws<ArgumentOutOfRangeException>(() => data.GetLevelProperties());
    }
}
