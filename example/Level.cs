// The start's battle level. Unity scenes are not written, so the level is built in code: every
// object with the components and fields its scripts use. Blank materials, textures and clips stand
// in for the art.
using UnityEngine;

/// <summary>
/// Builds the battle level in code when a level scene loads. Build checks the scene name, then
/// creates the camera, the ground, the managers, a troop prefab, five bases joined by four two-way
/// roads, the enemy and outlander minds, the HUD and the win panel. Along the way it sets each
/// script's fields to the objects that script reads. Base and Road make the map, and their node
/// IDs, reach lists and path arrays must agree with each other. Make, Look, Button and Text are the
/// small builders most objects go through, while prefabs from Host.Prefab stay out of the scene and
/// are only cloned.
/// </summary>
public static class Level
{
    /// <summary>The level scene the start opens; "endless-01" is a level too.</summary>
    public static string levelName = "levelOne-1";

    /// <summary>Builds the battle level when the scene is a level; false for any other scene.</summary>
    public static bool Build(string scene)
    {
        // "endless-01" is accepted whatever levelName holds. Any other name returns false, which
        // Program reports as a menu scene.
        if (scene != levelName && scene != "endless-01") return false;

        // Placed 20 units up and turned 90 degrees about x, the camera looks straight down on the
        // board in the x-z plane. An orthographic size of 6 shows 12 units of depth, close to the
        // ground's 13. The MainCamera tag is what Camera.main finds, and Program.Tap uses it.
        var camera = Make("Main Camera", null, new Vector3(0, 20, 0), Vector3.one);
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>().orthographicSize = 6;

        // The board is 22 by 13 units. The thin y scale keeps it flat under the objects placed at
        // y 0.1.
        var ground = Make("Ground", null, Vector3.zero, new Vector3(22, 0.1f, 13));
        ground.tag = "Deactivator";
        ground.AddComponent<BoxCollider>();

        Make("___SceneGraph", null, Vector3.zero, Vector3.one).AddComponent<sceneGraph>();
        // The clock text sits at z 5.5, near the top edge of a board that reaches z 6.5.
        // gameManager gets its GameObject, not the TextMesh.
        Make("gameManager", null, Vector3.zero, Vector3.one).AddComponent<gameManager>().GUIClockText = Text("clock", null, new Vector3(0, 1, 5.5f), "00 : 00").gameObject;

        var touch = Make("globalTouchManager", null, Vector3.zero, Vector3.one);
        touch.AddComponent<AudioSource>();
        // The circle starts at x -12 and z 10, outside the camera's view: a 1920 by 1080 screen at
        // size 6 shows x from about -10.7 to 10.7 and z from -6 to 6.
        touch.AddComponent<globalTouchManager>().selectionCircle = Look(Make("selectionCircle", null, new Vector3(-12, 0.19f, 10), Vector3.one), "selection");

        // Each component added to the prefab here is copied to every troop cloned from it.
        var troop = Host.Prefab("Troop");
        troop.tag = "Troop";
        // Look returns the object it was given, so the AudioSource lands on the troop itself.
        Look(troop, "troop").AddComponent<AudioSource>();
        troop.AddComponent<troopMover>();
        var troopAudio = troop.AddComponent<troopAudioManager>();
        troopAudio.tauntArray = new[] { Clip("taunt") };
        troopAudio.defaultPlaneSfx = new[] { Clip("plane") };
        troopAudio.defaultTankSfx = new[] { Clip("tank") };

        // Node 1 reaches only the neutral base 3; the aerial base 2 reaches every base.
        var playerGround = Base("PlayerGround", baseManager.baseSide.captured, baseManager.baseType.ground, 1, new Vector3(-7, 0.1f, -2), 30, 12, troop, 3);
        // With no reach arguments, params passes an empty array, not null.
        var playerAerial = Base("PlayerAerial", baseManager.baseSide.captured, baseManager.baseType.aerial, 2, new Vector3(-7, 0.1f, 3), 20, 5, troop);
        var neutral = Base("Neutral", baseManager.baseSide.neutral, baseManager.baseType.ground, 3, new Vector3(0, 0.1f, -2), 30, 5, troop, 1, 4, 5);
        var enemy = Base("Enemy", baseManager.baseSide.enemy, baseManager.baseType.ground, 4, new Vector3(7, 0.1f, -2), 30, 8, troop, 3, 5);
        var outlander = Base("Outlander", baseManager.baseSide.outlander, baseManager.baseType.ground, 5, new Vector3(3, 0.1f, 3.5f), 30, 6, troop, 3, 4);

        // Each road is walked forward from its first base and in reverse from its second.
        var road13 = Road(1, 3, new Vector3(-3.5f, 0.1f, -3.5f));
        // Road returns the forward path at index 0 and the reverse at index 1. Each base lists
        // only the paths that start at it; for example, road13[1] runs from 3 to 1, so it belongs
        // to the neutral base. The aerial base gets no paths, so its troops have no path to follow
        // and go straight to their target.
        var road34 = Road(3, 4, new Vector3(3.5f, 0.1f, -3.5f));
        var road35 = Road(3, 5, new Vector3(1.5f, 0.1f, 1));
        var road45 = Road(4, 5, new Vector3(5.5f, 0.1f, 1));
        playerGround.pathsToNodesInReach = new[] { road13[0] };
        neutral.pathsToNodesInReach = new[] { road13[1], road34[0], road35[0] };
        enemy.pathsToNodesInReach = new[] { road34[1], road45[0] };
        outlander.pathsToNodesInReach = new[] { road35[1], road45[1] };

        // The object is kept in enemyAI because the endless manager below is given it.
        var enemyAI = Make("enemyMastermind", null, new Vector3(0, 0, 8), Vector3.one);
        var enemyMind = enemyAI.AddComponent<enemyMastermind>();
        enemyMind.useNewWave = true;
        // The endless scene sends three waves of power 6, 8 and 10; any other level sends one wave
        // of power 6.
        enemyMind.numberOfWaves = scene == "endless-01" ? 3 : 1;
        enemyMind.wavesPower = scene == "endless-01" ? new[] { 6, 8, 10 } : new[] { 6 };
        // One send flag per wave, all false at start, so this array's length must match
        // wavesPower.
        enemyMind.wavesSendFlag = new bool[enemyMind.wavesPower.Length];
        enemyMind.troops = troop;
        enemyMind.sirenPlane = Host.Prefab("sirenPlane");
        Look(enemyMind.sirenPlane, "siren").AddComponent<AudioSource>();
        enemyMind.sirenPlane.AddComponent<sirenPlaneManager>().sirenSfx = Clip("siren");
        enemyMind.waveCircle = Host.Prefab("waveCircle");
        Look(enemyMind.waveCircle, "waveCircle").AddComponent<waveCircleManager>();

        var outlanderMind = Make("outlanderMastermind", null, Vector3.zero, Vector3.one).AddComponent<outlanderMastermind>();
        outlanderMind.outlanderIsInTheScene = true;
        outlanderMind.troops = troop;

        BuildHud();
        BuildWinPlane();

        // The loading cover has the ground's size, so it spans the whole board. Program.Look reads
        // its material alpha.
        Look(Make("nowLoading", null, Vector3.zero, new Vector3(22, 0.1f, 13)), "loading").AddComponent<nowLoading>();
        var cloud = Host.Prefab("cloud");
        Look(cloud, "cloud").AddComponent<CloudMover>();
        // The cloud is a prefab, so FXCreator can only clone it; the cloud itself is never
        // updated.
        Make("FXCreator", null, Vector3.zero, Vector3.one).AddComponent<FXCreator>().cloudFX = new[] { cloud };

        var music = Host.Prefab("musicPlayer");
        music.AddComponent<AudioSource>();
        music.AddComponent<musicPlayer>();
        music.AddComponent<bgAudioManager>().bgMusicArray = new[] { Clip("music") };
        // The music player is a prefab that musicPlayerAlwaysAlive receives as a reference.
        Make("musicPlayerAlwaysAlive", null, Vector3.zero, Vector3.one).AddComponent<musicPlayerAlwaysAlive>().musicPlayerObject = music;

        // The stub ads client only prints this unit id when an ad is shown.
        Make("ReklamScript", null, Vector3.zero, Vector3.one).AddComponent<ReklamScript>().interstitialAdUnitId = "interstitial-ad-unit";

        if (scene == "endless-01")
        {
            // The endless manager exists only in the endless scene. Its wave text starts empty, so
            // Program.Look skips it until text is set.
            var endless = Make("endlessManager", null, Vector3.zero, Vector3.one).AddComponent<endlessManager>();
            endless.enemyAI = enemyAI;
            endless.wave3dText = Text("waveText", null, new Vector3(-5, 1, 5.5f), "").gameObject;
        }
        return true;
    }

