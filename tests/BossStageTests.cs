/*
 * Tests of the boss stage on the Engine and Stage helpers: each test rebuilds the example stage
 * with its own objects through Build, then runs frames with Engine.Step or player input through
 * Play.Hold and asserts on states, points, animations and music. The Schwazernazzi tests wire an
 * intro trigger, a spawner and a boss prefab whose animator states are bound to the boss's
 * animator scripts. The Hitlerbot tests drive single tasks of its behaviour tree through
 * Panda.Task.Tick, reached through Tick and Run. The rest check cinematic scenes switched by
 * trigger events, the big head's step and camera shake, and an attack collider feeding a health
 * HUD.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossStageTests
{
    /// <summary>A new game on the example's stage without its henchman, then the extra objects; one frame run.</summary>
    internal static void Build(System.Action extra)
    {
        // The test's extra objects are made after Stage.Room, so they can look up what the stage
        // made, such as Stage.Player or the Instanciador object; the Step at the end runs one
        // frame before the test's own steps.
        Engine.Reset();
        Stage.NewGame();
        Stage.Room();
        extra();
        Engine.Step();
    }

    internal static GameObject Trigger(string name, Vector3 at, params System.Type[] scripts)
    {
        // The box collider is put first and made a trigger, so overlaps with it raise trigger
        // messages rather than collision ones.
        var go = new GameObject(name, new[] { typeof(BoxCollider2D) }.Concat(scripts).ToArray());
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.transform.position = at;
        return go;
    }

    /// <summary>The boss prefab: sprite first, attack box second, its states bound to its animator scripts.</summary>
    static GameObject Boss()
    {
        // 300 points is the boss's full bar: the bar test expects 150 damage to leave the fill at
        // 0.5 and a second 150 to hide the bar.
        var boss = Stage.EnemyBody("Schwazernazzi", Vector3.zero);
        boss.AddComponent<EnemyControl>();
        boss.AddComponent<EnemyHealth>().Points = 300;
        boss.AddComponent<EnemyIdle>();
        boss.AddComponent<EnemySchwazernazziCombat>().HitEffect = Stage.HitEffect();
        var chase = boss.AddComponent<EnemyChase>();
        chase.GetSurprisedRate = 0;
        chase.DistanceToCombat = 1.5f;
        boss.AddComponent<EnemyTaunt>();
        var a = boss.GetComponent<Animator>();
        a.AddState("Idle");
        Stage.State(a, "PrepHeavyAttack", "PrepHeavyAttack", 5f, null);
        // ChildToEnable 1 is the attack box, the body's second child, so the heavy attack's clip
        // switches that box on.
        Stage.State(a, "HeavyAttack", "HeavyAttack", 0.5f, "Idle", new SchwazernazziHeavyAttackAnimatorScript(), new Clip { ChildToEnable = 1 });
        Stage.State(a, "Taunt", "Taunt", 1f, "Idle", new SchwazernazziTauntAnimatorScript());
        // The spawner makes copies of this prefab, and the tests find the copy under the name
        // Schwazernazzi(Clone).
        return Engine.Prefab(boss);
    }

    /// <summary>
    /// Static so BossArena can hand the spawner to the intro; each BossArena call sets it again.
    /// </summary>
    static EnemySchwazernazziSpawner Spawner;

    /// <summary>The intro trigger at x 3 and the spawner at x 5, with the boss's HP bar in Resources.</summary>
    static void BossArena(float knockdownChance)
    {
        // The bar holds a SchwazernazziHPBar pointed back at the bar itself and is added to
        // Resources under its own name; the intro test expects a copy, HPBar_schwazernazzi(Clone),
        // under Instanciador once the boss is in.
        var bar = new GameObject("HPBar_schwazernazzi", typeof(RectTransform), typeof(Image));
        bar.AddComponent<SchwazernazziHPBar>().SchwazerHPBar = bar;
        Resources.Add("HPBar_schwazernazzi", bar);
        var spawner = new GameObject("Spawner", typeof(Animator));
        spawner.transform.position = new Vector3(5, 0);
        Spawner = spawner.AddComponent<EnemySchwazernazziSpawner>();
        Spawner.Schwazernazzi = Boss();
        // Set on the prefab before any copy exists, so every spawned boss carries it: 1 in the
        // intro test, which expects the player knocked down, 0 in the tests that need the player
        // to stay up.
        Spawner.Schwazernazzi.GetComponent<EnemySchwazernazziCombat>().KnockdownChance = knockdownChance;
        Spawner.instanciador = GameObject.Find("Instanciador");
        var a = spawner.GetComponent<Animator>();
        a.AddState("Waiting");
        // The spawner waits in Waiting; Start is the state bound to the transform animator script,
        // and the intro test expects the Spawner object itself gone once the boss is in.
        Stage.State(a, "Start", "Transform", 1f, "Done", new SchwazernazziSpawnerTransformAnimatorScript());
        // The intro sits at x 3 on the player's way right and knows both the spawner and the
        // player's control; the intro test expects the player held (CanMove false) after 40 frames
        // of walking and free again once the boss is in.
        var intro = Trigger("Intro", new Vector3(3, 0), typeof(SchwazernazziIntro)).GetComponent<SchwazernazziIntro>();
        intro.SchwazernazziSpawner = Spawner;
        intro.Player = Stage.Player.GetComponent<PlayerControl>();
    }

    /// <summary>The player walks into the intro; a second after, the spawner's animation has brought the boss.</summary>
    static GameObject SpawnedBoss(float knockdownChance)
    {
        Build(() => BossArena(knockdownChance));
        // 100 frames of walking right carry the player into the intro at x 3 and through the
        // spawner's animation, the span the intro test splits into 40 and 60.
        Play.Hold(100, horizontal: 1);
        return GameObject.Find("Schwazernazzi(Clone)");
    }

    [Fact]
    public void IntroHoldsThePlayerWhileTheSpawnerBringsTheBossWhoStrikesHeavyAndTaunts()
    {
        Build(() => BossArena(1f));
        var player = Stage.Player.GetComponent<PlayerControl>();
        // By 40 frames the player is at the intro and held, yet no boss copy exists.
        Play.Hold(40, horizontal: 1);
        Assert.False(player.CanMove);
        Assert.Null(GameObject.Find("Schwazernazzi(Clone)"));
        Play.Hold(60, horizontal: 1);
        var boss = GameObject.Find("Schwazernazzi(Clone)");
        Assert.Equal("Instanciador", GameObject.Find("HPBar_schwazernazzi(Clone)").transform.parent.name);
        Assert.True(player.CanMove);
        Assert.Null(GameObject.Find("Spawner"));
        // 110 frames let the boss land a heavy attack: 20 off the player's 100, a knockdown since
        // the knockdown chance is 1, and the boss in Taunt afterwards.
        Engine.Step(110);
        Assert.Equal(80f, Stage.Player.GetComponent<PlayerHealth>().Points);
        Assert.Equal(PlayerStates.KnockingDown, player.State);
        Assert.Equal(EnemyStates.Taunt, boss.GetComponent<EnemyControl>().State);
    }

    [Fact]
    public void BossTiresAfterThreeHeavyAttacksAndComesBackThreeSecondsLater()
    {
        var boss = SpawnedBoss(0f);
        var combat = boss.GetComponent<EnemySchwazernazziCombat>();
        // With knockdown chance 0 the player stays up for every hit: 385 frames cover three heavy
        // attacks of 20 each, 100 down to 40, after which the boss is Tired and its Tired
        // animation plays.
        Engine.Step(385);
        Assert.Equal(40f, Stage.Player.GetComponent<PlayerHealth>().Points);
        Assert.Equal(SchwazernazziAttack.Tired, combat.CurrentAttack);
        Assert.True(boss.GetComponent<Animator>().IsPlaying("Tired"));
        // The rest ends between 145 and 155 frames from here: still Tired at 145, then ten frames
        // later the attack count is back to 0 and the next attack is HeavyAttack.
        Engine.Step(145);
        Assert.Equal(SchwazernazziAttack.Tired, combat.CurrentAttack);
        Engine.Step(10);
        Assert.Equal(0, combat.numeroAtaques);
        Assert.Equal(SchwazernazziAttack.HeavyAttack, combat.CurrentAttack);
    }

    [Fact]
    public void BossBarFollowsItsPointsAndHidesAtZero()
    {
        var health = SpawnedBoss(0f).GetComponent<EnemyHealth>();
        var bar = GameObject.Find("HPBar_schwazernazzi(Clone)");
        // Half of 300 gives a fill of 0.5, compared to two decimal places; the second 150 takes
        // the points to 0, which must leave the bar object inactive.
        health.Damage(150);
        Engine.Step(260);
        Assert.Equal(0.5f, bar.GetComponent<Image>().fillAmount, 2);
        health.Damage(150);
        Engine.Step(260);
        Assert.False(bar.activeSelf);
    }

    /// <summary>
    /// Ticks one named task of the target once; the result is null while the task still runs and
    /// true or false once it ends, as Run's loop reads it.
    /// </summary>
    internal static bool? Tick(object target, string task, params object[] args) => Panda.Task.Tick(target, task, args);

    /// <summary>Ticks the task once a frame until it ends; gives the frames it ran.</summary>
    static int Run(object target, string task, params object[] args)
    {
        int frames = 0;
        // Capped at 1000 frames so a task that never ends cannot hang the test; frames counts the
        // Steps taken, one after each null tick.
        for (; Tick(target, task, args) == null && frames < 1000; frames++) Engine.Step();
        return frames;
    }

    /// <summary>The Hitlerbot as the stage holds it: a Character with Health, MovementController and a sprite.</summary>
    static Character Hitlerbot(Vector3 at)
    {
        var bot = new GameObject("Hitlerbot", typeof(Animator), typeof(BoxCollider2D), typeof(Health), typeof(MovementController));
        bot.layer = LayerMask.NameToLayer("Enemy");
        bot.transform.position = at;
        Stage.Child(bot, "Sprite", typeof(SpriteRenderer));
        bot.GetComponent<Animator>().AddState("Idle");
        // The 0.5 given to Punch is what PlayAnimWait waits out: the tree test expects it to end
        // within 24 to 26 frames.
        bot.GetComponent<Animator>().AddState("Punch", 0.5f);
        var character = bot.AddComponent<Character>();
        character.canFlash = false;
        return character;
    }

    [Fact]
    public void HitlerbotsTreeWalksToAMarkPunchesAndChecksItsLife()
    {
        Character bot = null;
        // The bot starts at x 4 facing away from the mark at (1, 0.5), so IsFacingDestination is
        // false until Flip turns it.
        Build(() => { bot = Hitlerbot(new Vector3(4, 0)); new GameObject("Mark").transform.position = new Vector3(1, 0.5f); });
        Tick(bot, "SetDestination", "Mark");
        Assert.False(Tick(bot, "IsFacingDestination"));
        Tick(bot, "Flip");
        Assert.True(Tick(bot, "IsFacingDestination"));
        // From x 4 the mark is about 3.04 away (square root of 9 + 0.25); with 4 and 1 as its
        // arguments the move must take 35 to 45 frames and stop within 0.1 of the mark.
        Assert.InRange(Run(bot, "MoveUntilDestination", 4f, 1f), 35, 45);
        Assert.True(Vector3.Distance(bot.transform.position, new Vector3(1, 0.5f)) <= 0.1f);
        Assert.InRange(Run(bot, "PlayAnimWait", "Punch"), 24, 26);
        Assert.True(Tick(bot, "SetIsHittable", true));
        Assert.True(Tick(bot, "isHittable"));
        // The bot starts at 100 points, as the hit test shows, so 60 damage leaves 40: below 50
        // but not below 40.
        bot.GetComponent<Health>().ReceiveDamage(60);
        Assert.True(Tick(bot, "IsLifeBelow", 50));
        Assert.False(Tick(bot, "IsLifeBelow", 40));
    }

    [Fact]
    public void AttackWaitsSecondsToAttackFromTheLastRecordedOne()
    {
        Character bot = null;
        Build(() => bot = Hitlerbot(Vector3.zero));
        Engine.Step(100);
        Tick(bot, "RecordLastTimeAttack");
        // IsTimeToAttack turns true between 245 and 255 frames after the recorded attack.
        Engine.Step(245);
        Assert.False(Tick(bot, "IsTimeToAttack"));
        Engine.Step(10);
        Assert.True(Tick(bot, "IsTimeToAttack"));
    }

    [Theory]
    [InlineData(true, 90f, true)]
    [InlineData(false, 100f, false)]
    public void HitFlashesAndCostsPointsOnlyWhileHittable(bool hittable, float points, bool flashes)
    {
        Character bot = null;
        Build(() => bot = Hitlerbot(Vector3.zero));
        // Hittable decides both results: when true the 10 damage takes 100 to 90 and the sprite's
        // green drops below 0.6 within 30 frames; when false neither happens. 150 frames later the
        // color must be back near white either way.
        Tick(bot, "SetIsHittable", hittable);
        bot.GetComponent<Health>().ReceiveDamage(10);
        Engine.Step(30);
        Assert.Equal(points, bot.GetComponent<Health>().points);
        Assert.Equal(flashes, bot.sprite.color.g < 0.6f);
        Engine.Step(150);
        Assert.True(bot.sprite.color.g > 0.9f);
    }

    static T Scene<T>(GameObject holder) where T : CinematicScene
    {
        var controller = holder.GetComponent<CinematicController>();
        // The listener goes on the holder's customEvent, so when that event fires its
        // CinematicController switches to the scene named after T; the scene comes back to be
        // filled in.
        holder.GetComponent<OnTriggerEnterEvent>().customEvent.AddListener(() => controller.SetScene(typeof(T).Name));
        return holder.GetComponent<T>();
    }

    [Fact]
    public void CinematicsOpenTheDoorBringTheBossInAndFadeToFinalAfterVictory()
    {
        Character bot = null;
        GameObject door = null, gui = null;
        Build(() =>
        {
            bot = Hitlerbot(new Vector3(6, 0));
            bot.startAsCinematic = true;
            // The boss and its GUI start inactive; the boss scene is expected to bring the bot in
            // with JumpOnStage and to show the GUI only once the cinematic ends.
            bot.gameObject.SetActive(false);
            gui = new GameObject("BossGUI");
            gui.SetActive(false);
            door = new GameObject("Door", typeof(Animator), typeof(DoorController));
            var cam = Object.FindObjectOfType<CameraController>();
            var intro = Trigger("Cinematics", new Vector3(3, 0), typeof(CinematicController), typeof(S01CTScene01), typeof(S01CTScene02));
            // The first scene is made current by hand, so by the end of the Build frame the door's
            // isOpen is set and the stage music plays.
            intro.GetComponent<CinematicController>().currentScene = intro.GetComponent<S01CTScene01>();
            intro.GetComponent<S01CTScene01>().door = door.GetComponent<DoorController>();
            var boss = Scene<S01CTScene02>(intro);
            (boss.cam, boss.cameraTarget, boss.boss, boss.bossGUI) = (cam, door, bot, gui);
            // The victory trigger at x -4 is reached later by moving the player there directly.
            Scene<S01CTScene03>(Trigger("Victory", new Vector3(-4, 0), typeof(CinematicController), typeof(S01CTScene03))).player = Stage.Player.GetComponent<PlayerControl>();
        });
        Assert.True(door.GetComponent<Animator>().GetBool("isOpen"));
        Assert.Equal("171020_SSF GL01Main", AudioController.GetCurrentMusic().audioID);
        // Placing the player in the intro trigger's box lets the next frame's overlap check raise
        // the enter that switches to the boss scene, with the boss theme, the camera on the door
        // and the camera shaking.
        Stage.Player.transform.position = new Vector3(3, 0);
        Engine.Step();
        Assert.True(bot.GetComponent<Animator>().IsPlaying("JumpOnStage"));
        Assert.Equal("ssf boss theme", AudioController.GetCurrentMusic().audioID);
        Assert.Equal(door, CameraController.instance.m_target);
        Assert.True(GameObject.Find("Main Camera").GetComponent<Animator>().GetBool("isShaking"));
        // The boss scene stays cinematic for 165 to 170 frames, the GUI hidden until it ends and
        // the bot then in Idle.
        Engine.Step(165);
        Assert.True(Tick(bot, "isCinematic"));
        Assert.False(gui.activeSelf);
        Engine.Step(5);
        Assert.False(Tick(bot, "isCinematic"));
        Assert.True(gui.activeSelf && bot.GetComponent<Animator>().IsPlaying("Idle"));
        Stage.Player.transform.position = new Vector3(-4, 0);
        Engine.Step();
        Assert.True(Stage.Player.GetComponent<Animator>().IsPlaying("victory"));
        // The scene change lands between 145 and 155 frames after the victory; before it, the
        // active scene's name is still empty.
        Engine.Step(145);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Step(10);
        Assert.Equal("Final", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BigHeadStepsWhileItsStepRunsAndShakesTheCameraAtItsEnd()
    {
        GameObject head = null;
        // The head is a bare object at the origin, so its step is measured from x 0.
        Build(() => head = new GameObject("BigHead", typeof(HitlerbotBigHead)));
        var shaking = GameObject.Find("Main Camera").GetComponent<Animator>();
        head.SendMessage("StartStep");
        // 50 frames of stepping carry it to x 1; after StopStep ten more frames leave it there,
        // with the camera's isShaking on, and it is off again within 16 frames.
        Engine.Step(50);
        Assert.Equal(1f, head.transform.position.x, 3);
        head.SendMessage("StopStep");
        Engine.Step(10);
        Assert.Equal(1f, head.transform.position.x, 3);
        Assert.True(shaking.GetBool("isShaking"));
        Engine.Step(16);
        Assert.False(shaking.GetBool("isShaking"));
    }

    [Fact]
    public void AttackColliderHurtsTheHealthInItsCircleEachTimeItIsOnAndTheHudShowsIt()
    {
        Health health = null;
        GameObject attack = null;
        Image fill = null;
        Build(() =>
        {
            // At x 1.8 the bot is in reach of the attack circle placed one unit right of the
            // player, and it is made hittable so hits cost points; moving it to x 2.5 later puts
            // it out of reach.
            health = Hitlerbot(new Vector3(1.8f, 0)).GetComponent<Health>();
            health.isHittable = true;
            attack = Stage.Child(Stage.Player, "Attack", typeof(CircleCollider2D), typeof(AttackCollider));
            attack.transform.localPosition = new Vector3(1, 0);
            attack.GetComponent<AttackCollider>().damagePower = 25;
            attack.SetActive(false);
            var hud = new GameObject("BossHUD", typeof(HealthHUD)).GetComponent<HealthHUD>();
            (hud.targetHealth, hud.fill) = (health, fill = new GameObject("Fill", typeof(Image)).GetComponent<Image>());
        });
        // The attack is switched off and on between frames: each time it comes on with the bot
        // inside, 25 points go, so two passes take 100 to 50 and the HUD fill to 0.5.
        attack.SetActive(true);
        Engine.Step();
        attack.SetActive(false);
        attack.SetActive(true);
        Engine.Step();
        Assert.Equal(50f, health.points);
        Assert.Equal(0.5f, fill.fillAmount);
        // Out of reach now, so switching the attack on again must leave the points at 50.
        health.transform.position = new Vector3(2.5f, 0);
        attack.SetActive(false);
        attack.SetActive(true);
        Assert.Equal(50f, health.points);
    }
}
