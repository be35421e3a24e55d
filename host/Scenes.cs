/*
 * Builds the MainMenu and GamePlay scenes in code, creating one GameObject for each object that
 * the scripts' public fields point at, plus buttons whose click calls the script method of the
 * same name. Register hands both builders to the engine, which runs one builder on each load and
 * ignores activation changes until the scene is complete. GamePlay lays out six levels, each with
 * its own inactive player vehicle and spawn point. It then adds the parts of levels 2 to 6:
 * joints, sliders, stones, truck and road pieces. Slider actions go into Presses, which the host
 * reads for drag and release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes as code: the objects the scripts' public fields name, wired as the inspector
/// would. Materials and sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>What pressing (true) and releasing (false) each slider calls.</summary>
    public static Dictionary<Slider, Action<bool>> Presses = new Dictionary<Slider, Action<bool>>();

    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GamePlay", GamePlay);
    }

    /// <summary>
    /// A tag also adds a BoxCollider, which gives the host's touch, leave and hit commands a
    /// collider to find. SetActive comes after parenting, and during a build the engine ignores it,
    /// so waking waits for Load.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null)
        {
            go.tag = tag;
            go.AddComponent<BoxCollider>();
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>A button per public method of the target, named as the method; returns the last.</summary>
    static Button Buttons(GameObject parent, MonoBehaviour target, params string[] methods)
    {
        // Delegate.CreateDelegate binds each name to a parameterless method of target and throws
        // if none fits, so a misspelt name fails while the scene is built. Returns null when no
        // names are given.
        Button button = null;
        foreach (string method in methods)
            button = Button(parent, method, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
        return button;
    }

    static Button Button(GameObject parent, string name, UnityAction call)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    static Slider Slider(string name, GameObject parent)
    {
        Slider slider = Obj(name, parent).AddComponent<Slider>();
        // Every slider starts at 0.5 until a drag command sets it.
        slider.value = 0.5f;
        return slider;
    }

    static Transform Spot(string name, float x, float z)
    {
        GameObject go = Obj(name);
        go.transform.position = new Vector3(x, 0, z);
        return go.transform;
    }

    static void MainMenu()
    {
        MainMenuUI ui = Obj("MainMenuUI").AddComponent<MainMenuUI>();
        ui.mainMenu = Obj("MainMenu");
        ui.levelSelection = Obj("LevelSelection", null, false);
        ui.exitDial = Obj("ExitDialog");
        ui.rateUsDial = Obj("RateUsDialog");
        ui.HelpScreen = Obj("HelpScreen");
        // Each button carries its method's name, so "click Play" runs ui.Play.
        Buttons(ui.mainMenu, ui, "Play", "MoreFun", "RateUs", "Help", "Exit", "RemoveAds", "Restore");
        Buttons(ui.HelpScreen, ui, "CloseHelp");
        Buttons(ui.exitDial, ui, "NoExit", "YesExit");
        Buttons(ui.rateUsDial, ui, "RateUsNow", "RateUsLater", "RateUsNO");
        Buttons(ui.levelSelection, ui, "CloseLevelSelection");

        LevelSelection selection = ui.levelSelection.AddComponent<LevelSelection>();
        selection.lockSprite = new Sprite { name = "lock" };
        selection.pleaseWait = Obj("PleaseWait", ui.levelSelection);
        // Buttons Level1 to Level6 each get a disabled Lock image as a child and join
        // selectionButtons in order, so entry i-1 is level i.
        for (int i = 1; i <= 6; i++)
        {
            Button level = Buttons(ui.levelSelection, selection, "Level" + i);
            Obj("Lock", level.gameObject).AddComponent<Image>().enabled = false;
            selection.selectionButtons.Add(level);
        }
    }

    static void GamePlay()
    {
        // GamePlay is rebuilt on every load, so the previous scene's sliders are dropped before
        // the new ones are mapped.
        Presses.Clear();
        Material startMat = new Material("start"), rockMat = new Material("rock"), finalMat = new Material("final");

        // Scripts start and update in the order their objects are created here, because
        // Engine.Scripts walks the object list in that order.
        LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
        levels.storyBoard = new GameObject[6];
        // Level i uses Levels[i-1] and storyBoard[i-1]. All of them start inactive, and every
        // storyboard holds its own closeObjective button.
        for (int i = 1; i <= 6; i++)
        {
            levels.Levels.Add(Obj("Level" + i, null, false));
            levels.storyBoard[i - 1] = Obj("StoryBoard" + i, null, false);
            Buttons(levels.storyBoard[i - 1], levels, "closeObjective");
        }

        // GameLogic comes before PlayerManager so that it sees isRollerReach before PlayerManager clears it.
        GameLogic logic = Obj("GameLogic").AddComponent<GameLogic>();
        logic.pausedDial = Obj("PausedDialog", null, false);
        logic.GameOverDial = Obj("GameOverDialog", null, false);
        logic.LevelCompleteDial = Obj("LevelCompleteDialog", null, false);
        logic.FinalScene = Obj("FinalScene", null, false);
        logic.helpScreen = Obj("HelpScreen");
        logic.Loading = Obj("Loading");
        logic.timerText = Obj("Timer").AddComponent<Text>();
        logic.generalPanel = Obj("GeneralPanel", null, false);
        logic.generalText = Obj("GeneralText", logic.generalPanel).AddComponent<Text>();
        logic.arrow6 = Obj("Arrow");
        GameObject hud = Obj("Hud");
        Buttons(hud, logic, "OnGamePause", "showHelp");
        Buttons(hud, levels, "showStory");
        Buttons(logic.pausedDial, logic, "OnGameResume", "MainMenu");
        Buttons(logic.GameOverDial, logic, "OnGameReplay", "MainMenu");
        Buttons(logic.LevelCompleteDial, logic, "OnNextLevel", "OnGameReplay", "MainMenu");
        Buttons(logic.FinalScene, logic, "MainMenu");
        Buttons(logic.helpScreen, logic, "hideHelp");
        Obj("Fader").AddComponent<Fader>();

        PlayerManager players = Obj("PlayerManager").AddComponent<PlayerManager>();
        players.players = new GameObject[6];
        players.dummyActive = new GameObject[6];
        players.playerSpown = new Transform[6];
        // All six vehicles are named Vehicle and tagged Player, so host commands reach the first
        // active one. Spawn point i sits at x = 100*i, z = 10; for example, Spawn4 is at (300, 0,
        // 10).
        for (int i = 0; i < 6; i++)
        {
            GameObject level = levels.Levels[i];
            GameObject vehicle = Obj("Vehicle", null, false, "Player");
            vehicle.AddComponent<PlayerTask>();
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<RCCCarControllerV2>();
            players.players[i] = vehicle;
            players.dummyActive[i] = Obj("Dummy" + (i + 1), null, false);
            players.playerSpown[i] = Spot("Spawn" + (i + 1), 100 * i, 10);
            Obj("Terrain", level, true, "Terrain");
            // Only levels 1, 2 and 6 (i = 0, 1 and 5) get a Finish collider, placed at z = 500 on
            // the same x as their spawn.
            if (i == 0 || i == 1 || i == 5)
            {
                Obj("Finish", level, true, "Finish").transform.position = new Vector3(100 * i, 0, 500);
            }
        }

        // Level 2: the dump truck.
        GameObject dumpTruck = players.players[1];
        TruckControls truck = dumpTruck.AddComponent<TruckControls>();
        truck.Trailer = Slider("Trailer", dumpTruck);
        truck.Trailer_T = Obj("TrailerJoint", dumpTruck).transform;
        truck.Door = Slider("Door", dumpTruck);
        // DoorJoint is a child of TrailerJoint, so the door's hierarchy path runs through the
        // trailer.
        truck.Door_T = Obj("DoorJoint", truck.Trailer_T.gameObject).transform;
        // "drag Trailer" calls MoveTrailer(true), and "release Trailer" calls MoveTrailer(false);
        // the Door slider works the same way with MoveDoor.
        Presses[truck.Trailer] = truck.MoveTrailer;
        Presses[truck.Door] = truck.MoveDoor;
        truck.minTrailer = -45;
        truck.minDoor = -80;
        truck.Sound = Obj("TruckSound", dumpTruck, false);
        truck.TruckSnow1 = Obj("TruckSnow1", truck.Trailer_T.gameObject);
        // TruckSnow1 starts shown and TruckSnow2 hidden, both under the trailer joint.
        truck.TruckSnow2 = Obj("TruckSnow2", truck.Trailer_T.gameObject, false);

        // Level 3: the bulldozer and the stones it pushes off.
        logic.playerBulldozer = players.players[2];
        Obj("Loader", logic.playerBulldozer).AddComponent<Animator>();
        players.bullDozerControlls = Obj("BulldozerControls", null, false);
        // The lambdas fix the argument: true for BladeOn and false for BladeOff.
        Button(players.bullDozerControlls, "BladeOn", () => logic.Bulldozer(true));
        Button(players.bullDozerControlls, "BladeOff", () => logic.Bulldozer(false));
        Stones(levels.Levels[2], 5);

        // Level 4: the excavator, its bucket, the truck it loads and the drop location.
        GameObject excavator = players.players[3], level4 = levels.Levels[3];
        players.excavatorControlls = Obj("ExcavatorControls", null, false);
        ExcavatorControls controls = players.excavatorControlls.AddComponent<ExcavatorControls>();
        controls.Body = Slider("Body", players.excavatorControlls);
        controls.Elbow = Slider("Elbow", players.excavatorControlls);
        controls.Arm = Slider("Arm", players.excavatorControlls);
        controls.Hand = Slider("Hand", players.excavatorControlls);
        // The joints nest Body, Elbow, Arm and Hand under the excavator, so each joint's path
        // includes every joint above it.
        controls.Body_T = Obj("BodyJoint", excavator).transform;
        controls.Elbow_T = Obj("ElbowJoint", controls.Body_T.gameObject).transform;
        controls.Arm_T = Obj("ArmJoint", controls.Elbow_T.gameObject).transform;
        controls.Hand_T = Obj("HandJoint", controls.Arm_T.gameObject).transform;
        Presses[controls.Body] = controls.MoveBody;
        Presses[controls.Elbow] = controls.MoveElbow;
        Presses[controls.Arm] = controls.MoveArm;
        Presses[controls.Hand] = controls.MoveHand;
        // These are the limits the controls receive for each joint: body -90 to 90, elbow -30 to
        // 45, arm -40 to 40, hand -70 to 40.
        controls.minBody = -90;
        controls.maxBody = 90;
        controls.minElbow = -30;
        controls.maxElbow = 45;
        controls.minArm = -40;
        controls.maxArm = 40;
        controls.minHand = -70;
        controls.maxHand = 40;
        controls.Sound = Obj("ExcavatorSound", excavator, false);
        controls.SnowParticle = Obj("SnowParticle", level4, false);
        // The bucket hangs under the hand joint and carries a Bucket-tagged collider.
        ObjectControl bucket = Obj("Bucket", controls.Hand_T.gameObject, true, "Bucket").AddComponent<ObjectControl>();
        // One hidden Load object serves as both the bucket's Lift_Object and the controls'
        // SnowObject.
        bucket.Lift_Object = controls.SnowObject = Obj("Load", bucket.gameObject, false);
        GameObject truckToLoad = Obj("Truck", level4, true, "Truck");
        // Slot1 and Slot2 are hidden children of the truck being loaded.
        bucket.look1 = Obj("Slot1", truckToLoad, false);
        bucket.look2 = Obj("Slot2", truckToLoad, false);
        Obj("DropLocation", level4, true, "Location");
        Stones(level4, 4);

        // Levels 5 and 6: the road pieces, swept by the level 5 vehicle and finished by the roller.
        Sweeper(players.players[4], startMat, rockMat, finalMat);
        Obj("Anim", levels.Levels[4], true, "Anim");
        // The roller is not in the players array. It has its own spawn at (500, 0, 500) and no
        // PlayerTask.
        players.roller = Obj("Roller", null, false, "Player");
        players.roller.AddComponent<RCCCarControllerV2>();
        players.roller.AddComponent<Rigidbody>();
        Sweeper(players.roller, startMat, rockMat, finalMat);
        players.rollerSpown = Spot("RollerSpawn", 500, 500);
        players.rccCamera = Obj("Camera").AddComponent<RCCCarCamera>();
        // Levels 5 and 6 each get eleven RoadPiece objects, Road1 to Road11, each with a renderer
        // and a Mat. The Mats hold the same three Material instances that the sweepers use.
        foreach (GameObject level in new[] { levels.Levels[4], levels.Levels[5] })
        {
            for (int i = 1; i <= 11; i++)
            {
                GameObject piece = Obj("Road" + i, level, true, "RoadPiece");
                piece.AddComponent<MeshRenderer>();
                Mat mat = piece.AddComponent<Mat>();
                mat.startMat = startMat;
                mat.rockMat = rockMat;
                mat.finalMat = finalMat;
            }
        }
    }

    /// <summary>
    /// Adds one Sides collider, then count Stone-tagged stones named Stone1 upward, each with a
    /// Rigidbody and a SnowCheck.
    /// </summary>
    static void Stones(GameObject level, int count)
    {
        Obj("Sides", level, true, "Sides");
        for (int i = 1; i <= count; i++)
        {
            GameObject stone = Obj("Stone" + i, level, true, "Stone");
            stone.AddComponent<Rigidbody>();
            stone.AddComponent<SnowCheck>();
        }
    }

    /// <summary>
    /// Gives a vehicle a MaterialChange holding the shared materials, a Broom child with an
    /// Animator, and a Dust child.
    /// </summary>
    static void Sweeper(GameObject vehicle, Material startMat, Material rockMat, Material finalMat)
    {
        MaterialChange change = vehicle.AddComponent<MaterialChange>();
        change.startMat = startMat;
        change.rockMat = rockMat;
        change.finalMat = finalMat;
        change.anim = Obj("Broom", vehicle).AddComponent<Animator>();
        change.partiCle = Obj("Dust", vehicle);
    }
}
