/*
 * Checks stage mechanics around the player: doors, warps and stairs moving between scenes, camera
 * locks and enemy checks unlocking the way on, camera follow, zoom and edge colliders, breakable
 * and reactive props, looping background motion, and draw order by height. Travel builds a
 * three-scene game in which each Hall or Room load runs Stage.Room, adds CheckLoadLastScene to the
 * camera and then the test's own objects; the other tests set up one scene through
 * BossStageTests.Build. Door, Warp, Prop and At are small factories, and Punch repeats presses
 * with 15 released frames after each. Saved keys such as LastScene are read straight from
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests share static scene and input state, so they depend on the assembly-wide setting in
/// Play.cs that turns off parallel test runs.
/// </summary>
public class StageRulesTests
{
    /// <summary>A new game with the scenes Title (0), Hall (1) and Room (2), each the stage with its camera's
    /// CheckLoadLastScene and its own objects; the Hall is loaded and run for one frame.</summary>
    static void Travel(System.Action hall, System.Action room)
    {
        Engine.Reset();
        Stage.NewGame();
        // The door and warp indices below (2 for Room, 1 for Hall) follow this order of AddScene.
        foreach (string name in new[] { "Title", "Hall", "Room" }) SceneManager.AddScene(name);
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Title loads get no objects.
            if (scene.name != "Hall" && scene.name != "Room") return;
            Stage.Room();
            GameObject.Find("Camera").AddComponent<CheckLoadLastScene>();
            (scene.name == "Hall" ? hall : room)();
        };
        SceneManager.LoadScene("Hall");
        Engine.Step();
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static Door Door(Vector3 at, int next, bool last = false)
    {
        // The door carries the index of its next scene and whether it leads back to the saved last
        // scene instead.
        var door = BossStageTests.Trigger("Door", at, typeof(Animator), typeof(Door)).GetComponent<Door>();
        (door.NextSceneIndex, door.GoToLastScene) = (next, last);
        door.InteractionAlert = Engine.Prefab(new GameObject("Alert"));
        // The alert prefab is deactivated so it starts hidden.
        door.InteractionAlert.SetActive(false);
        var a = door.GetComponent<Animator>();
        a.AddState("Closed");
        Stage.State(a, "Open", "Open", 1f, null, new DoorOpenAnimatorScript());
        return door;
    }

    [Fact]
    public void FireAtAnUnlockedDoorLoadsTheNextSceneWithLivesAndPointsAndTheLastSceneDoorPutsThePlayerBackOnce()
    {
        Door door = null;
        Travel(() =>
        {
            (door = Door(new Vector3(2, 0), 2)).IsLocked = true;
            new GameObject("Crate", typeof(Rigidbody2D), typeof(BoxCollider2D)).transform.position = new Vector3(2, 0);
            Warp(new Vector3(6, 0), 2);
        }, () => Door(new Vector3(0.5f, 0), 2, true));
        var health = Stage.Player.GetComponent<PlayerHealth>();
        (health.Points, health.Lives) = (70, 2);
        // After walking to the door, a press at the locked door still leaves him in Hall 30 frames
        // later.
        Play.Hold(25, horizontal: 1);
        Play.Press("Fire1");
        Engine.Step(30);
        Assert.Equal("Hall", Scene);
        door.IsLocked = false;
        // This spot is recorded; coming back through the Room's last-scene door must put him
        // exactly here.
        Vector3 at = Stage.Player.transform.position;
        Play.Press("Fire1");
        Engine.Step();
        // Unlocked, the same press loads Room on the next frame.
        Assert.Equal("Room", Scene);
        // Read again after the load, since the earlier reference belongs to the Hall's objects.
        health = Stage.Player.GetComponent<PlayerHealth>();
        Assert.Equal((70f, 2), (health.Points, health.Lives));
        Play.Press("Fire1");
        Engine.Step();
        Assert.Equal("Hall", Scene);
        Assert.Equal(at, Stage.Player.transform.position);
        // Going to Room again through the warp, he now appears at the origin: the saved position
        // is applied to one return only.
        Stage.Player.transform.position = new Vector3(6, 0);
        Engine.Step(2);
        Assert.Equal("Room", Scene);
        Assert.Equal(Vector3.zero, Stage.Player.transform.position);
    }

    static Warp Warp(Vector3 at, int scene, bool last = false)
    {
        var warp = BossStageTests.Trigger("Warp", at, typeof(Warp)).GetComponent<Warp>();
        (warp.SceneToWarp, warp.GoToLastScene) = (scene, last);
        return warp;
    }

    [Fact]
    public void StairsLiftTheWalkerAndTheWarpBackPutsHimWhereHeSteppedOnThem()
    {
        Travel(() =>
        {
            // The stairs box is 4 by 4 around (3, 2), spanning x 1 to 5 and y 0 to 4.
            BossStageTests.Trigger("Stairs", new Vector3(3, 2), typeof(Stairs)).GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
            Warp(new Vector3(8, 0), 2);
        }, () => Warp(Vector3.zero, 2, true));
        // Walking right for 30 frames climbs above y = 0.3, and the saved entry point's x must lie
        // between 0.5 and 0.6.
        Play.Hold(30, horizontal: 1);
        Assert.True(Stage.Player.transform.position.y > 0.3f);
        var entry = new Vector3(PlayerPrefs.GetFloat("LastPlayerStairsX"), PlayerPrefs.GetFloat("LastPlayerStairsY"));
        Assert.InRange(entry.x, 0.5f, 0.6f);
        // Room's warp at the origin has GoToLastScene set, so two frames in Room send him back to
        // Hall at the saved entry point; LastScene then holds 2, the Room just left.
        Stage.Player.transform.position = new Vector3(8, 0);
        Engine.Step();
        Assert.Equal("Room", Scene);
        Engine.Step(2);
        Assert.Equal("Hall", Scene);
        Assert.Equal(entry, Stage.Player.transform.position);
        Assert.Equal(2, PlayerPrefs.GetInt("LastScene"));
    }

    [Fact]
    public void FreudWarpHidesThePlayerRunsItsCinematicAndLoadsItsSceneFiveSecondsLater()
    {
        GameObject cinematic = null;
        Travel(() =>
        {
            // The cinematic starts inactive; touching the warp must activate it and hide the
            // player.
            cinematic = new GameObject("Freud", typeof(FreudCinematics));
            cinematic.GetComponent<FreudCinematics>().speed = 2;
            cinematic.SetActive(false);
            var warp = BossStageTests.Trigger("FreudWarp", new Vector3(1.5f, 0), typeof(FreudWarp)).GetComponent<FreudWarp>();
            (warp.FreudCinematic_GO, warp.SceneToWarp) = (cinematic, 2);
        }, () => { });
        Play.Hold(20, horizontal: 1);
        Assert.False(Stage.Player.activeSelf);
        Assert.True(cinematic.activeSelf);
        // At speed 2 the cinematic moves left by 2 × 50 × 0.02 = 2 units over 50 frames.
        float x = cinematic.transform.position.x;
        Engine.Step(50);
        Assert.Equal(x - 2, cinematic.transform.position.x, 3);
        // Five seconds at 0.02 per step is 250 steps, covered by the 50 and 200 here; LastScene
        // then records 1, the Hall.
        Engine.Step(200);
        Assert.Equal("Room", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("LastScene"));
    }

    [Fact]
    public void AlertSignRaisesItsAlertsAboveAndTheDoorAlertActsWhileThePlayerIsIn()
    {
        BossStageTests.Build(() =>
        {
            var sign = new GameObject("Sign", typeof(AlertSign)).GetComponent<AlertSign>();
            sign.transform.position = new Vector3(3, 0);
            sign.InteractionAlert = Engine.Prefab(new GameObject("Interaction"));
            // The door alert is itself a trigger prefab with an animator, so its clone can react
            // to the player.
            sign.DoorEnterAlert = Engine.Prefab(BossStageTests.Trigger("DoorEnter", Vector3.zero, typeof(Animator), typeof(DoorEnterBehaviour)));
        });
        var alert = GameObject.Find("DoorEnter(Clone)");
        // The clones appear 4.5 and 5 units above the sign at (3, 0).
        Assert.Equal(new Vector3(3, 4.5f), alert.transform.position);
        Assert.Equal(new Vector3(3, 5), GameObject.Find("Interaction(Clone)").transform.position);
        // The player standing inside the door alert sets its Action flag; moving away clears it on
        // the next frame.
        Stage.Player.transform.position = new Vector3(3, 4);
        Engine.Step();
        Assert.True(alert.GetComponent<Animator>().GetBool("Action"));
        Stage.Player.transform.position = Vector3.zero;
        Engine.Step();
        Assert.False(alert.GetComponent<Animator>().GetBool("Action"));
    }

    [Fact]
    public void CameraLockHoldsTheCameraUntilTheEnemiesAreGoneThenUnlocksTheDoorAndTheWayFinder()
    {
        CameraLock camLock = null;
        GameObject enemy = null;
        Door door = null;
        BossStageTests.Build(() =>
        {
            camLock = BossStageTests.Trigger("CameraLock", new Vector3(2, 0), typeof(CameraLock)).GetComponent<CameraLock>();
            (camLock.MyCamera, camLock.LockPosition) = (GameObject.Find("Main Camera").GetComponent<Camera>(), new Vector3(20, 0));
            camLock.EnemiesToDefeat = new GameObject("Enemies");
            (enemy = Stage.Henchman(new Vector3(25, 0))).transform.SetParent(camLock.EnemiesToDefeat.transform);
            camLock.DoorToUnlock = door = Door(new Vector3(-4, 0), 1);
            door.IsLocked = true;
            camLock.WayFinder = new GameObject("WayFinder", typeof(Animator), typeof(WayFinder));
        });
        var cam = GameObject.Find("Camera").transform;
        // Walking into the lock and waiting 100 frames leave the camera at 20 and the door locked.
        Play.Hold(20, horizontal: 1);
        Engine.Step(100);
        Assert.Equal(20f, cam.position.x, 1);
        Assert.True(door.IsLocked);
        // Killing the group's only member returns the camera to the player's x, unlocks the door
        // and sets the finder's Unlocked flag.
        enemy.GetComponent<EnemyControl>().Kill();
        Engine.Step(100);
        Assert.Equal(Stage.Player.transform.position.x, cam.position.x, 1);
        Assert.False(door.IsLocked);
        Assert.True(camLock.WayFinder.GetComponent<Animator>().GetBool("Unlocked"));
    }

    [Fact]
    public void EnemyCheckAndChildZeroEventActOnceTheirGroupHasNoChildren()
    {
        EnemyCheck check = null;
        OnChildZeroEvent zero = null;
        var child = new GameObject[2];
        BossStageTests.Build(() =>
        {
            check = new GameObject("EnemyCheck", typeof(EnemyCheck)).GetComponent<EnemyCheck>();
            (check.IsActive, check.EnemiesToDefeat, check.DoorToUnlock) = (true, new GameObject("Group"), Door(new Vector3(-4, 0), 1));
            check.DoorToUnlock.IsLocked = true;
            child[0] = Stage.Child(check.EnemiesToDefeat, "Nazi");
            zero = new GameObject("Zero", typeof(OnChildZeroEvent)).GetComponent<OnChildZeroEvent>();
            child[1] = Stage.Child(zero.gameObject, "Nazi");
            var finder = new GameObject("WayFinder", typeof(Animator), typeof(WayFinder));
            // The zero-children event is wired to WayFinder.Activate, so the finder's Unlocked
            // flag shows it fired.
            zero.customEvent.AddListener(finder.GetComponent<WayFinder>().Activate);
        });
        // Five frames with children present change nothing.
        Engine.Step(5);
        Assert.True(check.DoorToUnlock.IsLocked);
        Assert.False(GameObject.Find("WayFinder").GetComponent<Animator>().GetBool("Unlocked"));
        // Both children are destroyed; within two frames the door unlocks and both components
        // switch themselves off.
        Object.Destroy(child[0]);
        Object.Destroy(child[1]);
        Engine.Step(2);
        Assert.False(check.DoorToUnlock.IsLocked || check.IsActive || zero.isEnabled);
        Assert.True(GameObject.Find("WayFinder").GetComponent<Animator>().GetBool("Unlocked"));
    }

    [Fact]
    public void CameraFollowsThePlayerInsideItsBoundKeepsItsCollidersAtTheEdgesAndParallaxMovesAgainstIt()
    {
        Transform layer = null;
        BossStageTests.Build(() =>
        {
            // A bound 24 wide and 12 high; the assertion below puts its right edge at x = 12.
            GameObject.Find("Bound").GetComponent<Bound>().rect = new Rect(0, 0, 24, 12);
            layer = new GameObject("Mountains", typeof(Parallax)).transform;
            // zDepth -1 makes this layer move to negative x as the camera moves right.
            layer.GetComponent<Parallax>().zDepth = -1;
        });
        var cam = CameraController.instance;
        Play.Hold(40, horizontal: 1);
        // After 40 frames the camera has moved right but stays at or behind the player.
        Assert.InRange(cam.transform.position.x, 0.5f, Stage.Player.transform.position.x);
        Assert.True(layer.position.x < 0);
        Play.Hold(200, horizontal: 1);
        // At the right limit the camera centre is 12 - 5 × 16/9 ≈ 3.11, one half width of about
        // 8.89 in from the edge.
        Assert.Equal(12 - 5 * 16f / 9, cam.transform.position.x, 2);
        var sides = cam.GetComponents<BoxCollider2D>();
        // The edge colliders sit half a unit beyond each side (±9.39) and are 10 tall, the full
        // view height.
        Assert.Equal((5 * 16f / 9 + 0.5f, -5 * 16f / 9 - 0.5f, 10f), (sides[0].offset.x, sides[1].offset.x, sides[1].size.y));
        // A unit box 8 to the right is inside the half width of 8.89; at 10 it is outside.
        Assert.True(cam.IsInsideViewport(cam.transform.position + new Vector3(8, 0), Vector3.one));
        Assert.False(cam.IsInsideViewport(cam.transform.position + new Vector3(10, 0), Vector3.one));
    }

    /// <summary>Counts the collision contacts its object keeps.</summary>
    class Probe : MonoBehaviour
    {
        public int Stays;
        /// <summary>
        /// Counts each physics step on which a contact persists.
        /// </summary>
        void OnCollisionStay2D(Collision2D collision) => Stays++;
    }

    [Fact]
    public void CameraLetsAnythingButThePlayerThroughItsLeftEdge()
    {
        BossStageTests.Build(() => { });
        var cam = CameraController.instance;
        var crate = new GameObject("Crate", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Probe));
        // The crate is placed right on the left edge collider; no contact in 3 frames shows that
        // collider lets it through.
        crate.transform.position = cam.transform.position + new Vector3(cam.GetComponents<BoxCollider2D>()[1].offset.x, 0);
        Engine.Step(3);
        Assert.Equal(0, crate.GetComponent<Probe>().Stays);
    }

    [Theory]
    [InlineData(4f, 4.6f, 4f, true)]
    [InlineData(8f, 5.4f, 6f, true)]
    [InlineData(8f, 5.4f, 8f, false)]
    public void CameraZoomsTowardItsSizeNoTallerThanItsBound(float size, float soon, float reached, bool bound)
    {
        // Both rows move 0.4 from the starting size in 10 frames; toward 8 the bound caps the size
        // at 6.
        BossStageTests.Build(() => { });
        // Clearing m_bound removes the cap, so 8 is reached.
        if (!bound) CameraController.instance.m_bound = null;
        CameraController.instance.SetOrtoSize(size);
        Engine.Step(10);
        Assert.Equal(soon, CameraController.instance.camera.orthographicSize, 3);
        Engine.Step(100);
        Assert.Equal(reached, CameraController.instance.camera.orthographicSize);
        // The half width follows the size at 16:9, e.g. 6 gives 10.667.
        Assert.Equal(reached * 16f / 9, CameraController.instance.viewport.halfWidth, 3);
    }

    /// <summary>A prop hit by the player's attacks, its animator with the given states.</summary>
    static GameObject Prop(string name, float y, params System.Type[] scripts)
    {
        // Each prop is a trigger at x = 1.2, within punching reach of the player, in the given
        // lane y.
        var prop = BossStageTests.Trigger(name, new Vector3(1.2f, y), new[] { typeof(Animator) }.Concat(scripts).ToArray());
        prop.GetComponent<Animator>().AddState("Idle");
        return prop;
    }

    static void Punch(int times)
    {
        // Each press is followed by 15 released frames before the next.
        for (int i = 0; i < times; i++) { Play.Press("Fire1"); Play.Hold(15); }
    }

    [Theory]
    [InlineData(0f, 0f)]
    [InlineData(0.7f, 100f)]
    public void BoxBreaksAfterFourHitsInTheLaneAndDropsOneOfItsItems(float y, float points)
    {
        BreakableBox box = null;
        BossStageTests.Build(() =>
        {
            box = Prop("Box", y, typeof(BreakableBox)).GetComponent<BreakableBox>();
            box.tag = "Box";
            Stage.Child(box.gameObject, "Sprite");
            Stage.Child(box.gameObject, "Pieces", typeof(Animator));
            box.SpawnableObjects.Add(Engine.Prefab(new GameObject("Apple")));
            box.SpawnableObjects.Add(Engine.Prefab(new GameObject("Meat")));
            Stage.State(box.GetComponent<Animator>(), "Destroy", "Breaking", 1f, null);
        });
        // Three punches leave the box standing; at y = 0 the fourth breaks it to 0 points and
        // plays Breaking, while at 0.7 it is outside the lane and stays at 100.
        Punch(3);
        Assert.NotEqual(0f, box.Points);
        Punch(1);
        Assert.Equal(points, box.Points);
        Assert.Equal(points == 0, box.GetComponent<Animator>().IsPlaying("Breaking"));
        // In both rows the message removes the box and exactly one of the two items is spawned.
        box.SendMessage("Destroy");
        Engine.Step();
        Assert.Null(GameObject.Find("Box"));
        Assert.Single(new[] { "Apple(Clone)", "Meat(Clone)" }.Where(n => GameObject.Find(n) != null));
    }

    [Fact]
    public void BlackboardPunchBagTeslaMachineWardrobeAndPosterReactToTheirHits()
    {
        PunchBagBehaviour bag = null;
        Animator board = null, wardrobe = null, tesla = null, enemy = null;
        GameObject sparks = null, poster = null;
        BossStageTests.Build(() =>
        {
            board = Prop("Blackboard", 0, typeof(Blackboard)).GetComponent<Animator>();
            wardrobe = Prop("Wardrobe", 0, typeof(wardrobeBehaviour)).GetComponent<Animator>();
            bag = Prop("PunchBag", 0, typeof(PunchBagBehaviour)).GetComponent<PunchBagBehaviour>();
            (bag.PunchBagCounter, bag.PunchBagCounter2) = (new GameObject("Counter", typeof(Text)), new GameObject("Counter2", typeof(Text)));
            bag.TeslaMachine = new GameObject("Tesla", typeof(Animator));
            sparks = Stage.Child(bag.TeslaMachine, "Sparks");
            sparks.SetActive(false);
            tesla = bag.TeslaMachine.GetComponent<Animator>();
            tesla.AddState("Off");
            // The tesla animator has Off plus a turning-on and a turning-off state, each with its
            // behaviour.
            Stage.State(tesla, "TurnOn", "TurningOn", 0.5f, "On", new TeslaMachineTurningOnBehaviour());
            Stage.State(tesla, "TurnOff", "TurningOff", 0.5f, "Off", new TeslaMachineTurningOffBehaviour());
            enemy = new GameObject("Reader", typeof(Animator)).GetComponent<Animator>();
            enemy.AddState("Idle Poster");
            poster = new GameObject("Poster", typeof(Animator), typeof(PosterBehaviour));
            poster.GetComponent<PosterBehaviour>().enemyWithIdle = enemy.gameObject;
        });
        // While the reader idles on Idle Poster the poster's StopAnim is set; once the reader
        // plays Walk, the next punch frames clear it.
        Engine.Step();
        Assert.True(poster.GetComponent<Animator>().GetBool("StopAnim"));
        enemy.Play("Walk");
        Punch(1);
        Assert.False(poster.GetComponent<Animator>().GetBool("StopAnim"));
        // One punch reaches every prop at x = 1.2: the blackboard's Hit and the wardrobe's Open
        // are set.
        Assert.True(board.GetBool("Hit") && wardrobe.GetBool("Open") && !wardrobe.GetBool("Close"));
        Engine.Step(20);
        Assert.True(sparks.activeSelf);
        Punch(1);
        // The second punch closes the wardrobe and Counter2 reads 2.
        Assert.True(wardrobe.GetBool("Close"));
        Assert.Equal("2", bag.PunchBagCounter2.GetComponent<Text>().text);
        // The sparks are still on 210 frames later; 40 more frames reset the counter to 0 and turn
        // them off.
        Engine.Step(210);
        Assert.True(sparks.activeSelf);
        Engine.Step(40);
        Assert.Equal("0", bag.PunchBagCounter.GetComponent<Text>().text);
        Assert.False(sparks.activeSelf);
    }

    [Fact]
    public void CommonAnimationActionsDisableAndDestroyTheirObject()
    {
        GameObject[] piece = null;
        BossStageTests.Build(() => piece = new[] { new GameObject("A", typeof(CommonAnimationActions)), new GameObject("B", typeof(CommonAnimationActions)) });
        // Both methods are sent by name; the step after lets the destroy take effect.
        piece[0].SendMessage("Disable");
        piece[1].SendMessage("DestroySelf");
        Engine.Step();
        Assert.False(piece[0].activeSelf);
        Assert.True(piece[1] == null);
    }

    static GameObject At(string name, float x, float y, params System.Type[] scripts)
    {
        var go = new GameObject(name, scripts);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    [Fact]
    public void CloudsAndWindowObjectsWrapAndTheElevatorScrolls()
    {
        GameObject[] clouds = null;
        Transform bird = null;
        CenaElevator elevator = null;
        BossStageTests.Build(() =>
        {
            clouds = new[] { At("Cloud", 13.9f, 3, typeof(cloudMovement)), At("Cloud", -11.9f, 4, typeof(cloudMovement)) };
            // Cloud 0 starts at 13.9 moving right and cloud 1 at -11.9 moving left (1 - 2i gives 1
            // and -1), both at speed 5.
            for (int i = 0; i < 2; i++) (clouds[i].GetComponent<cloudMovement>().velocidade, clouds[i].GetComponent<cloudMovement>().direcaoX) = (5, 1 - 2 * i);
            var window = At("Window", 5, 5, typeof(AnimatedWindow));
            // The window boundary is 4 wide; the bird at 1.9 moving right at 1 must wrap to
            // between -2 and -1.7.
            window.GetComponent<AnimatedWindow>().boundary.rect = new Rect(0, 0, 4, 2);
            bird = Stage.Child(window, "Bird", typeof(AnimatedWidowObject)).transform;
            bird.localPosition = new Vector3(1.9f, 0);
            bird.GetComponent<AnimatedWidowObject>().velocity = new Vector2(1, 0);
            elevator = new GameObject("Elevator", typeof(CenaElevator)).GetComponent<CenaElevator>();
            (elevator.background, elevator.start) = (new GameObject("Shaft", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(), 0.1f);
        });
        Engine.Step(19);
        // After the build frame plus 19, each cloud has wrapped to the other side with its height
        // kept.
        Assert.True(clouds[0].transform.position.x < -10 && clouds[0].transform.position.y == 3);
        Assert.True(clouds[1].transform.position.x > 10 && clouds[1].transform.position.y == 4);
        Assert.InRange(bird.localPosition.x, -2f, -1.7f);
        // The shaft's texture offset starts at 0.1 and gains 0.3 × 0.02 per frame: 0.1 + 0.3 × 20
        // × 0.02 = 0.22.
        Assert.Equal(0.1f + 0.3f * 20 * 0.02f, elevator.background.material.mainTextureOffset.y, 3);
    }

    [Fact]
    public void DrawOrderFollowsHeight()
    {
        GameObject high = null, low = null, title = null, combo = null, skull = null;
        BossStageTests.Build(() =>
        {
            high = At("High", 0, 2.5f, typeof(SpriteRenderer), typeof(Rendering));
            low = At("Low", 0, -1, typeof(SpriteRenderer), typeof(Rendering));
            title = At("Title", 0, 9, typeof(Canvas), typeof(CanvasRendering));
            title.GetComponent<CanvasRendering>().ObjectUnder = high;
            combo = At("Combo", 0, 1, typeof(ComboRendering));
            combo.GetComponent<ComboRendering>().OrderFromBottomToTop = new[] { low, Stage.Child(combo, "Top", typeof(SpriteRenderer)) };
            skull = At("Skull", 3, 0.5f, typeof(SpriteRenderer), typeof(LeftSkullColisionBehaviour));
        });
        Engine.Step();
        Assert.Equal(9975, high.GetComponent<SpriteRenderer>().sortingOrder);
        // The canvas sorts one above the object under it: 9975 + 1 = 9976.
        Assert.Equal(9976, title.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(9991, combo.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("Collideable", skull.GetComponent<SpriteRenderer>().sortingLayerName);
        // Moving the player to y = 1, above the skull's 0.5, switches the skull from Collideable
        // to OverColliders.
        Stage.Player.transform.position = new Vector3(0, 1);
        Engine.Step();
        Assert.Equal("OverColliders", skull.GetComponent<SpriteRenderer>().sortingLayerName);
    }
}