    static void BuildHud()
    {
        // The HUD sits near the top-right corner. Children offset by (-8.88, y, -5.14) land back
        // over the board's centre; for example, the pause plane ends up at world (0, 3.5, 0).
        var hud = Make("HUD", null, new Vector3(8.88f, 3, 5.14f), Vector3.one);
        hud.AddComponent<AudioSource>();
        var manager = hud.AddComponent<hudManagaer>();
        // Two blank 1 by 1 textures fill the sound button's texture array.
        manager.soundBtnTextures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        manager.pausePlane = Look(Make("pausePlane", hud.transform, new Vector3(-8.88f, 0.5f, -5.14f), new Vector3(22, 0.1f, 13)), "pause");
        manager.soundButton = Button("_sound", hud.transform, new Vector3(-1.5f, 0, 0), new Vector3(1, 0.1f, 1));
        // The pause button is created but not stored on the manager.
        Button("pauseBtn", hud.transform, Vector3.zero, new Vector3(1, 0.1f, 1));
        // Raised above the board while paused, and below the ground otherwise.
        manager.pauseHolder = Make("pauseHolder", hud.transform, new Vector3(-8.88f, -5, -5.14f), Vector3.one);
        string[] buttons = { "_resume", "_replay", "_menu", "_back" };
        // The four buttons sit 3 units apart at x -4.5, -1.5, 1.5 and 4.5, centred on the holder.
        for (int i = 0; i < buttons.Length; i++) Button(buttons[i], manager.pauseHolder.transform, new Vector3(-4.5f + 3 * i, 0, 0), new Vector3(2.5f, 0.1f, 1.2f));
    }

