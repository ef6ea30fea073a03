using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossStageTests
{
    /// <summary>The example's stage without its henchman, then the extra objects; one frame run.</summary>
    static void Build(System.Action extra)
    {
        Engine.Reset();
        Stage.NewGame();
        Stage.Camera(new Rect(0, 0, 60, 12));
        Stage.GameMaster();
        Stage.Canvas();
        new GameObject("Respawn") { tag = "Respawn" };
        Stage.Player = Stage.BuildPlayer(Vector3.zero);
        extra();
        Engine.Step();
    }

    static GameObject Trigger(string name, Vector3 at, params System.Type[] scripts)
    {
        var go = new GameObject(name, new[] { typeof(BoxCollider2D) }.Concat(scripts).ToArray());
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.transform.position = at;
        return go;
    }

    /// <summary>The boss prefab: sprite first, attack box second, its states bound to its animator scripts.</summary>
    static GameObject Boss()
    {
        var boss = new GameObject("Schwazernazzi", typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource)) { tag = "Enemy" };
        boss.layer = LayerMask.NameToLayer("Enemy");
        Stage.Child(boss, "Sprite", typeof(SpriteRenderer));
        var box = Stage.Child(boss, "AttackBox", typeof(BoxCollider2D));
        box.tag = "EnemyAttack";
        box.transform.localPosition = new Vector3(0.6f, 0);
        box.GetComponent<BoxCollider2D>().isTrigger = true;
        box.GetComponent<BoxCollider2D>().enabled = false;
        boss.AddComponent<AudioManager>();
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
        Stage.State(a, "HeavyAttack", "HeavyAttack", 0.5f, "Idle", new SchwazernazziHeavyAttackAnimatorScript(), new Clip { ChildToEnable = 1 });
        Stage.State(a, "Taunt", "Taunt", 1f, "Idle", new SchwazernazziTauntAnimatorScript());
        return Engine.Prefab(boss);
    }

    static EnemySchwazernazziSpawner Spawner;

    /// <summary>The intro trigger at x 3 and the spawner at x 5, with the boss's HP bar in Resources.</summary>
    static void BossArena(float knockdownChance)
    {
        var bar = new GameObject("HPBar_schwazernazzi", typeof(RectTransform), typeof(Image));
        bar.AddComponent<SchwazernazziHPBar>().SchwazerHPBar = bar;
        Resources.Add("HPBar_schwazernazzi", bar);
        var spawner = new GameObject("Spawner", typeof(Animator));
        spawner.transform.position = new Vector3(5, 0);
        Spawner = spawner.AddComponent<EnemySchwazernazziSpawner>();
        Spawner.Schwazernazzi = Boss();
        Spawner.Schwazernazzi.GetComponent<EnemySchwazernazziCombat>().KnockdownChance = knockdownChance;
        Spawner.instanciador = GameObject.Find("Instanciador");
        var a = spawner.GetComponent<Animator>();
        a.AddState("Waiting");
        Stage.State(a, "Start", "Transform", 1f, "Done", new SchwazernazziSpawnerTransformAnimatorScript());
        var intro = Trigger("Intro", new Vector3(3, 0), typeof(SchwazernazziIntro)).GetComponent<SchwazernazziIntro>();
        intro.SchwazernazziSpawner = Spawner;
        intro.Player = Stage.Player.GetComponent<PlayerControl>();
    }

    /// <summary>The player walks into the intro; a second after, the spawner's animation has brought the boss.</summary>
    static GameObject SpawnedBoss(float knockdownChance)
    {
        Build(() => BossArena(knockdownChance));
        Play.Hold(100, horizontal: 1);
        return GameObject.Find("Schwazernazzi(Clone)");
    }

    [Fact]
    public void IntroHoldsThePlayerWhileTheSpawnerBringsTheBossWhoStrikesHeavyAndTaunts()
    {
        Build(() => BossArena(1f));
        var player = Stage.Player.GetComponent<PlayerControl>();
        Play.Hold(40, horizontal: 1);
        Assert.False(player.CanMove);
        Assert.Null(GameObject.Find("Schwazernazzi(Clone)"));
        Play.Hold(60, horizontal: 1);
        var boss = GameObject.Find("Schwazernazzi(Clone)");
        Assert.Equal("Instanciador", GameObject.Find("HPBar_schwazernazzi(Clone)").transform.parent.name);
        Assert.True(player.CanMove);
        Assert.Null(GameObject.Find("Spawner"));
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
        Engine.Step(385);
        Assert.Equal(40f, Stage.Player.GetComponent<PlayerHealth>().Points);
        Assert.Equal(SchwazernazziAttack.Tired, combat.CurrentAttack);
        Assert.True(boss.GetComponent<Animator>().IsPlaying("Tired"));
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
        health.Damage(150);
        Engine.Step(260);
        Assert.Equal(0.5f, bar.GetComponent<Image>().fillAmount, 2);
        health.Damage(150);
        Engine.Step(260);
        Assert.False(bar.activeSelf);
    }
}
