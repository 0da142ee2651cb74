// The engine's scenes are not in these files: this builds their objects from the game's own
// classes, with the public fields set the way a scene sets them, and registers them in build order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Build order follows registration: MainMenu 0, InAppPurchase 1, LevelSelection 2, Loading
        // 3, MainScene 4. The two empty builders make no objects.
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("InAppPurchase", () => { });
        Engine.Register("LevelSelection", () => { });
        Engine.Register("Loading", () => Add<Loading>("Loading"));
        Engine.Register("MainScene", MainScene);
    }

    static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, 0, z);
        // Set after the position; the parent setter keeps the world position, so x and z are world
        // coordinates, not offsets.
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// The new object holds its Transform, T and any components T requires.
    /// </summary>
    static T Add<T>(string name, float x = 0, float z = 0, GameObject parent = null) where T : Component =>
        Make(name, x, z, parent).AddComponent<T>();

    static GameObject Hidden(GameObject made)
    {
        // During a build Wake does nothing, so hiding an object here sends no messages.
        made.SetActive(false);
        return made;
    }

    static Collider Solid(string name, string tag, float x, float z, float radius, bool trigger, GameObject parent = null)
    {
        var solid = Add<Collider>(name, x, z, parent);
        solid.gameObject.tag = tag;
        // Contacts treat every collider as a sphere: two touch when their centres are no farther
        // apart than the sum of their radii.
        solid.radius = radius;
        solid.isTrigger = trigger;
        return solid;
    }

    static void MainMenu()
    {
        var menu = Add<GameStart>("Menu");
        menu.ExitWind = Make("ExitWindow");
        menu.VolumeOff = new Sprite("VolumeOff");
        menu.VolumeOnB = new Sprite("VolumeOn");
        menu.vol = Add<Button>("VolumeButton");
        menu.VolumeButton = menu.vol.gameObject;
        menu.VolumeButton.AddComponent<Image>().sprite = menu.VolumeOnB;
        menu.Sound_Touch = new AudioClip("Touch");
        menu.Scoretxt = Add<Text>("Score");
        menu.rate = Add<Button>("RateButton");
        menu.mor = Add<Button>("MoreButton");
        menu.cam = Add<Camera>("MenuCamera");
        // The menu camera drifts forward at 2 m a second.
        menu.cam.gameObject.AddComponent<camraMoveForword>().speed = 2;
        Add<SampleAd>("Ads");
    }

    /// <summary>
    /// Two levels on one map: level L picks up at StopL and Stop(L + 1) and drops at SchoolL.
    /// </summary>
    static void MainScene()
    {
        var selection = Add<BusSelection>("BusSelection");
        var chase = Add<Camera>("ChaseCamera", 0, -10);
        var spawns = new[] { Make("Spawn1", 0, -5), Make("Spawn2", 40, -5) };
        // Three pickup triggers tagged parking, radius 3, on the line z = 40: Stop1 at x 0, Stop2
        // at 40, Stop3 at 80.
        var stops = new[] { 0, 40, 80 }.Select((x, i) => Solid("Stop" + (i + 1), "parking", x, 40, 3, true).transform).ToArray();
        // School1 sits at (0, 80) and School2 at (80, 80), both triggers tagged School.
        var schools = new[] { Solid("School1", "School", 0, 80, 3, true).transform, Solid("School2", "School", 80, 80, 3, true).transform };
        var popup = Add<Canvas>("WallHitPopup");
        var health = Add<Image>("HealthBar");
        var parkingBase = Add<Image>("ParkingBarBase");
        var parkingBar = Add<Image>("ParkingBar", 0, 0, parkingBase.gameObject);
        var fail = Add<Canvas>("LevelFailCanvas");
        selection.Bus = new GameObject[2];
        // Both buses start at the origin as solid spheres of radius 2 tagged Player. They share
        // the chase camera, spawns, popup, bars and fail canvas.
        for (int i = 0; i < 2; i++)
        {
            var bus = Solid("Bus" + (i + 1), "Player", 0, 0, 2, false).gameObject;
            bus.AddComponent<Rigidbody>();
            var driver = bus.AddComponent<BsController>();
            bus.AddComponent<RCC_CarControllerV3>();
            driver.rccCam = chase;
            // A child 6 m along z from the bus, which keeps that world offset when the bus moves.
            driver.frontCam = Add<Camera>("FrontCamera", 0, 6, bus);
            var orbit = driver.frontCam.gameObject.AddComponent<CameraRotate>();
            orbit.enabled = false;
            orbit.target = bus.transform;
            driver._busPos = spawns;
            driver._HomeToVisit = new[] { 2, 2 };
            driver.colusionScore = popup;
            driver.hBar = health;
            driver.pbas = parkingBase;
            driver.pbar = parkingBar;
            driver.LevelFailCanvas = fail;
            // Each bus's arrow gets all three stops and both schools.
            var arrow = Add<LookAt>("Arrow", 0, 0, bus);
            arrow._PickParkings = stops;
            arrow._DropParkings = schools;
            Add<door>("Door", 0, 0, bus).gameObject.AddComponent<Animator>();
            Make("InsideTarget", 0, 0, bus);
            // Seats is a trigger of radius 1 at the bus centre, tagged InTarget, and it moves with
            // the bus.
            Solid("Seats", "InTarget", 0, 0, 1, true, bus);
            selection.Bus[i] = bus;
        }

        var students = new List<GameObject>();
        var groups = new GameObject[stops.Length];
        // One hidden group per stop, 5 m past it at z 45; Stop2's students stand at (37, 45) and
        // (43, 45).
        for (int i = 0; i < groups.Length; i++)
        {
            groups[i] = Make("Students" + (i + 1), 40 * i, 45);
            foreach (var side in new[] { -3, 3 })
            {
                var student = Add<CevillionControl>("Student" + (i + 1) + (side < 0 ? "a" : "b"), 40 * i + side, 45, groups[i]);
                student.gameObject.AddComponent<Animator>();
                students.Add(student.gameObject);
            }
            Hidden(groups[i]);
        }

        var drop = Add<DropChrecterController>("DropOff");
        drop.dropChrecters = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Four walkers tagged DropCivilian stand at x 37, 39, 41 and 43 on z 85, each with an
            // agent, and share one target at (40, 100).
            var walker = Make("DropStudent" + (i + 1), 37 + 2 * i, 85);
            walker.tag = "DropCivilian";
            walker.AddComponent<Animator>();
            walker.AddComponent<NavMeshAgent>();
            drop.dropChrecters[i] = walker;
        }
        drop.dropTargts = new[] { Make("DropCivillianTarget", 40, 100) };
        // A solid wall at x -20. With radii 2 + 2, a bus touches it within 4 m, for example at x
        // -16 on the x axis.
        Solid("Wall", "Walls", -20, 0, 2, false);
        // A bare point to drive to by name; it has no collider.
        Make("Yard", -10);

        var game = Add<GameController>("GameController");
        game._Levels = new[] { Make("Level1"), Make("Level2") };
        game._Civillians = students.ToArray();
        game._Child_Celebrating = new[] { Hidden(Make("Celebration1")), Hidden(Make("Celebration2")) };
        game._Students = groups;
        // Time per level: 60 for Level1, 90 for Level2.
        game.mytime = new[] { 60, 90 };
        game.HintWindow = Make("HintWindow");
        // Three hints make three Text objects, Hint1 to Hint3, under the hint window; the third is
        // empty.
        var hints = new[] { "Pick up the students at both stops, then drive them to school.", "Two new stops today, and the other school.", "" };
        game.AlignText = hints.Select((hint, i) =>
        {
            var text = Add<Text>("Hint" + (i + 1), 0, 0, game.HintWindow);
            text.text = hint;
            return text;
        }).ToArray();
        game.LevelUpCanvas = Add<Canvas>("LevelUpCanvas");
        game.lavelUpScore = Add<Text>("LevelUpScore", 0, 0, game.LevelUpCanvas.gameObject);
        game.LevelFailCanvas = fail;
        game.levelFailScore = Add<Text>("LevelFailScore", 0, 0, fail.gameObject);
        game.timeText = Add<Text>("Timer");
        game.scoreMenu = Add<Text>("ScoreText");
        game.TimeHint = Make("TimeHint");
        game.rcc_cam = chase.gameObject.AddComponent<RCC_Camera>();
        Add<SampleAd>("Ads");
        var gui = Add<GuiControl>("GuiControl");
        gui.btn_Sound = new AudioClip("Button");
        // The pause window starts hidden; the hint window and time hint are the same objects
        // GameController holds.
        gui.pausWindow = Hidden(Make("PauseWindow"));
        gui.hintWindow = game.HintWindow;
        gui.TimeHint = game.TimeHint;
        Add<LavelManager>("LevelManager");
    }
}