    static void BuildWinPlane()
    {
        // The panel covers the board; its holder undoes the panel's scale for the parts on it.
        var panel = Make("winPlane", null, Vector3.zero, new Vector3(20, 1, 12));
        // Look returns the panel, so the collider goes on the panel itself.
        Look(panel, "winPlane").AddComponent<BoxCollider>();
        panel.AddComponent<AudioSource>();
        var win = panel.AddComponent<winPlane>();
        win.tapOpen = Clip("tapOpen");
        win.boomFx = Clip("boom");
        // Six blank textures named rank0 to rank5.
        win.rankTextures = new Texture2D[6];
        for (int i = 0; i < win.rankTextures.Length; i++) win.rankTextures[i] = new Texture2D(1, 1) { name = "rank" + i };
        // The holder's scale (0.05, 1, 1/12) is the inverse of the panel's (20, 1, 12): 20 × 0.05
        // = 1 and 12 × 1/12 = 1. Its children therefore get world scale 1, and their local
        // positions count in board units.
        win.holder = Make("holder", panel.transform, Vector3.zero, new Vector3(0.05f, 1, 1 / 12f));
        Transform holder = win.holder.transform;
        win.winLoseText = Text("winLoseText", holder, new Vector3(0, 0, 4)).gameObject;
        string[] figures = { "battleDuration", "unitDestroyedText", "unitLostText", "baseConqueredText", "baseLostText", "successfullRetreatText" };
        string[] rewards = { "experienceGainedText", "moneyCollectedText", "experienceIntText", "currentRankText" };
        // Figures fill indexes 0 to 5 and rewards 6 to 9, and the assignments below depend on that
        // order. Figures stand in a column at x -5, rewards at x 3, both starting at z 2.5 and
        // dropping one unit per row.
        var texts = new GameObject[figures.Length + rewards.Length];
        for (int i = 0; i < figures.Length; i++) texts[i] = Text(figures[i], holder, new Vector3(-5, 0, 2.5f - i)).gameObject;
        for (int i = 0; i < rewards.Length; i++) texts[figures.Length + i] = Text(rewards[i], holder, new Vector3(3, 0, 2.5f - i)).gameObject;
        win.battleDuration = texts[0];
        win.unitDestroyedText = texts[1];
        win.unitLostText = texts[2];
        win.baseConqueredText = texts[3];
        win.baseLostText = texts[4];
        win.successfullRetreatText = texts[5];
        win.experienceGainedText = texts[6];
        win.moneyCollectedText = texts[7];
        win.experienceIntText = texts[8];
        win.currentRankText = texts[9];
        win.rankIcon = Look(Make("rankIcon", holder, new Vector3(6, 0, -0.5f), Vector3.one), "rankIcon");
        // The buttons are almost flat, 0.001 thick, and all share one size.
        var buttonScale = new Vector3(3.5f, 0.001f, 1.4f);
        win.nextButton = Button("__nextLevel", holder, new Vector3(6.145f, 0, -4.35f), buttonScale);
        win.reloadButton = Button("__reloadLevel", holder, new Vector3(1.5f, 0, -4.35f), buttonScale);
        // The back-to-menu button is not stored on winPlane.
        Button("__backToMenu", holder, new Vector3(-3, 0, -4.35f), buttonScale);
        win.xpBar = Look(Make("xpBar", holder, new Vector3(0, 0, -3), Vector3.one), "xpBar");
        // The arrow starts at the same spot as the bar.
        win.xpBar.AddComponent<xpBarScaler>().arrowObject = Look(Make("xpArrow", holder, new Vector3(0, 0, -3), Vector3.one), "xpArrow");
        // The badge and the scan line hang on the panel, not the holder, so they take the panel's
        // 20 by 12 scale.
        win.goldBadge = Look(Make("goldBadge", panel.transform, Vector3.zero, Vector3.one), "goldBadge");
        win.scanLine = Look(Make("scanLine", panel.transform, new Vector3(0, 0.5f, 0), Vector3.one), "scanLine");
        win.particleFx = Host.Prefab("particleFx");
        win.particleFx.AddComponent<stone>();
    }

