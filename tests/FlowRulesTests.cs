/*
 * Exercises game flow components on a scripted stage. Most tests build their objects inside
 * Scenes.Run or after Engine.Reset, advance with Engine.Step or Play input, and assert on the
 * state that results. The tests cover cutscene holds and releases, one-shot and repeating action
 * triggers, the danger room kill counter and end screen, and the bug catcher's delayed swap and
 * scene restart. They also cover shared helpers: the generic state machine, movement, vector
 * direction, animator, time and waypoint utilities. Many timing asserts check just before and just
 * after a threshold, so the step counts themselves are what is being pinned down.
 */
using System.Collections.Generic;
using System.Linq;
using Panda.Examples.Shooter;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>Cutscenes and event triggers, danger room, bug catcher, shared helpers.</summary>
public class FlowRulesTests
{
    /// <summary>
    /// Re-read on each access, so it follows whatever Stage.Player is after the latest scene run.
    /// </summary>
    static PlayerControl Player => Stage.Player.GetComponent<PlayerControl>();

    // Cutscenes and event triggers
    [Fact]
    public void LilPhillipHoldsThePlayerTauntsRunsAndIsRemovedWhenHeFinishes()
    {
        // Declared outside the Scenes.Run callback so objects built during setup stay reachable by
        // the assertions that follow.
        LilPhillip phillip = null;
        Scenes.Run(s =>
        {
            Stage.Room();
            phillip = new GameObject("LilPhillip", typeof(Animator)).AddComponent<LilPhillip>();
            phillip.Player = Stage.Player.GetComponent<PlayerControl>();
            phillip.animacaoProvocacao = "Provocar";
            phillip.GetComponent<Animator>().AddState("Idle");
            // Gives the state named by animacaoProvocacao the Taunt clip, with an IniciarCorrida
            // event at its end; the later assert on run depends on that end event.
            Stage.State(phillip.GetComponent<Animator>(), "Provocar", "Taunt", 1f, "Run", new Clip { EventAtEnd = "IniciarCorrida" });
            var cinematics = new GameObject("Cinematics").AddComponent<PhillipCinematics>();
            cinematics.Player = phillip.Player;
            cinematics.lilPhilip = phillip;
        }, "Stage");
        // 48 steps of holding right do not yet start the taunt and 4 more do, so the cutscene
        // begins between those counts.
        Play.Hold(48, horizontal: 1);
        Assert.False(phillip.GetComponent<Animator>().IsPlaying("Taunt"));
        Play.Hold(4, horizontal: 1);
        Assert.True(phillip.GetComponent<Animator>().IsPlaying("Taunt"));
        // While Phillip runs toward positive x, the player stays at x 0 despite holding right,
        // which shows he is held during the cutscene.
        Play.Hold(60, horizontal: 1);
        Assert.True(phillip.run);
        Assert.True(phillip.transform.position.x > 0);
        Assert.Equal(0f, Stage.Player.transform.position.x);
        Play.Hold(70);
        // Unity's overloaded == reports a destroyed object as null, so this checks Phillip was
        // removed after finishing.
        Assert.True(phillip == null);
        Assert.True(Player.CanMove);
        Play.Hold(10, horizontal: 1);
        Assert.True(Stage.Player.transform.position.x > 0);
        var ui = new GameObject("PhillipUI", typeof(Animator)).AddComponent<LilPhillipUI>();
        ui.LilPhillip = ui.GetComponent<Animator>();
        // Calling AtivarArmadura and then DesativarArmadura leaves both UIAbrindo and UIFechando
        // set, so neither call clears the other's bool.
        ui.AtivarArmadura();
        ui.DesativarArmadura();
        Assert.True(ui.LilPhillip.GetBool("UIFechando") && ui.LilPhillip.GetBool("UIAbrindo"));
    }

