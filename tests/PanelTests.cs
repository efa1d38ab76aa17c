/*
 * Checks what follows a battle. This covers the win and defeat panels, the rewards and records
 * written to PlayerPrefs, rank, the experience bar, and the HUD's pause, sound and menu buttons.
 * It also covers ads, the music player and the effect scripts. Most tests open a level with
 * Play.Open or finish one with Play.Win, drive it with taps, keys and time on the host, then read
 * panel texts with Play.Text, positions, PlayerPrefs and printed output. The last test builds each
 * effect alone and times when each one moves, fades or is destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PanelTests
{
    [Fact]
    public void WinPanelShowsTheBattleSavesTheRewardsAndItsButtonsLoad()
    {
        // After a win the panel moves into view at (0, 5, 0).
        Play.Win();
        Assert.Equal(new Vector3(0, 5, 0), GameObject.Find("winPlane").transform.position);
        Assert.Equal("You Win", Play.Text("winLoseText"));
        // The one-second battle shows as 00 : 01 both on the panel and on the clock.
        Assert.Equal("00 : 01", Play.Text("battleDuration"));
        Assert.Equal("00 : 01", Play.Text("clock"));
        Assert.Equal("0", Play.Text("baseConqueredText"));
        // The money shown matches the money saved.
        Assert.Equal(PlayerPrefs.GetInt("userMoney").ToString(), Play.Text("moneyCollectedText"));
        // Experience lands between 650 and 999. The 1 s time becomes the record for level 1 of
        // campaign 1, and campaign 1 moves on to level 2.
        Assert.InRange(PlayerPrefs.GetInt("userExperience"), 650, 999);
        Assert.Equal(1f, PlayerPrefs.GetFloat("userRecord_Level_1_Campaign_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("playerLevelForCampaign_1"));
        // At this experience the rank is the lowest, and its text and icon match.
        Assert.Equal("Soldier [lvl 0]", Play.Text("currentRankText"));
        Assert.Equal("rank0", GameObject.Find("rankIcon").GetComponent<Renderer>().material.mainTexture.name);
        // Pressing W and running two more seconds leaves experience unchanged, so the rewards are
        // saved once.
        int experience = PlayerPrefs.GetInt("userExperience");
        Host.Key(KeyCode.W);
        Host.Run(2f);
        Assert.Equal(experience, PlayerPrefs.GetInt("userExperience"));

        // The next-level button shows an ad and, within 1.6 s, loads the level selection scene.
        string said = Play.Output(() =>
        {
            Program.Tap("__nextLevel");
            Host.Run(1.6f);
        });
        // The load destroys the panel along with the battle scene.
        Assert.Contains("Interstitial ad shown", said);
        Assert.Equal("levelSelection-c#", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("winPlane"));
    }

    [Fact]
    public void DefeatPanelHidesNextMovesRetryAndPaysNothing()
    {
        Play.Open(calm: true);
        // Losing both bases ends the game, and by 3 s the panel shows the defeat.
        Play.Base("__PlayerGround").baseAlliance = baseManager.baseSide.enemy;
        Play.Base("__PlayerAerial").baseAlliance = baseManager.baseSide.enemy;
        Host.Run(3f);
        Assert.Equal("You Have Been Defeated !!", Play.Text("winLoseText"));
        // There is no next-level button, and the reload button moves to (6.145, 0, −4.35).
        Assert.Null(GameObject.Find("__nextLevel"));
        Assert.Equal(new Vector3(6.145f, 0, -4.35f), GameObject.Find("__reloadLevel").transform.localPosition);
        // A defeat pays nothing.
        Assert.Equal("0", Play.Text("moneyCollectedText"));
        Assert.Equal(0, PlayerPrefs.GetInt("userMoney"));

        // Reload first raises the loading cover to y 7.5 within a second.
        Program.Tap("__reloadLevel");
        Host.Run(1f);
        Assert.Equal(7.5f, GameObject.Find("nowLoading").transform.position.y);
        // It then reloads levelOne-1, with the finished flag cleared.
        Host.Run(0.6f);
        Assert.False(gameManager.GameIsFinished);
        Assert.Equal("levelOne-1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WinPanelRewardsARecordAndGoldTimeAndUnlocksTheNextLevelOfItsCampaign()
    {
        Play.Open(calm: true);
        // A gold time of 100 and a stored record of 50 are set before the win.
        PlayerPrefs.SetInt("tmpLevelGoldTime", 100);
        PlayerPrefs.SetFloat("userRecord_Level_1_Campaign_1", 50f);
        // Capturing both the enemy base and the outlander base wins the level.
        Play.Base("__Enemy").baseAlliance = baseManager.baseSide.captured;
        Play.Base("__Outlander").baseAlliance = baseManager.baseSide.captured;
        Host.Run(2.4f);
        // The win shows the gold badge and particles and replaces the stored 50 with 1.
        Assert.True(GameObject.Find("goldBadge").activeSelf);
        Assert.NotNull(GameObject.Find("particleFx(Clone)"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("userRecord_Level_1_Campaign_1"));
        // The money bounds are written as three summed parts, from 520 to 818.
        Assert.InRange(PlayerPrefs.GetInt("userMoney"), 220 + 100 + 200, 220 + 199 + 399);

        // Winning level 10 of campaign 1 leaves that campaign's level at 10.
        Play.Win("levelOne-10");
        Assert.Equal(10, PlayerPrefs.GetInt("playerLevelForCampaign_1"));

        // Winning level 3 of campaign 2 unlocks its level 4 and records level 3 under campaign 2.
        Play.Win("levelTwo-3");
        Assert.Equal(4, PlayerPrefs.GetInt("playerLevelForCampaign_2"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("userRecord_Level_3_Campaign_2"));
    }

    [Fact]
    public void RankFollowsExperienceBounds()
    {
        Host.Reset();
        // Worked: each 4000 experience raises the rank by one, so 3999 is rank 0, 4000 is 1, 19999
        // is 4 and 20000 is 5.
        int[] experience = { 0, 3999, 4000, 8000, 12000, 16000, 19999, 20000 };
        int[] rank = { 0, 0, 1, 2, 3, 4, 4, 5 };
        for (int i = 0; i < experience.Length; i++)
        {
            rankManager.updateRankState(experience[i]);
            Assert.Equal(rank[i], PlayerPrefs.GetInt("rankIndex"));
        }
        // Rank 5 is named General.
        Assert.Equal("General [lvl 5]", PlayerPrefs.GetString("currentRank"));
        // A negative value leaves the last rank, 5, in place.
        rankManager.updateRankState(-1);
        Assert.Equal(5, PlayerPrefs.GetInt("rankIndex"));
    }

    [Fact]
    public void XpBarScalesWithExperienceWithinItsCaps()
    {
        Host.Reset();
        PlayerPrefs.SetInt("userExperience", 4650);
        xpBarScaler bar = null;
        Host.Build(() =>
        {
            bar = new GameObject("xpBar").AddComponent<xpBarScaler>();
            bar.arrowObject = new GameObject("arrow");
        });
        // Worked for 4650 experience: position z is −3.3, scale z is 2.325, and the arrow sits at
        // 4650/2450 − 4.3 ≈ 1.898 − 4.3 ≈ −2.402.
        Host.Frame();
        Assert.Equal(-3.3f, bar.transform.localPosition.z, 3);
        Assert.Equal(2.325f, bar.transform.localScale.z, 3);
        Assert.Equal(4650f / 2450 - 4.3f, bar.arrowObject.transform.localPosition.z, 3);
        // At 50000 all three values reach their caps: position 0, scale 10, arrow 3.9.
        bar.xp = 50000;
        Host.Frame();
        Assert.Equal(0f, bar.transform.localPosition.z);
        Assert.Equal(10f, bar.transform.localScale.z);
        Assert.Equal(3.9f, bar.arrowObject.transform.localPosition.z);
    }

    [Fact]
    public void HudPausesAndResumesWithEscapeAndItsButtons()
    {
        Play.Open(calm: true);
        // Escape pauses after two frames: time runs at 0.001 rather than zero, the pause plane
        // shows, and its holder moves to y 4.
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Host.Frame();
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(GameObject.Find("pausePlane").activeSelf);
        Assert.Equal(4f, GameObject.Find("pauseHolder").transform.localPosition.y);
        // Resume restores time, destroys the pause plane and moves the holder to −5.
        Program.Tap("_resume");
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("pausePlane"));
        Assert.Equal(-5f, GameObject.Find("pauseHolder").transform.localPosition.y);
        // The pause button pauses at once, with no frame in between.
        Program.Tap("pauseBtn");
        Assert.Equal(0.001f, Time.timeScale);
        // Escape while paused resumes.
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HudSavesTheSoundChoiceAndReplayRestoresIt()
    {
        Play.Open(calm: true);
        Assert.True(hudManagaer.soundEnable);
        // Turning sound off saves 0 and pauses AudioListener.
        Program.Tap("_sound");
        Assert.False(hudManagaer.soundEnable);
        Assert.Equal(0, PlayerPrefs.GetInt("soundEnabled"));
        Assert.True(AudioListener.pause);
        Program.Tap("pauseBtn");
        Host.Frame();
        // Replay shows an ad, sets time back to 1 and reloads the HUD. The saved choice keeps
        // sound off, music included.
        string said = Play.Output(() =>
        {
            Program.Tap("_replay");
            Host.Run(0.5f);
        });
        Assert.Contains("Interstitial ad shown", said);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.False(hudManagaer.soundEnable);
        Assert.False(musicPlayer.globalSoundPlayFlag);
    }

    [Fact]
    public void HudMenuButtonsLoadTheirScenesAndItsPlaceFollowsTheScreen()
    {
        Play.Open(calm: true);
        // Back loads the scene saved under previousLevel.
        PlayerPrefs.SetString("previousLevel", "levels");
        Program.Tap("pauseBtn");
        Host.Frame();
        Program.Tap("_back");
        Host.Run(0.5f);
        Assert.Equal("levels", SceneManager.GetActiveScene().name);

        Play.Open(calm: true);
        Program.Tap("pauseBtn");
        Host.Frame();
        // The menu button loads menu-c#.
        Program.Tap("_menu");
        Host.Run(0.5f);
        Assert.Equal("menu-c#", SceneManager.GetActiveScene().name);

        Play.Open(calm: true);
        // Worked: on a 1600 by 1000 screen the HUD sits at 8.88 − 0.07 × 3 = 8.67 in x.
        Screen.width = 1600;
        Screen.height = 1000;
        Host.Frame();
        Assert.Equal(8.88f - 0.07f * 3f, GameObject.Find("HUD").transform.localPosition.x, 3);
    }

    [Fact]
    public void PauseShowsOneInterstitialEachTimeWhenAnAdScriptStarted()
    {
        Play.Open(calm: true);
        Host.Frame();
        string said = Play.Output(() =>
        {
            // Worked: three Escape presses pause, resume and pause again. Each pause shows one
            // interstitial, so there are two in all.
            foreach (int press in new[] { 1, 2, 3 })
            {
                Host.Key(KeyCode.Escape);
                Host.Frame();
            }
        });
        Assert.Equal(2, Play.Count(said, "Interstitial ad shown: interstitial-ad-unit"));

        Play.Open(calm: true);
        // With the ad object inactive, Escape still pauses but shows no interstitial and logs no
        // error.
        GameObject.Find("ReklamScript").SetActive(false);
        said = Play.Output(() =>
        {
            Host.Key(KeyCode.Escape);
            Host.Frame();
        });
        Assert.DoesNotContain("Interstitial", said);
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MusicPlayerIsMadeOnceAndKeptAndTroopsPlayTheirSound()
    {
        // The static first-instance flag is cleared so that this level creates the music player
        // itself.
        musicPlayerAlwaysAlive.initFirstInstance = false;
        Play.Open(calm: true);
        Host.Frame();
        Program.Tap("pauseBtn");
        Host.Frame();
        Program.Tap("_replay");
        Host.Run(0.5f);
        // After a replay there is still one music player, kept through the load, playing in a
        // loop.
        var music = UnityEngine.Object.FindObjectsOfType<musicPlayer>();
        AudioSource source = Assert.Single(music).GetComponent<AudioSource>();
        Assert.Equal("musicPlayerStatic", source.name);
        Assert.True(source.isPlaying && source.loop);
        // Once disabled, the source is switched back on by the next frame.
        source.enabled = false;
        Host.Frame();
        Assert.True(source.enabled);

        // A full ground troop sent to the neutral base plays a looping tank clip at volume 0.5.
        Program.Tap("__PlayerGround");
        Program.Tap("__PlayerGround");
        Program.Tap("__Neutral");
        Host.Run(0.1f);
        AudioSource engine = Play.Troops().Single().GetComponent<AudioSource>();
        Assert.Equal("tank", engine.clip.name);
        Assert.True(engine.loop && engine.isPlaying);
        Assert.Equal(0.5f, engine.volume);
    }

    [Fact]
    public void EffectsMoveFadeAndEndOnTime()
    {
        Host.Reset();
        GameObject cloudPrefab = null, target = null, far = null, near = null, scan = null, floating = null, stone = null, siren = null, circle = null, fade = null, follower = null;
        Host.Build(() =>
        {
            cloudPrefab = Host.Prefab("cloud");
            cloudPrefab.AddComponent<CloudMover>();
            new GameObject("FX").AddComponent<FXCreator>().cloudFX = new[] { cloudPrefab };
            far = new GameObject("far");
            far.transform.position = new Vector3(26, 0, 0);
            far.AddComponent<CloudMover>();
            near = new GameObject("near");
            near.transform.position = new Vector3(5, 0, 0);
            near.AddComponent<CloudMover>();
            scan = new GameObject("scan");
            scan.transform.position = new Vector3(0, 0, -7.49f);
            scan.AddComponent<ScanLineMover>();
            floating = new GameObject("floating");
            floating.AddComponent<MeshRenderer>().material = new Material(Shader.Find("text"));
            floating.AddComponent<TextMesh>();
            floating.AddComponent<globalTextMeshManager>();
            stone = new GameObject("stone");
            stone.AddComponent<stone>();
            siren = new GameObject("siren");
            siren.AddComponent<MeshRenderer>().material = new Material(Shader.Find("siren"));
            siren.AddComponent<AudioSource>();
            siren.AddComponent<sirenPlaneManager>();
            circle = new GameObject("circle");
            circle.AddComponent<waveCircleManager>();
            fade = new GameObject("fade");
            fade.AddComponent<MeshRenderer>().material = new Material(Shader.Find("fade")) { color = new Color(1, 0, 0, 1) };
            fade.AddComponent<resetMaterialColor>();
            fade.AddComponent<nowLoading>();
            target = new GameObject("target");
            target.transform.position = new Vector3(1, 2, 3);
            follower = new GameObject("follower");
            follower.AddComponent<followTarget>().targetToFollow = target;
        });
        // Seeding Random fixes whatever the effects choose from it.
        Random.InitState(1);
        // In one frame the cloud at x 26 is removed and the one at 5 drifts left. The scan line
        // wraps from −7.49 to 7.5, and the floating text gets its retreat message. The follower
        // jumps to its target, and the fade moves to (0, −3, 0) with its colour reset to
        // transparent white.
        Host.Frame();
        Assert.False(far);
        Assert.True(near.transform.position.x < 5f);
        Assert.Equal(7.5f, scan.transform.position.z);
        Assert.Equal(" ... Killed in retreat", floating.GetComponent<TextMesh>().text);
        Assert.Equal(new Vector3(1, 2, 3), follower.transform.position);
        Assert.Equal(new Vector3(0, -3, 0), fade.transform.position);
        Assert.Equal(new Color(1, 1, 1, 0), fade.GetComponent<Renderer>().material.color);
        // With canFade set, one second raises the fade cover to y 7.5 and makes it opaque.
        nowLoading.canFade = true;
        Host.Run(1f);
        Assert.Equal(7.5f, fade.transform.position.y);
        Assert.True(fade.GetComponent<Renderer>().material.color.a >= 1f);
        // The stone is gone within a second; the circle is not yet.
        Assert.False(stone);
        Assert.True(circle);
        // The circle is gone by about 3.1 s, while the floating text remains.
        Host.Run(2.1f);
        Assert.False(circle);
        Assert.True(floating);
        // The floating text is gone by about 4.1 s; the siren remains.
        Host.Run(1f);
        Assert.False(floating);
        Assert.True(siren);
        // The siren is gone by about 7.6 s.
        Host.Run(3.5f);
        Assert.False(siren);
        // By about 19.6 s the FX creator has spawned a cloud named CloudFX.
        Host.Run(12f);
        Assert.NotNull(GameObject.Find("CloudFX"));

        // Timestop stops time on its first frame.
        Host.Build(() => new GameObject("stop").AddComponent<Timestop>());
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
    }
}