    /// <summary>
    /// Makes one base tagged "Base" and sets up its manager. The reach list becomes nodesInReach,
    /// but pathsToNodesInReach must be set afterwards by the caller. The counters and bubble carry
    /// the node ID in their names, so names differ between bases, and Program.Tap finds objects by
    /// name.
    /// </summary>
    public static baseManager Base(string name, baseManager.baseSide side, baseManager.baseType type, int nodeID, Vector3 at, int capacity, int population, GameObject troop, params int[] reach)
    {
        var place = Make(name, null, at, Vector3.one);
        place.tag = "Base";
        Look(place, "base").AddComponent<BoxCollider>();
        var manager = place.AddComponent<baseManager>();
        manager.baseAlliance = side;
        manager.baseAppliance = type;
        manager.nodeID = nodeID;
        manager.nodesInReach = reach;
        manager.baseCapacity = capacity;
        manager.baseStartingPopulation = population;
        // Each side gets six materials from Materials.
        manager.neutralBaseMeterial = Materials("neutral");
        manager.capturedBaseMeterial = Materials("captured");
        manager.enemyBaseMeterial = Materials("enemy");
        manager.outlanderBaseMeterial = Materials("outlander");
        // The population counter sits one unit above the base.
        manager.populationCounter = Text("populationCounter" + nodeID, place.transform, Vector3.up).gameObject;
        manager.selectedUnitBubble = Look(Make("selectedUnitBubble" + nodeID, place.transform, new Vector3(0.5f, 1, 0.5f), Vector3.one), "bubble");
        manager.selectedUnitCounter = Text("selectedUnitCounter" + nodeID, place.transform, new Vector3(0.5f, 1, 0.5f)).gameObject;
        manager.troops = troop;
        return manager;
    }

    // The road between two nodes: a forward path and its reverse over the same waypoints.
    static GameObject[] Road(int from, int to, params Vector3[] points)
    {
        // Both paths share these waypoints. The names carry both node IDs, as in "waypoint13_0".
        var waypoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++) waypoints[i] = Make("waypoint" + from + to + "_" + i, null, points[i], Vector3.one).transform;
        var paths = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The paths are named "path1-3" and "path3-1" for Road(1, 3).
            paths[i] = Make("path" + (i == 0 ? from + "-" + to : to + "-" + from), null, Vector3.zero, Vector3.one);
            var path = paths[i].AddComponent<pathManager>();
            path.fromNodeID = i == 0 ? from : to;
            path.toNodeID = i == 0 ? to : from;
            path.waypoints = waypoints;
            // Only the second path is reversed; troopMover walks it from the last waypoint to the
            // first.
            path.reverseMode = i == 1;
        }
        return paths;
    }

    /// <summary>
    /// The parent is set before position and scale, so both are relative to it; with a null parent
    /// they are world values.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = localPosition;
        made.transform.localScale = localScale;
        return made;
    }

    /// <summary>
    /// The new renderer gets a fresh material named after the argument. Returning the same object
    /// lets calls chain.
    /// </summary>
    static GameObject Look(GameObject shown, string material)
    {
        shown.AddComponent<MeshRenderer>().material = Blank(material);
        return shown;
    }

    static GameObject Button(string name, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        // The button's material carries the button's own name.
        var button = Look(Make(name, parent, localPosition, localScale), name);
        button.AddComponent<BoxCollider>();
        return button;
    }

    static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text = "")
    {
        // The text object also gets a renderer with a material named "text"; Program.Look prints a
        // text only while that renderer is enabled.
        var mesh = Look(Make(name, parent, localPosition, Vector3.one), "text").AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    // Ground and aerial materials for fortification levels 1 to 3, in that order.
    static Material[] Materials(string side)
    {
        // Even indexes are ground and odd are aerial, and i / 2 + 1 gives the level. For example,
        // i 0 gives "-ground-1", i 1 "-aerial-1" and i 5 "-aerial-3".
        var materials = new Material[6];
        for (int i = 0; i < materials.Length; i++) materials[i] = Blank(side + (i % 2 == 0 ? "-ground-" : "-aerial-") + (i / 2 + 1));
        return materials;
    }

    static Material Blank(string name) => new Material(Shader.Find("Standard")) { name = name };
    /// <summary>
    /// A clip of 44100 samples at 44100 Hz on one channel lasts one second; no samples are written
    /// into it.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);
}
