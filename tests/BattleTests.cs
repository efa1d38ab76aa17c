/*
 * Drives the battle scripts through a headless host and checks bases, taps, troops, the enemy and
 * outlander minds, the clock, and win or loss. Each test starts from Host.Reset. It then either
 * builds a small scene with Level.Base inside Host.Build or opens a level through Play.Open. It
 * advances game time with Host.Frame, Host.Run or Play.Until and asserts on the objects and on the
 * static counters of gameManager. Play.Output captures what the scripts print, so refusals, attack
 * notices and wave sends can be checked by their text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void CapturedBaseGrowsAboutOneASecondUpToItsCapacity()
    {
        Host.Reset();
        // GameIsFinished is a static flag, so it is set here rather than left as an earlier test
        // put it.
        gameManager.GameIsFinished = false;
        baseManager captured = null, neutral = null;
        Host.Build(() =>
        {
            // The sixth and seventh arguments are capacity and starting population: this base
            // starts at 3 and may grow to 10.
            captured = Level.Base("Captured", baseManager.baseSide.captured, baseManager.baseType.ground, 1, Vector3.zero, 10, 3, null);
            neutral = Level.Base("Neutral", baseManager.baseSide.neutral, baseManager.baseType.ground, 2, new Vector3(5, 0, 0), 10, 3, null);
        });
        // After 2.5 s the captured base has gone from 3 to 5, about one unit a second, and its
        // counter text matches the number.
        Host.Run(2.5f);
        Assert.Equal(5, captured.baseCurrentPopulation);
        Assert.Equal("5", captured.populationCounter.GetComponent<TextMesh>().text);
        // Ten more seconds would give 15 if growth went on, so an exact 10 shows that growth stops
        // at capacity.
        Host.Run(10f);
        Assert.Equal(10, captured.baseCurrentPopulation);
        Assert.Equal("10", captured.populationCounter.GetComponent<TextMesh>().text);
        // The neutral base keeps its starting 3, so only the captured side grows.
        Assert.Equal(3, neutral.baseCurrentPopulation);
    }

    [Fact]
    public void BaseDiscFollowsCapacityAndMaterialFollowsSideAndFortification()
    {
        Host.Reset();
        baseManager place = null;
        Host.Build(() =>
        {
            place = Level.Base("Fort", baseManager.baseSide.captured, baseManager.baseType.aerial, 1, Vector3.zero, 40, 3, null);
            // Both values are set inside Host.Build, before the first frame, so the first update
            // already sees them.
            place.baseFortification = 2;
            place.baseScaleCorrection = 1.2f;
        });
        // One frame is enough for the disc scale, the counter scale, the material and the name to
        // follow the settings.
        Host.Frame();
        Assert.Equal(2.76f, place.transform.localScale.x, 3);
        Assert.Equal(0.41f, place.populationCounter.transform.localScale.x, 3);
        // The material name is expected to carry side, type and fortification in the form
        // "captured-aerial-2".
        Assert.StartsWith("captured-aerial-2", place.GetComponent<Renderer>().material.name);
        // A captured aerial base is renamed with a player-aerial prefix.
        Assert.StartsWith("__PlayerAerialBase_", place.name);
    }

    [Fact]
    public void PlayerSelectsSendsAlongThePathAndCapturesAWeakerNeutralBase()
    {
        Play.Open(calm: true);
        baseManager home = Play.Base("__PlayerGround"), neutral = Play.Base("__Neutral");
        // A finger goes down on the base, then lifts: one tap.
        Host.Touch(Camera.main.WorldToScreenPoint(home.transform.position), TouchPhase.Began);
        Host.Frame();
        Program.Tap("__PlayerGround");
        // The first tap half-selects the home base: 6 of its 12 units.
        Assert.True(home.isHalfSelected);
        Assert.False(home.isDoubleSelected);
        Assert.Equal(6, home.totalSelectedUnit);
        // While a base is selected, targets in its reach, such as the neutral base, are
        // highlighted.
        Assert.True(neutral.isHighlighted);
        // The selected-unit counter text only changes on the following frame.
        Host.Frame();
        Assert.Equal("6", home.selectedUnitCounter.GetComponent<TextMesh>().text);
        Program.Tap("__PlayerGround");
        // A second tap on the same base selects all 12.
        Assert.Equal(12, home.totalSelectedUnit);
        // Tapping a target sends one troop with the whole selection along path1-3 and clears the
        // selection.
        Program.Tap("__Neutral");
        Host.Run(0.1f);
        troopMover troop = Assert.Single(Play.Troops());
        Assert.Equal(12, troop.troopPower);
        Assert.Equal("path1-3", troop.pathToFollow.name);
        Assert.Null(globalTouchManager.selectedBase);

        // Play.Until runs frames until the troop is destroyed on arrival, for at most 12 s; a
        // destroyed Unity object compares as false.
        Play.Until(() => !troop, 12f);
        Assert.False(troop);
        Assert.Equal(baseManager.baseSide.captured, neutral.baseAlliance);
        // Worked: 12 attackers against 5 neutral defenders leave 12 − 5 = 7 in the captured base,
        // and both destroyed and lost units count those 5.
        Assert.Equal(7, neutral.baseCurrentPopulation);
        Assert.StartsWith("captured-ground-1", neutral.GetComponent<Renderer>().material.name);
        Assert.Equal(1, gameManager.baseCaptured);
        Assert.Equal(5, gameManager.unitDestroyed);
        Assert.Equal(5, gameManager.unitLost);
    }

    [Fact]
    public void TouchManagerRefusesTargetsOutOfReachDeselectsOnTheGroundAndLetsAerialBasesReachAll()
    {
        Play.Open(calm: true);
        Program.Tap("__PlayerGround");
        // A ground base cannot reach the enemy base, so the refusal is printed and the selection
        // is dropped.
        string said = Play.Output(() => Program.Tap("__Enemy"));
        Assert.Contains("There is no way!", said);
        Assert.Null(globalTouchManager.selectedBase);
        // Half a second later no troop exists, so nothing was sent.
        Host.Run(0.5f);
        Assert.Empty(Play.Troops());

        Program.Tap("__PlayerGround");
        // A tap on the ground plane clears the selection.
        Program.Tap("Ground");
        Assert.False(Play.Base("__PlayerGround").isHalfSelected);
        Assert.Null(globalTouchManager.selectedBase);

        // An aerial base can reach the enemy base: its troop is aerial, has no path and heads
        // straight for the enemy base's transform.
        Program.Tap("__PlayerAerial");
        Program.Tap("__Enemy");
        Host.Run(0.1f);
        troopMover troop = Assert.Single(Play.Troops());
        Assert.Equal(troopMover.troopType.aerial, troop.troopAppliance);
        Assert.Null(troop.pathToFollow);
        Assert.Equal(Play.Base("__Enemy").transform, troop.destination);
    }

    /// <summary>
    /// Sends a troop of the given side and power from one base to another by hand, then runs until
    /// the troop is destroyed on arrival, at most 10 s. The returned reference points to a
    /// destroyed object, so callers check the bases, not the troop.
    /// </summary>
    static troopMover Send(baseManager from, baseManager to, troopMover.troopSide side, int power)
    {
        // The troop is cloned from the source base's own prefab at that base's position.
        var troop = Object.Instantiate(from.troops, from.transform.position, Quaternion.identity).GetComponent<troopMover>();
        troop.destination = to.transform;
        troop.troopAlliance = side;
        troop.troopPower = power;
        troop.speed = 4f;
        Play.Until(() => !troop, 10f);
        return troop;
    }

    [Fact]
    public void TroopsReinforceTheirOwnSideFailAgainstAStrongerBaseAndCountARetreat()
    {
        Play.Open(calm: true);
        baseManager home = Play.Base("__PlayerGround"), enemy = Play.Base("__Enemy");
        // Capacity 1 sits below both populations, and growth stops at capacity, so growth cannot
        // change the counts during the sends.
        home.baseCapacity = enemy.baseCapacity = 1;
        // A troop on its own side reinforces the base: 12 + 4 = 16.
        Send(Play.Base("__PlayerAerial"), home, troopMover.troopSide.player, 4);
        Assert.Equal(16, home.baseCurrentPopulation);

        // Three attackers fail against the enemy base, which keeps its side with 5 units and shows
        // its population after the attack. The 3 attackers count as lost.
        Send(home, enemy, troopMover.troopSide.player, 3);
        Assert.Equal(baseManager.baseSide.enemy, enemy.baseAlliance);
        Assert.Equal(5, enemy.baseCurrentPopulation);
        Assert.True(enemy.showPopulationAfterAttack);
        Assert.Equal(3, gameManager.unitLost);

        // Worked: 5 enemy units meet 2 defenders, so the home base falls with 5 − 2 = 3 enemy
        // units. With the retreat bonus, successfullRetreat becomes 1, and unitLost still rises by
        // the 2 defenders, from 3 to 5.
        home.baseCurrentPopulation = 2;
        home.goodRetreatBonus = true;
        Send(enemy, home, troopMover.troopSide.enemy, 5);
        Assert.Equal(baseManager.baseSide.enemy, home.baseAlliance);
        Assert.Equal(3, home.baseCurrentPopulation);
        Assert.StartsWith("enemy-ground-1", home.GetComponent<Renderer>().material.name);
        Assert.Equal(1, gameManager.baseLost);
        Assert.Equal(1, gameManager.successfullRetreat);
        Assert.Equal(5, gameManager.unitLost);
        // Losing a base does not count as capturing one.
        Assert.Equal(0, gameManager.baseCaptured);
    }

    [Fact]
    public void TroopWalksAReversePathFromItsLastWaypoint()
    {
        Host.Reset();
        troopMover troop = null;
        Host.Build(() =>
        {
            var path = new GameObject("path").AddComponent<pathManager>();
            path.reverseMode = true;
            // The waypoints are in forward order: first at (0,0,5), last at (3,0,0).
            path.waypoints = new[] { new GameObject("first").transform, new GameObject("last").transform };
            path.waypoints[0].position = new Vector3(0, 0, 5);
            path.waypoints[1].position = new Vector3(3, 0, 0);
            troop = new GameObject("troop").AddComponent<troopMover>();
            troop.pathToFollow = path.transform;
            troop.destination = new GameObject("target").transform;
            troop.speed = 1f;
        });
        // Worked: in reverse mode the troop heads for the last waypoint first. From the origin at
        // speed 1 it covers the 3 units to (3,0,0) in 3 s; a forward walk would have headed toward
        // z 5.
        Host.Run(3f);
        Assert.Equal(3f, troop.transform.position.x, 2);
        Assert.Equal(0f, troop.transform.position.z, 2);
    }

    [Fact]
    public void EnemySendsATroopEachCheckPeriod()
    {
        Play.Open();
        // The outlander mind is switched off, so the only troops counted are the enemy's.
        GameObject.Find("outlanderMastermind").SetActive(false);
        // Within 2.2 s the enemy prints an attack notice and sends one troop along path4-3.
        Assert.Contains("Attack at", Play.Output(() => Host.Run(2.2f)));
        troopMover troop = Assert.Single(Play.Troops());
        Assert.Equal(troopMover.troopSide.enemy, troop.troopAlliance);
        Assert.Equal("path4-3", troop.pathToFollow.name);
        // Base population plus troop power is 9 or 10, so the troop's units were taken out of the
        // base.
        Assert.InRange(Play.Base("__Enemy").baseCurrentPopulation + troop.troopPower, 9, 10);
        // Five seconds later a second troop is out.
        Host.Run(5f);
        Assert.Equal(2, Play.Troops().Length);
    }

    /// <summary>
    /// Builds a scene for one enemy decision. It holds an enemy aerial source with the given
    /// population, and a target of the given side and population 5 units away. Both bases have
    /// capacity 0, and the enemy mind has a wild-selection chance of 0. It runs 2.1 s, which is
    /// long enough for the first send seen in the test above, and returns both bases.
    /// </summary>
    static baseManager[] EnemyRig(int population, baseManager.baseSide targetSide, int targetPopulation)
    {
        Host.Reset();
        // Both flags are static and are set false before the rig is built.
        gameManager.GameIsFinished = gameManager.enemyLost = false;
        var bases = new baseManager[2];
        Host.Build(() =>
        {
            var troop = Host.Prefab("troop");
            troop.tag = "Troop";
            troop.AddComponent<troopMover>();
            bases[0] = Level.Base("source", baseManager.baseSide.enemy, baseManager.baseType.aerial, 1, Vector3.zero, 0, population, troop, 2);
            bases[1] = Level.Base("target", targetSide, baseManager.baseType.ground, 2, new Vector3(5, 0, 0), 0, targetPopulation, troop, 1);
            var mind = new GameObject("enemy").AddComponent<enemyMastermind>();
            mind.troops = troop;
            mind.chanceForWildSelection = 0f;
        });
        Host.Run(2.1f);
        return bases;
    }

    [Fact]
    public void EnemySizesItsAttackByThePopulationRatio()
    {
        // Worked: 20 units against 4 give a troop of 8 to 13, and the source keeps exactly 20
        // minus the troop.
        baseManager[] bases = EnemyRig(20, baseManager.baseSide.neutral, 4);
        troopMover troop = Assert.Single(Play.Troops());
        Assert.InRange(troop.troopPower, 8, 13);
        Assert.Equal(20 - troop.troopPower, bases[0].baseCurrentPopulation);

        // With 1 unit and a target already on its own side, nothing is sent and the population
        // stays at 1.
        bases = EnemyRig(1, baseManager.baseSide.enemy, 0);
        Assert.Empty(Play.Troops());
        Assert.Equal(1, bases[0].baseCurrentPopulation);
    }

    [Fact]
    public void EnemySendsEachWaveOnceAfterItsSleep()
    {
        Host.Reset();
        gameManager.GameIsFinished = gameManager.enemyLost = false;
        Host.Build(() =>
        {
            var mind = new GameObject("enemy").AddComponent<enemyMastermind>();
            mind.troops = Host.Prefab("troop");
            mind.troops.tag = "Troop";
            mind.troops.AddComponent<troopMover>();
            mind.sirenPlane = Host.Prefab("siren");
            mind.waveCircle = Host.Prefab("circle");
            mind.waveCircle.AddComponent<waveCircleManager>();
            mind.useNewWave = true;
            // The mind sleeps 30 s before the waves and waits 5 s between them. It has two waves,
            // of power 3 and 4, each with a sent flag starting false.
            mind.newWaveStartSleep = 30;
            mind.waveSendCooldownDelay = 5;
            mind.wavesPower = new[] { 3, 4 };
            mind.wavesSendFlag = new bool[2];
            Level.Base("enemy", baseManager.baseSide.enemy, baseManager.baseType.ground, 1, Vector3.zero, 0, 5, mind.troops);
        });
        // No wave goes out in the first 29 s.
        Assert.DoesNotContain("Send a Wave!", Play.Output(() => Host.Run(29f)));
        // In the next 30 s each wave ID appears exactly once and no other ID appears, so a sent
        // wave is not sent again.
        string said = Play.Output(() => Host.Run(30f));
        Assert.Equal(1, Play.Count(said, "created backup enemy plane ID: 0"));
        Assert.Equal(1, Play.Count(said, "created backup enemy plane ID: 1"));
        Assert.Equal(2, Play.Count(said, "created backup enemy plane"));
    }

    [Fact]
    public void EndlessLevelSendsAWaveAfterItsSleepAndCountsTheWavesDown()
    {
        // The endless level's sleep is cut to 5 s so that the first wave comes quickly.
        Play.Open("endless-01");
        GameObject.Find("enemyMastermind").GetComponent<enemyMastermind>().newWaveStartSleep = 5;
        Host.Run(4f);
        // Before the sleep ends, three waves remain.
        Assert.Equal("3 Wave to go", Play.Text("waveText"));
        // By 10 s wave 0 has gone and the count drops to two.
        string said = Play.Output(() => Host.Run(6f));
        Assert.Equal(1, Play.Count(said, "created backup enemy plane ID: 0"));
        Assert.Equal("2 Wave to go", Play.Text("waveText"));
        // The wave brings a siren plane and an aerial troop of power 6, which the wave circle
        // takes as its target.
        Assert.NotNull(GameObject.Find("sirenPlane(Clone)"));
        troopMover wave = Play.Troops().Single(t => t.name.StartsWith("EnemyBackUpTroop_"));
        Assert.Equal(troopMover.troopType.aerial, wave.troopAppliance);
        Assert.Equal(6, wave.troopPower);
        Assert.Equal(wave.gameObject, GameObject.Find("waveCircle").GetComponent<waveCircleManager>().target);
    }

    [Fact]
    public void OutlanderSendsTroopsAndStaysOffWhenNotInTheScene()
    {
        Play.Open();
        // With the enemy mind off, an outlander ground troop appears within 3.2 s.
        GameObject.Find("enemyMastermind").SetActive(false);
        Host.Run(3.2f);
        Assert.Contains(Play.Troops(), t => t.troopAlliance == troopMover.troopSide.outlander && t.name.StartsWith("OutlanderGroundTroop_"));

        Host.Reset();
        GameObject mind = null;
        // Built on its own outside a level, the outlander mind ends up inactive.
        Host.Build(() => mind = new GameObject("outlander").AddComponent<outlanderMastermind>().gameObject);
        Assert.False(mind.activeSelf);
    }

    [Fact]
    public void ClockShowsGameTimeAndStopsWithTimeScale()
    {
        Play.Open(calm: true);
        Host.Run(2.5f);
        // After 2.5 s of running the clock reads 00 : 03.
        Assert.Equal("00 : 03", Play.Text("clock"));
        // With timeScale at 0, one more second leaves the clock unchanged.
        Time.timeScale = 0f;
        Host.Run(1f);
        Assert.Equal("00 : 03", Play.Text("clock"));
    }

    [Fact]
    public void GameStatusFindsWinLossAndAFallenSide()
    {
        Play.Open(calm: true);
        // Capturing the enemy base marks the enemy as lost within about a second; the outlander
        // still stands, so the game goes on.
        Play.Base("__Enemy").baseAlliance = baseManager.baseSide.captured;
        Host.Run(1.1f);
        Assert.True(gameManager.enemyLost);
        Assert.False(gameManager.outlanderLost);
        Assert.False(gameManager.GameIsFinished);
        // Total gameplay time is saved to PlayerPrefs while play runs.
        Assert.True(PlayerPrefs.GetFloat("totalGameplayTime") > 0f);

        Play.Open(calm: true);
        // Losing both player bases ends the game as a loss.
        Play.Base("__PlayerGround").baseAlliance = baseManager.baseSide.enemy;
        Play.Base("__PlayerAerial").baseAlliance = baseManager.baseSide.enemy;
        Host.Run(1.1f);
        Assert.True(gameManager.GameIsFinished);
        Assert.Equal("LOSE", gameManager.winOrLose);

        // A win sets the result to WIN.
        Play.Win();
        Assert.Equal("WIN", gameManager.winOrLose);
    }
}
