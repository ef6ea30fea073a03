/*
 * Tests of the enemies' scripts on the example stage, loaded through SceneManager so that
 * Stage.Build and each test's additions run in the sceneLoaded callback. Each test runs frames
 * with Engine.Step, moves or punches as the player through Play, and asserts on the EnemyControl
 * state, health points, positions and audio. Helpers build what several tests share: henchmen that
 * chase as a group, a running henchman, a henchman prefab for the spawners, and a state script
 * that sends a message with an argument.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Enemies: idle life, chase, melee, hurt, groups, cinematics, spawners, sounds.</summary>
public class EnemyTests
{
    /// <summary>A new game on the example's stage, with more of the scene built as it loads.</summary>
    static void Load(Action build = null)
    {
        Engine.Reset();
        Stage.NewGame();
        SceneManager.AddScene("Stage");
        // The build is hooked up before LoadScene, so the stage and then the test's additions are
        // made as the scene loads; build runs after Stage.Build and can use Stage.Enemy and
        // Stage.Player, and the Step after it runs their first frame.
        SceneManager.sceneLoaded += (s, m) => { Stage.Build(); build?.Invoke(); };
        SceneManager.LoadScene("Stage");
        Engine.Step();
    }

    static EnemyStates State(GameObject enemy) => enemy.GetComponent<EnemyControl>().State;
    static float X(GameObject o) => o.transform.position.x;
    static float PlayerPoints => Stage.Player.GetComponent<PlayerHealth>().Points;
    static float Points(GameObject enemy) => enemy.GetComponent<EnemyHealth>().Points;
    /// <summary>
    /// Makes a bare object of type T with the given name; the audio tests use it for clips whose
    /// names they look up.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>The player walks right toward the example's henchman and waits; the henchman comes on and is in Combat by then.</summary>
    static void WalkIn() { Play.Hold(90, horizontal: 1); Engine.Step(23); }

    /// <summary>
    /// At default settings each punch the tests see costs a henchman 5 points, the first 100 to 95
    /// and the second 95 to 90.
    /// </summary>
    static void Punch() { Play.Press("Fire1"); Engine.Step(15); }

    /// <summary>Henchmen that chase in group, at 5, 7, 9... right of the player; the stage's henchman is taken away.</summary>
    static GameObject[] Group(int size, int count = 3)
    {
        // The stage's own henchman goes so that only group members count in Fighting.
        UnityEngine.Object.Destroy(Stage.Enemy);
        var group = new GameObject("Group", typeof(EnemyGroupControl), typeof(EnemyGroupIdle), typeof(EnemyGroupCombat));
        group.GetComponent<EnemyGroupCombat>().CombatGroupSize = size;
        var all = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            all[i] = Stage.Henchman(new Vector3(5 + 2 * i, 0));
            all[i].transform.SetParent(group.transform);
            // Each member's own chase is off and a group chase with no surprise takes its place,
            // so the group decides who fights.
            all[i].GetComponent<EnemyChase>().enabled = false;
            all[i].AddComponent<EnemyChaseInGroup>().GetSurprisedRate = 0;
        }
        return all;
    }

    static GameObject Henchmen() => Engine.Prefab(Stage.Henchman(Vector3.zero));

    static Transform[] Children(GameObject parent) => parent.transform.Cast<Transform>().ToArray();

    /// <summary>
    /// Counts members in Chase or Combat; null is skipped because a removed member compares equal
    /// to null, as the death test shows.
    /// </summary>
    static int Fighting(GameObject[] members) =>
        members.Count(m => m != null && (State(m) == EnemyStates.Chase || State(m) == EnemyStates.Combat));

    /// <summary>A clip's animation event with an argument, sent as its state ends.</summary>
    class Event : StateMachineBehaviour
    {
        public string Name; public object Value;
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => animator.SendMessage(Name, Value);
    }

    /// <summary>A henchman that runs at a far player and run-attacks: its attack box is on as it charges,
    /// and its Attack plays a clip without the punch's state script.</summary>
    static GameObject Runner(Vector3 at)
    {
        var runner = Stage.Henchman(at);
        runner.GetComponent<EnemyChase>().SightRadius = 10;
        runner.GetComponent<EnemyChase>().GetSurprisedRate = 0;
        runner.AddComponent<EnemyRunChase>();
        var attack = runner.AddComponent<EnemyRunAttack>();
        attack.Chance = 1;
        attack.HitEffectPrefab = Stage.HitEffect();
        // Child 1 is the henchman's attack box; the lane test expects it to take 15 points from a
        // player in the runner's lane and none from one 3 units off.
        runner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        runner.GetComponent<Animator>().AddState("LightPunch", 0.4f, "Idle");
        return runner;
    }

    // Idle life
    [Fact]
    public void IdleEnemyTakesItsAccentAfterTimeToTriggerAndGoesBack()
    {
        EnemyIdleAccent accent = null;
        // With both times at 1 the accent starts between 45 and 55 frames, IdleStates holding
        // Smoking's number, and within 50 more frames the enemy is Idle with IdleStates back at 0.
        Load(() => { accent = Stage.Enemy.AddComponent<EnemyIdleAccent>(); accent.TimeToTrigger = accent.TimeActing = 1; });
        var animator = Stage.Enemy.GetComponent<Animator>();
        Engine.Step(45);
        Assert.Equal(EnemyStates.Idle, State(Stage.Enemy));
        Engine.Step(10);
        Assert.Equal(EnemyStates.IdleAccent, State(Stage.Enemy));
        Assert.Equal((int)EnemyIdleAccentStates.Smoking, animator.GetInteger("IdleStates"));
        Engine.Step(50);
        Assert.Equal(EnemyStates.Idle, State(Stage.Enemy));
        Assert.Equal(0, animator.GetInteger("IdleStates"));
    }

    [Fact]
    public void WanderingStaysWithinItsLimitsAndEndsInIdle()
    {
        EnemyWalk walk = null;
        Load(() =>
        {
            walk = Stage.Enemy.AddComponent<EnemyWalk>();
            walk.TimeToTrigger = 1; walk.TimeWalking = 4;
            walk.LimitWalkSpace = true; walk.MinPoint = new Vector3(7, -1); walk.MaxPoint = new Vector3(9, 1);
        });
        // Each frame the position must stay in the limits, x 7 to 9 and y -1 to 1, with a 0.1
        // margin, and the path summed over 250 frames must pass 3 units, so standing still fails.
        float moved = 0;
        Vector3 last = Stage.Enemy.transform.position;
        for (int i = 0; i < 250; i++)
        {
            Engine.Step();
            Vector3 p = Stage.Enemy.transform.position;
            Assert.InRange(p.x, 6.9f, 9.1f);
            Assert.InRange(p.y, -1.1f, 1.1f);
            moved += Vector3.Distance(p, last);
            last = p;
        }
        Assert.True(moved > 3, "walked " + moved);
        Engine.Step(10);
        Assert.Equal(EnemyStates.Idle, State(Stage.Enemy));
        Assert.False(Stage.Enemy.GetComponent<Animator>().GetBool("IsWalking"));
    }

    [Fact]
    public void MarchGoesFromPointAToPointBAndBack()
    {
        Load(() =>
        {
            var march = Stage.Enemy.AddComponent<EnemyMarch>();
            // PointA at x 10 and PointB at x 7: within 120 frames the enemy must come within 0.3
            // of each end, and 20 frames later be heading back, more than 0.5 past its nearest x.
            march.TimeToTrigger = 0.1f; march.TimeWalking = 20;
            march.PointA = new Vector3(10, 0); march.PointB = new Vector3(7, 0);
        });
        float far = 0, near = 99;
        for (int i = 0; i < 120; i++) { Engine.Step(); far = System.Math.Max(far, X(Stage.Enemy)); near = System.Math.Min(near, X(Stage.Enemy)); }
        Assert.InRange(far, 9.7f, 10f);
        Assert.InRange(near, 7f, 7.3f);
        Engine.Step(20);
        Assert.True(X(Stage.Enemy) > near + 0.5f);
    }

    // Chase
    [Fact]
    public void SpottedPlayerIsChasedRunningWhenFarAndWalkingWhenNear()
    {
        // With SightRadius 10 the henchman sees the player at once and runs at speed 3; by 62
        // frames it is within x 5 and walks at 2, and by 212 frames it is in Combat.
        Load(() => { Stage.Enemy.GetComponent<EnemyChase>().SightRadius = 10; Stage.Enemy.AddComponent<EnemyRunChase>(); });
        var enemy = Stage.Enemy.GetComponent<EnemyControl>();
        Engine.Step(2);
        Assert.Equal(EnemyStates.RunChase, enemy.State);
        Assert.Equal(3f, enemy.CurrentSpeed);
        Engine.Step(60);
        Assert.True(X(Stage.Enemy) < 5);
        Assert.Equal(EnemyStates.Chase, enemy.State);
        Assert.Equal(2f, enemy.CurrentSpeed);
        Engine.Step(150);
        Assert.Equal(EnemyStates.Combat, enemy.State);
    }

    [Theory]
    [InlineData(0f, 85f)]
    [InlineData(3f, 100f)]
    public void RunAttackHurtsThePlayerOnceInTheLane(float lane, float points)
    {
        GameObject runner = null;
        // The runner is the only enemy; lane 0 shares the player's y and lane 3 is three units
        // off, so only lane 0 costs the player 15 points.
        Load(() => { UnityEngine.Object.Destroy(Stage.Enemy); runner = Runner(new Vector3(8, lane)); });
        Engine.Step(2);
        Assert.Equal(EnemyStates.RunAttack, State(runner));
        Engine.Step(150);
        Assert.Equal(points, PlayerPoints);
        // FinishedRunAttack is sent by hand, as an animation event would send it, and moves the
        // runner to Chase at once.
        runner.SendMessage("FinishedRunAttack");
        Assert.Equal(EnemyStates.Chase, State(runner));
    }

    // Melee
    [Fact]
    public void HenchmanInReachPunchesThePlayer()
    {
        Load();
        WalkIn();
        Assert.Equal(EnemyStates.Combat, State(Stage.Enemy));
        Engine.Step(30);
        // A henchman's light punch takes 15 of the player's 100 within 30 frames of the walk.
        Assert.Equal(85f, PlayerPoints);
    }

    [Fact]
    public void HeavyPunchesHitThroughHeavyHitAndKnockThePlayerDown()
    {
        // ComboRatio 1 makes every punch heavy: the test expects 20 points off and the player
        // knocked down.
        Load(() => Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 1);
        WalkIn();
        Engine.Step(30);
        Assert.Equal(80f, PlayerPoints);
        Assert.Equal(PlayerStates.KnockingDown, Stage.Player.GetComponent<PlayerControl>().State);
    }

    [Fact]
    public void HitsThePlayerLandsDoNotCountTowardTheHeavyHitsThatKnockHimDown()
    {
        Load(() => Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 0);
        WalkIn();
        Punch();
        // The player's own punch lands first, then a direct HeavyHit of 5; the player must stay
        // up, so the hit he gave is not counted among heavy hits taken.
        Stage.Player.GetComponent<PlayerCombat>().HeavyHit(5);
        Engine.Step();
        Assert.NotEqual(PlayerStates.KnockingDown, Stage.Player.GetComponent<PlayerControl>().State);
    }

    [Theory]
    [InlineData(-1f, 0f)]
    [InlineData(0f, 1f)]
    public void HenchmanLeavesCombatForChaseWhenThePlayerMovesOff(float horizontal, float vertical)
    {
        Load(() => Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 0);
        WalkIn();
        // Horizontal -1 walks away to the left and vertical 1 walks off the lane; either way 30
        // frames put the player out of reach and the henchman back to Chase.
        Play.Hold(30, horizontal, vertical);
        Assert.Equal(EnemyStates.Chase, State(Stage.Enemy));
    }

    // Hurt, knockdown, death
    [Fact]
    public void HitsLowerPointsAComboKnocksDownAndTheEnemyStandsUpToChase()
    {
        Load(() => Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 0);
        WalkIn();
        // Two default punches: the first leaves 95 and Combat, the second leaves 90 and a
        // knockdown; 80 frames later the henchman is up, chasing and hittable again.
        Punch();
        Assert.Equal(95f, Points(Stage.Enemy));
        Assert.Equal(EnemyStates.Combat, State(Stage.Enemy));
        Punch();
        Assert.Equal(90f, Points(Stage.Enemy));
        Assert.Equal(EnemyStates.Knockdown, State(Stage.Enemy));
        Engine.Step(80);
        Assert.Equal(EnemyStates.Chase, State(Stage.Enemy));
        Assert.True(Stage.Enemy.GetComponent<EnemyControl>().IsHittable);
    }

    [Theory]
    [InlineData(49f, EnemyStates.Combat)]
    [InlineData(50f, EnemyStates.Knockdown)]
    public void OneHitOfMinDamageToKnockdownKnocksDown(float damage, EnemyStates state)
    {
        // ComboDamage sets the first punch's damage here; 50 is the least that knocks down in one
        // hit, while 49 leaves the henchman in Combat.
        Load(() => { Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 0; Stage.Player.GetComponent<PlayerCombat>().ComboDamage = damage; });
        WalkIn();
        Punch();
        Assert.Equal(100f - damage, Points(Stage.Enemy));
        Assert.Equal(state, State(Stage.Enemy));
    }

    [Fact]
    public void AtNoPointsTheEnemyDiesAndTheDeathStatesEndRemovesIt()
    {
        // 8 points go in two punches of 5; the Death state then removes the object within 60
        // frames, so the reference compares equal to null.
        Load(() => { Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 0; Stage.Enemy.GetComponent<EnemyHealth>().Points = 8; });
        WalkIn();
        Punch();
        Punch();
        Assert.Equal(EnemyStates.Death, State(Stage.Enemy));
        Engine.Step(60);
        Assert.True(Stage.Enemy == null);
    }

    // Group fights
    [Fact]
    public void GroupSendsCombatGroupSizeMembersAndReplacesOneWhoDrops()
    {
        GameObject[] members = null;
        // Group(2) with three members: two fight while the third stays Idle; once the first is
        // damaged to death the third goes to Chase and the count stays at 2.
        Load(() => members = Group(2));
        Engine.Step(5);
        Assert.Equal(EnemyGroupStates.Combat, members[0].transform.parent.GetComponent<EnemyGroupControl>().State);
        Assert.Equal(2, Fighting(members));
        Assert.Equal(EnemyStates.Idle, State(members[2]));
        members[0].GetComponent<EnemyControl>().Damage(100, Stage.Player.transform.position);
        Engine.Step(5);
        Assert.Equal(EnemyStates.Death, State(members[0]));
        Assert.Equal(EnemyStates.Chase, State(members[2]));
        Assert.Equal(2, Fighting(members));
    }

    [Fact]
    public void GroupSendsTheNextPastAFirstMemberWhoIsDying()
    {
        GameObject[] members = null;
        // With size 1 a dying first member must not keep the only place: the next member is sent,
        // so one still fights.
        Load(() => members = Group(1));
        Engine.Step(5);
        members[0].GetComponent<EnemyControl>().Damage(100, Stage.Player.transform.position);
        Engine.Step(5);
        Assert.Equal(EnemyStates.Death, State(members[0]));
        Assert.Equal(1, Fighting(members));
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(3, 5)]
    public void GroupNeverSendsMoreThanCombatGroupSize(int size, int count)
    {
        GameObject[] members = null;
        Load(() => members = Group(size, count));
        // Checked on each of 100 frames, and at the end the group must be full.
        for (int i = 0; i < 100; i++) { Engine.Step(); Assert.True(Fighting(members) <= size); }
        Assert.Equal(size, Fighting(members));
    }

    // Cinematic moves and taunt
    [Fact]
    public void CinematicTriggerSendsEnemiesToTheirPointsAndThePortalSpawnPlays()
    {
        GameObject walker = null, runner = null, portal = null;
        Load(() =>
        {
            walker = Stage.Henchman(new Vector3(20, 0));
            walker.AddComponent<EnemyCinematicWalkToPosition>().Destination = new Vector3(16, 0);
            runner = Stage.Henchman(new Vector3(22, 0));
            runner.AddComponent<EnemyCinematicRunToPosition>().Destination = new Vector3(18, 1);
            portal = Stage.Henchman(new Vector3(24, 0));
            portal.AddComponent<EnemyCinematicPortalSpawn>();
            Stage.State(portal.GetComponent<Animator>(), "Spawn", "Spawn", 0.5f, "Idle", new EnemySpawnAnimation());
            var trigger = new GameObject("Trigger", typeof(BoxCollider2D), typeof(EventTriggerEnemyCinematics));
            trigger.GetComponent<BoxCollider2D>().isTrigger = true;
            trigger.transform.position = new Vector3(1, 0);
            trigger.GetComponent<EventTriggerEnemyCinematics>().Enemies = new[] { walker, runner, portal }.Select(e => e.GetComponent<EnemyControl>()).ToArray();
        });
        // The trigger at x 1 is entered within the player's first 10 frames of walking, and it
        // puts all three enemies in Cinematic.
        Play.Hold(10, horizontal: 1);
        Assert.All(new[] { walker, runner, portal }, e => Assert.Equal(EnemyStates.Cinematic, State(e)));
        Engine.Step(30);
        Assert.Equal(EnemyStates.Idle, State(portal));
        Assert.Equal(EnemyStates.Cinematic, State(walker));
        Engine.Step(40);
        Assert.Equal(EnemyStates.Idle, State(runner));
        Assert.True(Vector3.Distance(runner.transform.position, new Vector3(18, 1)) <= 0.25f);
        Assert.Equal(EnemyStates.Cinematic, State(walker));
        Engine.Step(30);
        Assert.Equal(EnemyStates.Idle, State(walker));
        Assert.True(Mathf.Abs(X(walker) - 16) <= 0.25f);
    }

    [Fact]
    public void TauntPlaysAndReturnsToChase()
    {
        Load(() =>
        {
            Stage.Enemy.GetComponent<EnemyChase>().SightRadius = 10;
            Stage.Enemy.AddComponent<EnemyTaunt>();
            Stage.State(Stage.Enemy.GetComponent<Animator>(), "Taunt", "Taunt", 0.5f, "Idle", new SchwazernazziTauntAnimatorScript());
        });
        // The state is set by hand; the Taunt animator state, bound to the Schwazernazzi taunt
        // script, must be playing within 2 frames and hand back to Chase within 25 more.
        Stage.Enemy.GetComponent<EnemyControl>().SetState(EnemyStates.Taunt);
        Engine.Step(2);
        Assert.True(Stage.Enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Taunt"));
        Engine.Step(25);
        Assert.Equal(EnemyStates.Chase, State(Stage.Enemy));
    }

    // Spawners
    [Fact]
    public void ZSpawnsACopyOfThePrefabInsideTheArea()
    {
        Load(() =>
        {
            var spawner = new GameObject("Spawner").AddComponent<EnemySpawning>();
            spawner.Nazi = Henchmen();
            spawner.MinSpawnArea = new Vector3(20, -1);
            spawner.MaxSpawnArea = new Vector3(24, 1);
        });
        // Z held for two frames must make exactly one copy named Henchman(Clone), inside (20, -1)
        // to (24, 1); Input.Clear releases the key so no more come.
        Input.SetKey(KeyCode.Z, true);
        Engine.Step(2);
        Input.Clear();
        var copy = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"), e => e.name == "Henchman(Clone)");
        Assert.InRange(copy.transform.position.x, 20f, 24f);
        Assert.InRange(copy.transform.position.y, -1f, 1f);
    }

    [Fact]
    public void WavesOpenThePipesWhichSpawnLeftAndRightCopiesFacingEachOther()
    {
        GameObject left = null, right = null;
        Load(() =>
        {
            var waves = new GameObject("Waves").AddComponent<EnemyWaves>();
            waves.nazi = Henchmen();
            left = new GameObject("LeftExit");
            left.transform.position = new Vector3(20, 0);
            right = new GameObject("RightExit");
            right.transform.position = new Vector3(28, 0);
            waves.spawnTransform = new[] { left.transform, right.transform };
            waves.Pipes = new Animator[2];
            for (int i = 0; i < 2; i++)
            {
                var pipe = new GameObject("Pipe" + i, typeof(Animator), typeof(SpawnNazi));
                pipe.GetComponent<SpawnNazi>().Instanciar = waves;
                waves.Pipes[i] = pipe.GetComponent<Animator>();
                waves.Pipes[i].AddState("Shut");
                // Each pipe's Open state ends by sending IniciarCriacaoE with the pipe's index,
                // the Event helper standing in for the clip's animation event.
                Stage.State(waves.Pipes[i], "IniciarOnda", "Open", 0.5f, "Shut", new Event { Name = "IniciarCriacaoE", Value = i });
            }
        });
        // The left exit's copy comes out by 30 frames facing right (scale 1), the right exit's by
        // 80 facing left (-1) at the exit's position (28, 0).
        Engine.Step(30);
        Assert.Equal(1f, Assert.Single(Children(left)).localScale.x);
        Assert.Empty(Children(right));
        Engine.Step(50);
        Assert.Equal(-1f, Assert.Single(Children(right)).localScale.x);
        Assert.Equal(new Vector3(28, 0), Children(right)[0].position);
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, -1f)]
    public void PortalSpawnsUnderItselfTurnedWhenViradoE(bool viradoE, float facing)
    {
        NaziPortal portal = null;
        Load(() =>
        {
            portal = new GameObject("Portal").AddComponent<NaziPortal>();
            portal.transform.position = new Vector3(20, 2);
            portal.spawnPosition = Stage.Child(portal.gameObject, "SpawnPoint").transform;
            portal.spawnPosition.localPosition = new Vector3(1.5f, -3);
            portal.nazi = Henchmen();
            portal.viradoE = viradoE;
        });
        // The spawn point sits at local (1.5, -3) from a portal at (20, 2), and the copy is
        // expected at (21.5, 2), facing -1 only when viradoE is set; it is child 1 because child 0
        // is the spawn point.
        portal.SendMessage("AtivarNazi");
        Engine.Step();
        Transform nazi = portal.transform.GetChild(1);
        Assert.Equal(new Vector3(21.5f, 2), nazi.position);
        Assert.Equal(facing, nazi.localScale.x);
    }

    [Fact]
    public void KissingPairSpawnsFacingEachOtherAndThePlaceholderGoes()
    {
        GameObject street = null, kissing = null;
        Load(() =>
        {
            street = new GameObject("Street");
            kissing = Stage.Child(street, "KissingNazis", typeof(Animator), typeof(EnemyMiscKissingNazi));
            var pair = kissing.GetComponent<EnemyMiscKissingNazi>();
            // Both sides use the same prefab; after SpawnGameObjects and a frame the placeholder
            // is gone and the street holds the two copies in order, at x 20 facing right and at x
            // 21 facing left.
            pair.LeftNazi = pair.RightNazi = Henchmen();
            pair.LeftPosition = new Vector3(20, 0);
            pair.RightPosition = new Vector3(21, 0);
        });
        kissing.SendMessage("SpawnGameObjects");
        Engine.Step();
        Assert.True(kissing == null);
        var pairNow = Children(street).Select(t => (t.position.x, t.localScale.x));
        Assert.Equal(new[] { (20f, 1f), (21f, -1f) }, pairNow);
    }

    [Fact]
    public void BathtubSpawnsItsHenchmanOnceThePlayerComesNear()
    {
        GameObject room = null;
        Load(() =>
        {
            room = new GameObject("Room");
            var tub = new GameObject("Bathtub", typeof(Animator)).AddComponent<ChurchillBathtub>();
            tub.transform.position = new Vector3(4, 0);
            tub.Player = Stage.Player;
            tub.ParentToSpawnTo = room;
            tub.SpawnNaziHenchman = Henchmen();
            tub.SpawnPosition = new Vector3(5, 0);
            var animator = tub.GetComponent<Animator>();
            animator.AddState("Bath");
            // The surprise holds its last frame: a trigger set again while it plays restarts it here.
            Stage.State(animator, "Surprise", "Surprise", 0.5f, null, new EnemyNaziBathtubAnimatorScript());
        });
        // Ten idle frames spawn nothing; 40 frames walking right bring the player near the tub at
        // x 4, and one copy appears within half a unit of (5, 0); 40 more frames must not add a
        // second.
        Engine.Step(10);
        Assert.Empty(Children(room));
        Play.Hold(40, horizontal: 1);
        Assert.True(Vector3.Distance(new Vector3(5, 0), Assert.Single(Children(room)).position) < 0.5f);
        Engine.Step(40);
        Assert.Single(Children(room));
    }

    // Sounds
    [Fact]
    public void StatesSoundsReachTheAudioSourceByName()
    {
        Load(() =>
        {
            // Both actors get clips with the names the test expects: the player's looping Walking
            // as he walks, then the henchman's non-looping LightPunch once it fights.
            foreach (var actor in new[] { Stage.Player, Stage.Enemy })
                actor.GetComponent<AudioManager>().AudioClips = new[] { "Walking", "LightPunch" }
                    .Select(n => new AudioClipDictionaryEntry { Name = n, Audio = Named<AudioClip>(n) }).ToList();
        });
        Play.Hold(20, horizontal: 1);
        var player = Stage.Player.GetComponent<AudioSource>();
        Assert.Equal(("Walking", true, true), (player.clip.name, player.loop, player.isPlaying));
        Play.Hold(93, horizontal: 1);
        Engine.Step(2);
        var enemy = Stage.Enemy.GetComponent<AudioSource>();
        Assert.Equal(("LightPunch", false, true), (enemy.clip.name, enemy.loop, enemy.isPlaying));
    }

    [Theory]
    [InlineData(EnemyStates.Chase, "Chase")]
    [InlineData(EnemyStates.Taunt, null)]
    public void EnemyAudioManagerPlaysTheClipNamedAfterTheState(EnemyStates state, string clip)
    {
        EnemyAudioManager sounds = null;
        Load(() =>
        {
            sounds = Stage.Enemy.AddComponent<EnemyAudioManager>();
            // Only Idle and Chase have clips: Chase finds its clip and loops it, Taunt finds none
            // and leaves the source with no clip.
            sounds.charClips = new[] { "Idle", "Chase" }.Select(Named<AudioClip>).ToList();
        });
        sounds.AudioEnemy(state, true);
        var source = Stage.Enemy.GetComponent<AudioSource>();
        Assert.Equal(clip, source.clip?.name);
        Assert.Equal(clip != null, source.isPlaying && source.loop);
    }

    [Fact]
    public void MusicHelperStartsMusicOnlyWhenAnotherOrNoneIsPlaying()
    {
        Load();
        // Stopped first so the helper starts with no music; asking for the same name again keeps
        // the same playing object, and a new name replaces it.
        AudioController.StopMusic(0f);
        var helper = new GameObject("Music").AddComponent<AudioControllerEventHelper>();
        helper.PlayMusic("Stage");
        AudioObject stage = AudioController.GetCurrentMusic();
        Assert.Equal("Stage", stage.audioID);
        helper.PlayMusic("Stage");
        Assert.Same(stage, AudioController.GetCurrentMusic());
        helper.PlayMusic("Boss");
        Assert.Equal("Boss", AudioController.GetCurrentMusic().audioID);
    }

    [Fact]
    public void ClipsOnAnimatorStatesPlayAtTheActor()
    {
        Load(() =>
        {
            Stage.Enemy.GetComponent<EnemyChase>().SightRadius = 10;
            // The chase state is bound to a walking and a looping sound script; within four frames
            // each has left a One shot audio object within 0.2 of the enemy, Steps first, then
            // Breath.
            Stage.State(Stage.Enemy.GetComponent<Animator>(), "IsChasing", "Chase", 1f, null,
                new WalkBehaviour { Walk = Named<AudioClip>("Steps") }, new AudioLoopingBehavior { Audio = Named<AudioClip>("Breath") });
        });
        Engine.Step(4);
        var shots = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "One shot audio").ToArray();
        Assert.Equal(new[] { "Steps", "Breath" }, shots.Select(g => g.GetComponent<AudioSource>().clip.name));
        Assert.All(shots, g => Assert.True(Vector3.Distance(g.transform.position, Stage.Enemy.transform.position) < 0.2f));
    }
}