    [Fact]
    public void CraneLocksThePlayerWhoWalksInDrainsItsBarAndFinishedFreesHim()
    {
        CraneNazi crane = null;
        Scenes.Run(s =>
        {
            Stage.Room();
            crane = new GameObject("Crane", typeof(Animator), typeof(BoxCollider2D)).AddComponent<CraneNazi>();
            // At x 1.5 the player walking right reaches its trigger within the first 30 held
            // steps.
            crane.transform.position = new Vector3(1.5f, 0);
            crane.triggerCollider = crane.GetComponent<BoxCollider2D>();
            crane.triggerCollider.isTrigger = true;
            crane.craneUI = new GameObject("CraneUI");
            crane.craneLife = Stage.Child(crane.craneUI, "Life", typeof(Image)).GetComponent<Image>();
            // The UI starts hidden; entering the crane's trigger must show it.
            crane.craneUI.SetActive(false);
            crane.Player = Stage.Player.GetComponent<PlayerControl>();
        }, "Stage");
        Play.Hold(30, horizontal: 1);
        Assert.True(crane.GetComponent<Animator>().IsPlaying("CraneNazi_ligando"));
        Assert.True(crane.craneUI.activeSelf);
        // The position is captured once the player is locked; 20 more held steps must leave it
        // unchanged.
        float x = Stage.Player.transform.position.x;
        Play.Hold(20, horizontal: 1);
        Assert.Equal(x, Stage.Player.transform.position.x);
        // After ZerarVidaUI the bar stays visible through 54 steps and is hidden by 56, with
        // fillAmount ending at 0.
        crane.SendMessage("ZerarVidaUI");
        Engine.Step(54);
        Assert.True(crane.craneUI.activeSelf);
        Engine.Step(2);
        Assert.False(crane.craneUI.activeSelf);
        Assert.Equal(0f, crane.craneLife.fillAmount);
        // After Finished the player can walk past the locked x again, and the trigger collider
        // ends disabled.
        crane.SendMessage("Finished");
        Play.Hold(20, horizontal: 1);
        Assert.True(Stage.Player.transform.position.x > x);
        Assert.False(crane.triggerCollider.enabled);
    }

    [Fact]
    public void EachActionTriggerFiresItsEventOnce()
    {
        var fired = new Dictionary<string, int>();
        // Local factory that adds a trigger to a new object, resets its counter and increments
        // that counter on every customEvent call, keyed by the object's name.
        T Trigger<T>(string name, params System.Type[] parts) where T : ActionTrigger
        {
            var trigger = new GameObject(name, parts).AddComponent<T>();
            fired[name] = 0;
            trigger.customEvent.AddListener(() => fired[name]++);
            return trigger;
        }
        VideoPlayer video = null;
        GameObject child = null;
        Scenes.Run(s =>
        {
            Stage.Room();
            var key = Trigger<OnKeyboardEvent>("key");
            key.inputType = OnKeyboardEvent.InputType.KeyDown;
            key.keyCode = KeyCode.Z;
            // Left at its defaults, it still counts exactly once after the Z presses below.
            Trigger<OnKeyboardEvent>("anyKey");
            var held = Trigger<OnKeyboardEvent>("heldKey");
            held.inputType = OnKeyboardEvent.InputType.Key;
            held.keyCode = KeyCode.Z;
            // The assert right after setup expects this one at 1 before any step is taken.
            Trigger<OnTriggerEnterEvent>("enter", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().isTrigger = true;
            var wait = Trigger<OnWaitSecondsEvent>("wait");
            wait.delay = 0.5f;
            wait.onStart = true;
            var off = Trigger<OnWaitSecondsEvent>("disabledWait");
            off.onStart = true;
            off.enabled = false;
            // A chained assignment yields the assigned value, so video is the player on the
            // separate Video object, not the one added to the trigger's own object.
            video = Trigger<OnVideoPlayerEnd>("video", typeof(VideoPlayer)).videoPlayer = new GameObject("Video", typeof(VideoPlayer)).GetComponent<VideoPlayer>();
            video.Play();
            var zero = Trigger<OnChildZeroEvent>("children");
            // With a child present, the children trigger must wait until that child is destroyed.
            child = Stage.Child(zero.gameObject, "Spawned");
        }, "Stage");
        Assert.Equal(1, fired["enter"]);
        // After 23 steps the 0.5 delay has not fired wait, and with no key pressed yet none of the
        // key triggers have fired either.
        Engine.Step(23);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { fired["wait"], fired["anyKey"], fired["heldKey"] });
        Engine.Step(2);
        // Z is pressed twice, yet key, anyKey and heldKey each end at 1, so each fires once
        // despite repeated input.
        for (int i = 0; i < 2; i++) { Play.Press("Z"); Play.Hold(2); }
        // Stopping the video and destroying the child set off the video and children triggers.
        video.Stop();
        Object.Destroy(child);
        Engine.Step(5);
        // onStart is set, but the component was disabled, so it never counts.
        Assert.Equal(0, fired["disabledWait"]);
        Assert.All(new[] { "key", "anyKey", "heldKey", "enter", "wait", "video", "children" }, name => Assert.Equal(1, fired[name]));
    }

