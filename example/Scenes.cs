/*
 * Builds the objects of five scenes and registers each builder in Engine.Scenes under the name the
 * scripts load it by. Obj and Ui create tagged, placed and possibly inactive objects. Fill then
 * wires each script's unset public object fields by reflection, taking objects from a per-scene
 * name map, so fields of the same name in different scripts get one shared object. The two race
 * scenes share Track for the HUD and controllers, and Body and PlayerCar for the cars. The
 * multiplayer scene hands its finished cars to Photon's DefaultPool by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out the five scenes the scripts load, as the editor's scenes would hold them: each script
/// where its callers imply, with its inspector values. Blank objects stand in for art, and each
/// object is named after the field that holds it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Nothing is built here: each entry holds the builder method for whatever loads that key.
    /// Three keys differ from their method names: GrassLandScene, Lobby2Scene and
    /// GrassLandMultiPlayerScene.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["GameMode"] = GameMode;
        Engine.Scenes["GrassLandScene"] = GrassLand;
        Engine.Scenes["Lobby2Scene"] = Lobby;
        Engine.Scenes["GrassLandMultiPlayerScene"] = GrassLandMultiPlayer;
    }

    /// <summary>
    /// Components go to the GameObject constructor. SetParent is told not to keep the world
    /// position, so at and scale are local to the parent, or world values when there is no parent.
    /// They default to the origin and unit scale, and the active state is applied last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3? at = null, Vector3? scale = null, params Type[] components)
    {
        var g = new GameObject(name, components) { tag = tag };
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = at ?? Vector3.zero;
        g.transform.localScale = scale ?? Vector3.one;
        g.SetActive(active);
        return g;
    }

    /// <summary>A piece of the user interface, with a RectTransform.</summary>
    static GameObject Ui(string name, GameObject parent, bool active = true, params Type[] components)
    {
        // RectTransform is appended after the requested components, so any UI piece carries one
        // even when no other component is asked for.
        return Obj(name, parent, active, components: components.Concat(new[] { typeof(RectTransform) }).ToArray());
    }

    /// <summary>
    /// Makes a UI child that carries one component of type T and returns that component, not the
    /// object.
    /// </summary>
    static T Text<T>(string name, GameObject parent) where T : Component
    {
        return Ui(name, parent, true, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Fills each unset object field of the script with the object of that name in the scene, or
    /// a new one under the parent, so that what several scripts name alike is one object.
    /// </summary>
    static void Fill(Component script, GameObject parent, Dictionary<string, GameObject> named)
    {
        // Walks from the script's own class up through its base classes and stops at either
        // MonoBehaviour, so public fields declared in intermediate classes are filled too.
        // DeclaredOnly visits each field only at the level that declares it.
        for (Type type = script.GetType(); type != typeof(MonoBehaviour) && type != typeof(Photon.MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // Fields the caller already set are kept, as are fields that do not hold Unity
                // objects. Transform fields stay as the caller left them, which is why
                // CarController's Center is assigned by hand.
                if (field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(Transform)) continue;
                // Audio clips and materials become bare named assets made on the spot; they are
                // never put in the name map, so scripts do not share them.
                if (field.FieldType == typeof(AudioClip) || field.FieldType == typeof(Material))
                {
                    var asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                    asset.name = field.Name;
                    field.SetValue(script, asset);
                    continue;
                }
                // The first field with a given name creates a blank object under this parent and
                // records it. Later Fill calls in the same scene reuse it, whatever parent they
                // pass.
                if (!named.TryGetValue(field.Name, out GameObject g))
                {
                    g = named[field.Name] = Obj(field.Name, parent);
                }
                // A GameObject field takes the object itself; a component field takes the object's
                // existing component of that type, or one added now. For example,
                // PlayerCarScript.WheelFL finds named["WheelFL"] from Body and receives the
                // WheelCollider already on it.
                object value = field.FieldType == typeof(GameObject) ? g
                    : g.GetComponent(field.FieldType) ?? g.AddComponent(field.FieldType);
                field.SetValue(script, value);
            }
        }
    }

    /// <summary>
    /// Keys objects by their names; ToDictionary throws if two of the given objects share a name.
    /// </summary>
    static Dictionary<string, GameObject> Named(params GameObject[] objects)
    {
        return objects.ToDictionary(g => g.name);
    }

    static void MainMenu()
    {
        GameObject canvas = Ui("MainMenuCanvas", null, true, typeof(Canvas));
        var named = Named(canvas);
        var menu = canvas.AddComponent<MainMenuButtonsControllerScript>();
        menu.ButtonPositionDelay = 0.3f;
        string[] buttons = { "Play", "MultiPlayer", "Upgrades", "Store", "Quit" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each button waits off screen until it slides to the place of its _Disabled marker.
            named[buttons[i]] = Obj(buttons[i], canvas, at: new Vector3(-800, 200 - 80 * i, 0));
            // Each marker sits at x 0 on its button's row, 80 below the previous row. For
            // Upgrades, i is 2, giving y 200 − 160 = 40, so the button starts at (−800, 40) and
            // its marker is at (0, 40).
            named[buttons[i] + "_Disabled"] = Obj(buttons[i] + "_Disabled", canvas, at: new Vector3(0, 200 - 80 * i, 0));
        }
        var containers = new List<RectTransform>();
        // Each pair is a container and the text inside it; the containers are kept in this order
        // for the resolution adjuster.
        foreach (var pair in new[] { ("VirtualCurrencyContainer", "virtualCurrencyText"), ("PlayerNameContainer", "PlayerName"), ("TopScoreContainer", "topScoreText") })
        {
            GameObject container = named[pair.Item1] = Ui(pair.Item1, canvas);
            named[pair.Item2] = Ui(pair.Item2, container, true, typeof(Text));
            containers.Add((RectTransform)container.transform);
        }
        named["GettingNamePanel"] = Ui("GettingNamePanel", canvas);
        named["NameField"] = Ui("NameField", named["GettingNamePanel"], true, typeof(InputField));
        named["LoadingPanel"] = LoadingPanel(canvas);
        named["CarsCollectionMainPage"] = Obj("CarsCollectionMainPage", canvas);
        // The store's car collection starts hidden while the main page's collection, with its
        // three rival cars, is shown.
        named["CarsCollectionStoreMenu"] = Obj("CarsCollectionStoreMenu", canvas, false);
        for (int i = 1; i <= 3; i++)
        {
            named["RivalCar" + i] = Obj("RivalCar" + i, named["CarsCollectionMainPage"]);
        }
        named["Store_Menu"] = Ui("Store_Menu", canvas, false);
        named["Upgrades_Menu"] = Ui("Upgrades_Menu", canvas, false);
        // Runs only after every menu object is in the map, because any field name still missing
        // here gets a new blank object under the canvas.
        Fill(menu, canvas, named);

        var store = named["Store_Menu"].AddComponent<StoreMenuScript>();
        // Set by hand so each menu gets its own hidden NotEnoughCoins; through Fill both menus
        // would share one object of that name.
        store.NotEnoughCoins = Ui("NotEnoughCoins", named["Store_Menu"], false);
        // The store's three cars are set directly because the map's RivalCar1 to RivalCar3 are the
        // main page cars, which Fill would otherwise bind here.
        store.RivalCar1 = Obj("RivalCar1", named["CarsCollectionStoreMenu"], components: typeof(StoreMenuCarRotator));
        store.RivalCar2 = Obj("RivalCar2", named["CarsCollectionStoreMenu"], components: typeof(StoreMenuCarRotator));
        store.RivalCar3 = Obj("RivalCar3", named["CarsCollectionStoreMenu"], components: typeof(StoreMenuCarRotator));
        for (int i = 1; i <= 3; i++)
        {
            // Each car has a button group holding a price button and a select button, named so
            // Fill binds the store fields of the same names.
            GameObject carButtons = named["RivalCar" + i + "Buttons"] = Ui("RivalCar" + i + "Buttons", named["Store_Menu"]);
            named["RivalCar" + i + "PriceButton"] = Ui("RivalCar" + i + "PriceButton", carButtons);
            named["RivalCar" + i + "SelectButton"] = Ui("RivalCar" + i + "SelectButton", carButtons);
        }
        Fill(store, named["Store_Menu"], named);

        var upgrades = named["Upgrades_Menu"].AddComponent<UpgradeMenuScript>();
        upgrades.NotEnoughCoins = Ui("NotEnoughCoins", named["Upgrades_Menu"], false);
        Fill(upgrades, named["Upgrades_Menu"], named);

        // Heights pair with the containers by order: the currency container gets 300 on 4:3 and
        // 320 on 3:2, the player name 250 and 270, and the top score 200 and 220.
        Adjuster(typeof(ResolutionGuiAdjustmentScript), canvas, containers.ToArray(), new float[] { 300, 250, 200 }, new float[] { 320, 270, 220 });
    }

    /// <summary>
    /// A resolution adjuster of its scene: each of the four classes holds the same three fields,
    /// the objects it places and their heights on 4:3 and 3:2 screens.
    /// </summary>
    static void Adjuster(Type type, GameObject parent, RectTransform[] gui, float[] fourRatioThree, float[] threeRatioTwo)
    {
        // The three fields are looked up by name on the given type, so one helper serves classes
        // that share field names but no base type.
        Component adjuster = Obj(type.Name, parent).AddComponent(type);
        type.GetField("GuiObjects").SetValue(adjuster, gui);
        type.GetField("YpositionsFourRatioThree").SetValue(adjuster, fourRatioThree);
        type.GetField("YpositionsThreeRatioTwo").SetValue(adjuster, threeRatioTwo);
    }

    /// <summary>
    /// A hidden panel with its script and the car image that script uses; MainMenu and GameMode
    /// each build their own.
    /// </summary>
    static GameObject LoadingPanel(GameObject canvas)
    {
        GameObject panel = Ui("LoadingPanel", canvas, false);
        panel.AddComponent<LoadingPanelScript>().LoadingCarImage = Ui("LoadingCarImage", panel);
        return panel;
    }

    /// <summary>
    /// The loading panel is assigned before Fill, so Fill leaves that field alone and builds only
    /// what else the controller needs.
    /// </summary>
    static void GameMode()
    {
        GameObject canvas = Ui("GameModeCanvas", null, true, typeof(Canvas));
        var mode = Obj("GameModeController", canvas).AddComponent<GameModeControllerScript>();
        mode.LoadingPanel = LoadingPanel(canvas);
        Fill(mode, canvas, Named(canvas));
    }

    static void Lobby()
    {
        GameObject canvas = Ui("LobbyCanvas", null, true, typeof(Canvas));
        var named = Named(canvas);
        GameObject manager = Obj("Lobby2Manager", canvas);
        manager.AddComponent<PhotonView>().viewID = 1;
        var lobby = manager.AddComponent<Lobby2ManagerScript>();
        // These ten panels start hidden, while the name panel with its input field is shown.
        foreach (string panel in new[] { "LobbyPanel", "ConnectingPanel", "ConnectionFailedPanel", "CreateRoomPanel", "CreateRoomNameLoadingPanel",
            "CreateRoomFailedPanel", "GameInProgressPanel", "RoomIsFullPanel", "NewPlayerJoinedPanel", "SinglePlayerModePanel" })
        {
            named[panel] = Ui(panel, canvas, false);
        }
        named["NamePanel"] = Ui("NamePanel", canvas);
        named["NameStartingPanel"] = Ui("NameStartingPanel", named["NamePanel"], true, typeof(InputField));
        named["RoomNameField"] = Ui("RoomNameField", named["CreateRoomPanel"], true, typeof(InputField));
        named["RoomsListPanel"] = Ui("RoomsListPanel", named["LobbyPanel"]);
        Ui("ConnectingImage", named["ConnectingPanel"], true, typeof(ConnectingImageRotator));

        GameObject loading = named["LoadingPanel"] = Ui("LoadingPanel", canvas, false);
        // This loading panel waits up to 60 seconds, and its timer text and label are made as its
        // children.
        lobby.LP = loading.AddComponent<LoadingPanel>();
        lobby.LP.LoadingTime = 60;
        lobby.LP.Timer = Text<Text>("Timer", loading);
        lobby.LP.LoadingText = Ui("LoadingText", loading);

        // Shown while the race loads, so it counts in running time.
        GameObject waiting = named["LoadingObject"] = Ui("LoadingObject", canvas);
        // Five seconds, with its own Timer and LoadingText children, distinct from those of the
        // 60-second panel.
        var wait = waiting.AddComponent<WaitingPanelScript>();
        wait.LoadingTime = 5;
        wait.Timer = Text<Text>("Timer", waiting);
        wait.LoadingText = Ui("LoadingText", waiting);

        // The room row is built with no parent, its four text fields are set by hand, and it is
        // passed to Engine.Prefab as the row the lobby script holds.
        GameObject row = Ui("Row_Room", null);
        lobby.Row_Room = row.AddComponent<Row_Room_Container_Script>();
        lobby.Row_Room.Number = Text<Text>("Number", row);
        lobby.Row_Room.Name = Text<Text>("Name", row);
        lobby.Row_Room.Players = Text<Text>("Players", row);
        lobby.Row_Room.Status = Text<Text>("Status", row);
        Engine.Prefab(row);
        // Runs last, so the panels, fields and loading objects recorded above are what the lobby
        // script's same-named fields receive.
        Fill(lobby, canvas, named);

        // Only the room list is placed: 100 on 4:3 screens and 120 on 3:2.
        Adjuster(typeof(LobbyResolutionGuiAdjustment), canvas, new[] { (RectTransform)named["RoomsListPanel"].transform }, new float[] { 100 }, new float[] { 120 });
    }

    /// <summary>What both race scenes hold: the ground, the controller, the HUD, the end line and the touch buttons.</summary>
    static Dictionary<string, GameObject> Track(bool multiPlayer)
    {
        // The ground is 80 wide and 400 long, centred at z 100 with its top at y 0. It therefore
        // spans z −100 to 300 and holds the end line at z 200.
        Obj("Ground", tag: "Terrain", at: new Vector3(0, -0.5f, 100), scale: new Vector3(80, 1, 400), components: typeof(BoxCollider));
        GameObject hud = Ui("Hud", null, true, typeof(Canvas));
        var named = Named(hud);
        // The controller sits outside the HUD, but any object Fill has to create for it goes under
        // the HUD.
        var controller = Obj("GrassLandGameController").AddComponent<GrassLandGameController>();
        named["SettingUpTheGamePanel"] = Ui("SettingUpTheGamePanel", hud, false);
        named["RaceStartPanel"] = Ui("RaceStartPanel", hud, false);
        named["StartTimmer"] = Ui("StartTimmer", named["RaceStartPanel"], true, typeof(Text));
        named["DuringGameTimerObject"] = Ui("DuringGameTimerObject", hud, false);
        named["GameTimer"] = Ui("GameTimer", named["DuringGameTimerObject"], true, typeof(Text));
        named["GameScore"] = Ui("GameScore", hud, true, typeof(Text));
        named["GameCoins"] = Ui("GameCoins", hud, true, typeof(Text));
        named["MegaPunch"] = Ui("MegaPunch", hud, false, typeof(PointerTrackerMegaPunch));
        // Runs once the timer, score, coin and punch objects are recorded, so the controller gets
        // these and not blanks.
        Fill(controller, hud, named);

        // The buttons controller is filled from the same map, so fields that share a name with the
        // game controller's point at the same objects.
        var buttons = Obj("GrassLandButtonsController").AddComponent<GrassLandButtonsControllerScript>();
        named["GameOverPanel"] = Ui("GameOverPanel", hud, false);
        foreach (string text in new[] { "GameResultText", "PositionText", "RewardText", "ScoreText" })
        {
            named[text] = Ui(text, named["GameOverPanel"], true, typeof(Text));
        }
        named["GamePausePanel"] = Ui("GamePausePanel", hud, false);
        Fill(buttons, hud, named);

        // The four touch controls are shown and left out of the map, so no script field is bound
        // to them.
        Ui("Accelarator", hud, true, typeof(PointerTrackerAccelarator));
        Ui("Brake", hud, true, typeof(PointerTrackerBrake));
        Ui("LeftArrow", hud, true, typeof(PointerTrackerLeftArrow));
        Ui("RightArrow", hud, true, typeof(PointerTrackerRightArrow));
        Obj("EndLine", at: new Vector3(0, 1, 200), scale: new Vector3(80, 4, 1), components: new[] { typeof(BoxCollider), typeof(EndLineScript) });
        Obj("MultiPlayerSceneFlag", components: typeof(MultiPlayerSceneFlag));

        // The adjuster class depends on the mode, while the values stay the same: score at 300 on
        // 4:3 and 320 on 3:2, coins at 260 and 280.
        Adjuster(multiPlayer ? typeof(GrassLandMultiPlayerResolutionGuiAdjustment) : typeof(GrassLandResolutionGuiAdjustment), null,
            new[] { (RectTransform)named["GameScore"].transform, (RectTransform)named["GameCoins"].transform }, new float[] { 300, 260 }, new float[] { 320, 280 });
        // The map is returned so the multiplayer scene can put its panel under the HUD, found in
        // the map by the canvas name "Hud".
        return named;
    }

    static GameObject PunchPrefab()
    {
        // A single punch object is made per race scene and given to every car there as its
        // MegaPunchHitObject.
        return Engine.Prefab(Obj("MegaPunchHit", tag: "MegaPunchHit", components: new[] { typeof(BoxCollider), typeof(MegaPunchHitMovingScript) }));
    }

    /// <summary>A car with its own wheels, punch marker and effects.</summary>
    static GameObject Body(string name, string tag, Vector3 at, Dictionary<string, GameObject> named)
    {
        // Every car gets a rigidbody and a box collider. Its wheels, punch marker and effects are
        // recorded in the caller's map, so Fill binds that car's own parts.
        GameObject car = Obj(name, tag: tag, at: at, components: new[] { typeof(Rigidbody), typeof(BoxCollider) });
        foreach (var wheel in new[] { ("WheelFL", -1, 1), ("WheelFR", 1, 1), ("WheelRL", -1, -1), ("WheelRR", 1, -1) })
        {
            // The sign pairs place the wheels: WheelFR is at (0.9, −0.1, 1.4) and WheelRL at
            // (−0.9, −0.1, −1.4).
            var collider = Obj(wheel.Item1, car, at: new Vector3(0.9f * wheel.Item2, -0.1f, 1.4f * wheel.Item3), components: typeof(WheelCollider)).GetComponent<WheelCollider>();
            collider.radius = 0.4f;
            collider.suspensionDistance = 0.2f;
            named[wheel.Item1] = collider.gameObject;
        }
        // The punch marker is 3 units ahead of the car's centre; the gas and nitro effects start
        // hidden.
        named["MegaPunchPosition"] = Obj("MegaPunchPosition", car, at: new Vector3(0, 0, 3));
        named["PoisonGas"] = Obj("PoisonGas", car, false, components: typeof(PoisonGasScript));
        named["carNitro"] = Obj("carNitro", car, false, components: typeof(NitroScript));
        named["carShield"] = Obj("carShield", car, false);
        return car;
    }

    static GameObject PlayerCar(int number, bool multiPlayer, GameObject punch)
    {
        // A fresh map per car keeps its wheels and effects apart from those of the other cars.
        var named = new Dictionary<string, GameObject>();
        GameObject car = Body("PlayerCar" + number, "Player", new Vector3(0, 0.5f, 0), named);
        var driving = car.AddComponent<PlayerCarScript>();
        driving.maxSteer = 30;
        // Car number n has torque 200 + 50n and top speed 140 + 10n: car 1 gets 250 and 150, car 3
        // gets 350 and 170.
        driving.maxTorque = 200 + 50 * number;
        driving.topSpeed = 140 + 10 * number;
        driving.decellarationSpeed = 300;
        driving.centerOfMass = new Vector3(0, -0.3f, 0);
        driving.MegaPunchHitObject = punch;
        Fill(driving, car, named);
        // The collision script shares the car's map, so it sees the same effect objects as the
        // driving script.
        Fill(car.AddComponent<CollidingObjectsDetectionScript>(), car, named);
        if (multiPlayer)
        {
            // An online car starts with its driving script off, gravity off and every collider
            // off. The observed enabler holds a reference to each of these parts.
            driving.enabled = false;
            var view = car.AddComponent<PhotonView>();
            var enabler = car.AddComponent<PlayerEnablerGrassLand>();
            view.ObservedComponents.Add(enabler);
            enabler.playerCarScript = driving;
            enabler.MainCollider = car.GetComponent<BoxCollider>();
            enabler.colliderMesh = car.AddComponent<MeshCollider>();
            enabler.PlayerRigidBody = car.GetComponent<Rigidbody>();
            enabler.PlayerRigidBody.useGravity = false;
            // These must follow Fill, because the driving script's wheel fields are only bound to
            // the Body's wheel colliders there.
            enabler.FL = driving.WheelFL;
            enabler.FR = driving.WheelFR;
            enabler.RL = driving.WheelRL;
            enabler.RR = driving.WheelRR;
            foreach (Collider collider in new Collider[] { enabler.MainCollider, enabler.colliderMesh, enabler.FL, enabler.FR, enabler.RL, enabler.RR })
            {
                collider.enabled = false;
            }
            enabler.MainCamera = Obj("MainCamera", car, false);
            Fill(enabler, car, named);
        }
        return car;
    }

    static void GrassLand()
    {
        Track(false);
        GameObject punch = PunchPrefab();
        // Laid out before the cars, so that it starts first and the two cars not chosen never do.
        var activator = Obj("PlayerSelectedCarActivator").AddComponent<PlayerSelectedCarActivator>();
        activator.PlayerCar1 = PlayerCar(1, false, punch);
        activator.PlayerCar2 = PlayerCar(2, false, punch);
        activator.PlayerCar3 = PlayerCar(3, false, punch);

        // The first path is named Path_Track and the others Path_Track2 and Path_Track3. The paths
        // sit at x −3, 0 and 3, each with waypoints at z 40, 80, 120 and 160.
        for (int i = 1; i <= 3; i++)
        {
            GameObject path = Obj(i == 1 ? "Path_Track" : "Path_Track" + i, components: typeof(PathScript));
            for (int w = 1; w <= 4; w++)
            {
                Obj("Waypoint" + w, path, at: new Vector3(3 * (i - 2), 0.5f, 40 * w));
            }
        }
        // Lanes of the three AI cars; the player cars start at x 0.
        float[] lanes = { -8, 8, 16 };
        for (int i = 1; i <= 3; i++)
        {
            var named = new Dictionary<string, GameObject>();
            GameObject car = Body("AICar" + i, "AI", new Vector3(lanes[i - 1], 0.5f, 0), named);
            var ai = car.AddComponent<AICarScript>();
            ai.maxSteer = 5;
            ai.maxTorque = 250;
            ai.topSpeed = 140;
            ai.decellarationSpeed = 300;
            ai.centerOfMass = new Vector3(0, -0.3f, 0);
            ai.sensorLength = 15;
            ai.sidewaySensorsLength = 4;
            ai.frontSensorStartPoint = 2.5f;
            ai.frontSensorSideDistance = 1;
            ai.frontSensorsAngle = 30;
            ai.avoidSpeed = 30;
            ai.waitToReverse = 2;
            ai.reverseFor = 3;
            ai.respawnWait = 6;
            ai.RayOriginateHeight = 0.2f;
            ai.MegaPunchHitObject = punch;
            Fill(ai, car, named);
            Fill(car.AddComponent<RivalCarCollidingObjectsDetectionScript>(), car, named);
            // A separate object is placed at each wheel collider's local position and linked to
            // that collider. Names with an F, WheelFL and WheelFR, get the front-wheel script;
            // WheelRL and WheelRR get the rear one.
            foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
            {
                GameObject mesh = Obj(wheel + "Mesh", car, at: named[wheel].transform.localPosition);
                if (wheel.Contains("F")) mesh.AddComponent<AIWheelScriptFrontWheels>().myWheelCollider = named[wheel].GetComponent<WheelCollider>();
                else mesh.AddComponent<AIWheelScriptRearWheels>().myWheelCollider = named[wheel].GetComponent<WheelCollider>();
            }
        }

        // Each pickup is tagged with its own name and laid out at z 20, 40, 60, 80 and 100.
        // PoisonBox has no script, so its null type is filtered out and it keeps only the
        // collider.
        var pickups = new[] { ("Coin", typeof(CoinRotatorScript)), ("Nitro", typeof(NitroRotatorScript)), ("Shield", typeof(ShieldRotatorScript)), ("PoisonBox", null), ("MegaPunch", typeof(MegaPunchRotator)) };
        for (int i = 0; i < pickups.Length; i++)
        {
            var components = new[] { typeof(BoxCollider), pickups[i].Item2 }.Where(t => t != null).ToArray();
            Obj(pickups[i].Item1 + "Pickup", tag: pickups[i].Item1, at: new Vector3(0, 0.5f, 20 + 20 * i), components: components);
        }
        // The obstacle stands at x −8, in the lane where AICar1 starts.
        Obj("Obstacle", tag: "Obstacle", at: new Vector3(-8, 1, 30), scale: new Vector3(3, 2, 1), components: typeof(BoxCollider));
        GameObject gate = Obj("AluminiumGate", at: new Vector3(0, 0, 190), components: typeof(AluminiumGateScript));
        gate.GetComponent<AluminiumGateScript>().AluminiumGateContainer = Obj("AluminiumGateContainer", gate);
        Obj("Fence", at: new Vector3(-40, 1, 100), components: typeof(FenceMeshMerge));

        // A separate car, 40 to the side, driven by CarController. Its Center is set by hand
        // because Fill skips Transform fields; with an empty map, every other object field gets a
        // new child of this car.
        GameObject free = Obj("Car", at: new Vector3(40, 0.5f, 0), components: typeof(Rigidbody));
        var driven = free.AddComponent<CarController>();
        driven.Center = Obj("Center", free, at: new Vector3(0, -0.3f, 0)).transform;
        driven.MaxTorque = 500;
        driven.TireRotation = 10;
        driven.LeftSteeringSpeed = -30;
        driven.RightSteeringSpeed = 30;
        driven.ForwardAccelarationSpeed = 500;
        driven.BackwardAccelarationSpeed = 300;
        driven.BrakeValue = 1000;
        Fill(driven, free, new Dictionary<string, GameObject>());
    }

    static void GrassLandMultiPlayer()
    {
        Dictionary<string, GameObject> named = Track(true);
        var manager = Obj("NetworkManagerGrassLand").AddComponent<NetworkManagerGrassLand>();
        manager.ConnectionFailedPanel = Ui("ConnectionFailedPanel", named["Hud"], false);
        for (int i = 1; i <= 4; i++)
        {
            // The four spawn fields are set by name; x is 4i − 10, giving −6, −2, 2 and 6.
            typeof(NetworkManagerGrassLand).GetField("SpawnPoint" + i).SetValue(manager, Obj("SpawnPoint" + i, at: new Vector3(4 * i - 10, 0.5f, 0)).transform);
        }
        // These names must match the pool keys registered below.
        manager.PlayerCar1Name = "PlayerCar1";
        manager.PlayerCar2Name = "PlayerCar2";
        manager.PlayerCar3Name = "PlayerCar3";
        // The online cars are prefabs in Unity's Resources folder, which Photon's pool takes by name.
        GameObject punch = PunchPrefab();
        // The cars are stored under PlayerCar1 to PlayerCar3, the same names given to the network
        // manager above.
        var pool = (DefaultPool)PhotonNetwork.PrefabPool;
        for (int i = 1; i <= 3; i++)
        {
            pool.Prefabs["PlayerCar" + i] = Engine.Prefab(PlayerCar(i, true, punch));
        }
    }
}