    /// <summary>
    /// With disableAfter true it fires once over five steps; with false it fires on every step,
    /// five times. In both cases SetEnabled(false) stops any further counts.
    /// </summary>
    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 5)]
    public void ATriggerKeptOnAfterItsActionFiresEachTime(bool disableAfter, int times)
    {
        Engine.Reset();
        var trigger = new GameObject("Video", typeof(VideoPlayer)).AddComponent<OnVideoPlayerEnd>();
        trigger.videoPlayer = trigger.GetComponent<VideoPlayer>();
        // The player is only prepared, never played, yet the trigger still fires during the steps
        // that follow.
        trigger.videoPlayer.Prepare();
        trigger.disableAfter = disableAfter;
        int fired = 0;
        trigger.customEvent.AddListener(() => fired++);
        Engine.Step(5);
        Assert.Equal(times, fired);
        trigger.SetEnabled(false);
        Engine.Step(5);
        Assert.Equal(times, fired);
    }

    // Danger room
    [Fact]
    public void DangerRoomCountsEachKillAndTheEndShowsTheCountAndATrivia()
    {
        KillCount room = null;
        GameObject[] ui = null;
        var enemies = new List<GameObject>();
        Scenes.Run(s =>
        {
            // Sets the lives count to 1 before setup; the end-screen asserts follow three
            // 100-damage hits on the player.
            PlayerPrefsManager.SET_VIDASPLAYER(1);
            Stage.Room();
            Stage.Player.GetComponent<PlayerHealth>().DangerRoom = true;
            room = new GameObject("DangerRoomMode").AddComponent<KillCount>();
            room.counterGame = Stage.Child(room.gameObject, "Kills", typeof(Text)).GetComponent<Text>();
            room.counterPainel = Stage.Child(room.gameObject, "Total", typeof(Text)).GetComponent<Text>();
            room.triviaText = Stage.Child(room.gameObject, "Trivia", typeof(Text)).GetComponent<Text>();
            room.trivia = new[] { "first fact", "second fact" };
            var canvas = GameObject.Find("GUICanvas").GetComponent<CanvasControl>();
            // Index 0 is the in-game panel and index 1 the end panel, which starts hidden so the
            // swap can be observed.
            ui = canvas.DangerRoomUI = new[] { Stage.Child(canvas.gameObject, "Game"), Stage.Child(canvas.gameObject, "End") };
            ui[1].SetActive(false);
            canvas.killCount = room;
            for (int i = 0; i < 2; i++)
            {
                // Henchmen placed at x 30 and 35, both flagged for the danger room so their deaths
                // are counted.
                enemies.Add(Stage.Henchman(new Vector3(30 + 5 * i, 0)));
                enemies[i].GetComponent<EnemyHealth>().DangerRoom = true;
            }
        }, "Stage");
        foreach (var enemy in enemies)
        {
            enemy.GetComponent<EnemyControl>().Damage(100, Vector3.zero);
            // Each kill gets 3 steps to register before the next; the in-game counter then reads
            // 2.
            Engine.Step(3);
        }
        Assert.Equal("2", room.counterGame.text);
        var health = Stage.Player.GetComponent<PlayerHealth>();
        for (int i = 0; i < 3; i++) health.Damage(100);
        Engine.Step();
        // A timeScale of 0 shows the end screen pauses the game. The panels swap, the end count
        // copies the kill count, and the trivia text is one of the configured entries.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal((false, true), (ui[0].activeSelf, ui[1].activeSelf));
        Assert.Equal("2", room.counterPainel.text);
        Assert.Contains(room.triviaText.text, room.trivia);
    }

    // Bug catcher
    [Fact]
    public void BugCatcherSwapsForItsIconAndRestartsTheSceneItStartedIn()
    {
        // Counts runs of the setup callback; the expected 2 after the restart shows the callback
        // runs again when Lab reloads.
        int loads = 0;
        BugCatcher bug = null;
        Scenes.Run(s =>
        {
            loads++;
            bug = new GameObject("BugCatcher").AddComponent<BugCatcher>();
            bug.z3BugCatcher = Stage.Child(bug.gameObject, "Z3");
            bug.iconZ3 = Stage.Child(bug.gameObject, "Icon");
            bug.iconZ3.SetActive(false);
            bug.z3Painel = Stage.Child(bug.gameObject, "Panel");
        }, "Lab");
        bug.DesativarBugCatcher();
        bug.InvocarDestroy();
        // After DesativarBugCatcher and InvocarDestroy, Z3 stays active through 49 steps and by 51
        // it is hidden with the icon shown.
        Engine.Step(49);
        Assert.True(bug.z3BugCatcher.activeSelf);
        Engine.Step(2);
        Assert.Equal((false, true), (bug.z3BugCatcher.activeSelf, bug.iconZ3.activeSelf));
        Engine.Step(50);
        // By 101 steps the panel has been destroyed, and == null reports that.
        Assert.True(bug.z3Painel == null);
        bug.IniciarRestart();
        // The restart reloads between 149 and 151 steps after IniciarRestart and lands back in
        // Lab.
        Engine.Step(149);
        Assert.Equal(1, loads);
        Engine.Step(2);
        Assert.Equal((2, "Lab"), (loads, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name));
        // bug was reassigned by the rerun callback, so this checks the fresh object's Z3.
        Assert.True(bug.z3BugCatcher.activeSelf);
    }

    // Shared helpers
    public class Machine : GenericFSMachine<Machine, Machine.State>
    {
        /// <summary>
        /// Each state hook appends its class name and hook name, giving an ordered trace of the
        /// machine's calls.
        /// </summary>
        public List<string> log = new List<string>();
        /// <summary>
        /// Exposes the size of the inherited states collection so duplicate registration can be
        /// checked.
        /// </summary>
        public int Count => states.Count;

        public class State : GenericFSMState<Machine>
        {
            /// <summary>
            /// Uses the runtime type, so A and B log under their own names while sharing these
            /// overrides.
            /// </summary>
            string Name => GetType().Name;
            public override void OnEnter() => parent.log.Add(Name + " enter");
            public override void OnExit() => parent.log.Add(Name + " exit");
            public override void OnUpdate() => parent.log.Add(Name + " update");
            public override void OnFixedUpdate() => parent.log.Add(Name + " fixed");
            public override void OnLateUpdate() => parent.log.Add(Name + " late");
        }
        public class A : State { }
        public class B : State { }
    }

    [Fact]
    public void GenericMachineAddsStatesOnceExitsBeforeEnteringAndDrivesTheCurrentOne()
    {
        Engine.Reset();
        var machine = new GameObject("Machine").AddComponent<Machine>();
        machine.AddState<Machine.A>();
        // Adding A twice still yields two states in total, so a type already present is not added
        // again.
        machine.AddState<Machine.A>();
        machine.AddState<Machine.B>();
        Assert.Equal(2, machine.Count);
        // A state's parent is set when it is registered.
        Assert.Same(machine, machine.GetState<Machine.B>().parent);
        machine.GoToState<Machine.A>();
        Engine.Step();
        // Going to A while already in A adds nothing to the trace, and switching to B logs A exit
        // before B enter.
        machine.GoToState<Machine.A>();
        machine.GoToState<Machine.B>();
        Engine.Step();
        // Each step drives the current state in the order fixed, update, late.
        Assert.Equal("A enter,A fixed,A update,A late,A exit,B enter,B fixed,B update,B late", string.Join(",", machine.log));
        Assert.IsType<Machine.A>(machine.previousState);
    }

    [Fact]
    public void MovementControllerMovesAtItsRatesFlipsAndTellsWhetherItFaces()
    {
        Engine.Reset();
        var mover = new GameObject("Mover", typeof(Rigidbody2D)).AddComponent<MovementController>();
        // One step runs before moving; MoveTo then advances 0.02 in x and 0.005 in y toward (10,
        // 10).
        Engine.Step();
        mover.MoveTo(new Vector3(10, 10));
        Assert.Equal((0.02f, 0.005f), (mover.transform.position.x, mover.transform.position.y));
        mover.Move(Vector3.right, 5);
        // Move right with 5 adds 0.1, taking x from 0.02 to 0.12.
        Assert.Equal(0.12f, mover.transform.position.x, 5);
        Assert.True(mover.IsFacing(new Vector3(5, 0)));
        // A point at the mover's own position does not count as faced.
        Assert.False(mover.IsFacing(mover.transform.position));
        // Flip swaps which side counts as faced.
        mover.Flip();
        Assert.False(mover.IsFacing(new Vector3(5, 0)));
        Assert.True(mover.IsFacing(new Vector3(-5, 0)));
    }

    [Theory]
    [InlineData(3, 4, 0.6f, 0.8f, RelativeDirections.Rigth, RelativeDirections.Up, 1, 1)]
    [InlineData(0, 5, 0f, 1f, RelativeDirections.Left, RelativeDirections.Up, 1, 1)]
    [InlineData(-4, -3, -0.8f, -0.6f, RelativeDirections.Left, RelativeDirections.Down, -1, -1)]
    public void Vector3ExtensionsGiveDirectionAndRelativeDirection(float bx, float by, float dx, float dy, RelativeDirections rx, RelativeDirections ry, int ix, int iy)
    {
        // b is a offset by (bx, by). An offset of (3, 4) has length 5 and normalises to (0.6,
        // 0.8); (-4, -3) gives (-0.8, -0.6).
        Vector3 a = new Vector3(1, 1), b = a + new Vector3(bx, by);
        Vector3 direction = a.Direction(b);
        // Rounded to 4 places to absorb float error from normalising.
        Assert.Equal((dx, dy), ((float)System.Math.Round(direction.x, 4), (float)System.Math.Round(direction.y, 4)));
        Assert.Equal((rx, ry), (a.RelativeDirection(b).x, a.RelativeDirection(b).y));
        Assert.Equal((ix, iy), (a.RelativeDirectionInt(b).x, a.RelativeDirectionInt(b).y));
    }

    [Fact]
    public void AnimatorTimeAndPathHelpersReadWhatTheyName()
    {
        Engine.Reset();
        var animator = new GameObject("Animated", typeof(Animator)).GetComponent<Animator>();
        animator.Play("Run");
        Assert.True(animator.IsPlaying("Run"));
        Assert.False(animator.IsPlaying("Idle"));
        double since = SystemTime.timeSinceLaunch;
        // DateTime ticks are 100 ns, so multiplying by 1e-7 gives seconds; the two clocks must
        // agree within a second.
        Assert.InRange(SystemTime.time - System.DateTime.Now.Ticks * 1e-7, -1, 1);
        System.Threading.Thread.Sleep(20);
        // A 20 ms sleep must show at least 0.015 s elapsed, which leaves room for timer
        // granularity.
        Assert.InRange(SystemTime.timeSinceLaunch - since, 0.015, 5);
        var path = new GameObject("Path").AddComponent<WaypointPath>();
        var points = new[] { "P0", "P1", "P2" }.Select(n => Stage.Child(path.gameObject, n)).ToArray();
        Stage.Child(points[0], "Nested");
        points[0].transform.SetParent(null);
        points[0].transform.SetParent(path.transform);
        // Detaching and reattaching P0 moves it to the last child slot. waypoints follows the
        // current child order and lists only direct children, so Nested is absent.
        Assert.Equal("P1,P2,P0", string.Join(",", path.waypoints.Select(t => t.name)));
    }
}
