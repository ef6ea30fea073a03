/*
 * Checks the player's movement, combat, damage and life cycle on the shared stage. Most tests
 * begin with StageWithEnemyAt, which loads the stage through Play.NewStage and either moves the
 * henchman to a given x or destroys it. They then steer or press buttons for counted frames and
 * assert on the player's state, position, animator state and saved values. Steer leaves its axis
 * set when it returns, while the Play helpers clear input, so the order of these calls decides
 * what the player sees each frame. LastLifeLost is shared setup for the continue and game over
 * tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The player, each part from the example's stage through the player's own classes.</summary>
public class PlayerTests
{
    static GameObject P => Stage.Player;
    static T Get<T>() where T : Component => Stage.Player.GetComponent<T>();
    /// <summary>
    /// Reads layer 0 of the player's animator by state name.
    /// </summary>
    static bool In(string state) => Get<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    /// <summary>The stage with the henchman put at x (or removed when null), then one frame.</summary>
    static void StageWithEnemyAt(float? x)
    {
        Play.NewStage();
        // Destroying the henchman leaves nothing to block or hit the player; the step after lets
        // the destroy or the move take effect.
        if (x == null) Object.Destroy(Stage.Enemy);
        else Stage.Enemy.transform.position = new Vector3(x.Value, 0);
        Engine.Step();
    }

    /// <summary>
    /// Consecutive calls describe one unbroken stick movement, e.g. Steer(1, 1); Steer(0, 2);
    /// Steer(1, 5) is a tap, a two-frame release and a second push.
    /// </summary>
    static void Steer(float horizontal, int frames)
    {
        Input.SetAxis("Horizontal", horizontal);
        Engine.Step(frames);
    }

    [Fact]
    public void WalkMovesAndTurns_IdleGetsBored_TauntPlays()
    {
        StageWithEnemyAt(null);
        // The first 5 frames start the walk; over the next 25 the player covers Speed × 0.5, that
        // is 25 steps × 0.02.
        Steer(1, 5);
        float x = P.transform.position.x;
        Steer(1, 25);
        Assert.Equal(Get<PlayerWalk>().Speed * 0.5f, P.transform.position.x - x, 2);
        Assert.Equal(PlayerStates.Walking, Get<PlayerControl>().State);
        Assert.Equal(1, P.transform.localScale.x);
        // Three frames to the left flip localScale.x to -1.
        Steer(-1, 3);
        Assert.Equal(-1, P.transform.localScale.x);
        Play.Hold(5);
        Play.Press("Taunt");
        Engine.Step();
        Assert.True(In("Taunt"));
        // Lowering TimeToGetBored to 0.2 lets 60 idle frames reach the bored state.
        Get<PlayerIdle>().TimeToGetBored = 0.2f;
        Play.Hold(60);
        Assert.True(In("Bored"));
    }

    /// <summary>Letting go stops the run, with a skid only once it has run past TimeToAllowBreaking.</summary>
    [Theory]
    [InlineData(10, false)]
    [InlineData(40, true)]
    public void TwoTapsRunAtRunSpeed_LettingGoStops(int frames, bool skids)
    {
        StageWithEnemyAt(null);
        // Tap, two released frames, push again: the double tap that starts the run.
        Steer(1, 1); Steer(0, 2); Steer(1, 5);
        Assert.Equal(PlayerStates.Running, Get<PlayerControl>().State);
        float x = P.transform.position.x;
        Steer(1, frames);
        // The distance is Speed × frames × 0.02, e.g. 10 frames cover Speed × 0.2.
        Assert.Equal(Get<PlayerRun>().Speed * frames * 0.02f, P.transform.position.x - x, 2);
        Steer(0, 8);
        // Both rows end Idle within 8 frames, but only the 40-frame run passes through
        // RunningBreak.
        Assert.Equal(skids, In("RunningBreak"));
        Assert.Equal(PlayerStates.Idle, Get<PlayerControl>().State);
    }

    [Theory]
    [InlineData(2, 1, PlayerStates.Running)]
    [InlineData(30, 1, PlayerStates.Walking)]
    [InlineData(2, -1, PlayerStates.Walking)]
    public void RunNeedsASecondTapTheSameWayWithinTimeBetweenTaps(int gap, int second, PlayerStates expected)
    {
        StageWithEnemyAt(null);
        // A 2-frame gap the same way runs; a 30-frame gap, or a second push the other way, only
        // walks.
        Steer(1, 1); Steer(0, gap); Steer(second, 5);
        Assert.Equal(expected, Get<PlayerControl>().State);
    }

    [Theory]
    [InlineData(0, PlayerStates.Idle)]
    [InlineData(1, PlayerStates.Walking)]
    [InlineData(2, PlayerStates.Running)]
    public void JumpLeavesTheGroundAndLandReturns(int start, PlayerStates from)
    {
        StageWithEnemyAt(null);
        // Row 2 adds the double tap, so the Steer(1, 5) that follows runs instead of walks.
        if (start == 2) { Steer(1, 1); Steer(0, 2); }
        if (start > 0) Steer(1, 5);
        Assert.Equal(from, Get<PlayerControl>().State);
        // Jump is held for two frames and released; 40 frames bring each starting state back to
        // the ground and Idle.
        Input.SetButton("Jump", true);
        Engine.Step(2);
        Assert.Equal(PlayerStates.Jumping, Get<PlayerControl>().State);
        Assert.False(Get<PlayerControl>().OnGround);
        Input.Clear();
        Engine.Step(40);
        Assert.True(Get<PlayerControl>().OnGround);
        Assert.Equal(PlayerStates.Idle, Get<PlayerControl>().State);
    }

    [Theory]
    [InlineData(0f, PlayerStates.KnockingDown)]
    [InlineData(0.8f, PlayerStates.Jumping)]
    public void AnEnemyAttackInTheAirKnocksDownInItsLaneOnly(float lane, PlayerStates expected)
    {
        StageWithEnemyAt(null);
        Play.Press("Jump");
        var foe = new GameObject("Foe");
        // The attack box sits 0.6 right of a foe at x = -1, i.e. at x = -0.4; in lane 0 it knocks
        // the jumping player down, 0.8 higher it misses and he keeps jumping.
        foe.transform.position = new Vector3(-1, lane);
        var box = Stage.Child(foe, "AttackBox", typeof(BoxCollider2D));
        box.tag = "EnemyAttack";
        box.transform.localPosition = new Vector3(0.6f, 0);
        // The box is a trigger, so it overlaps the player rather than pushing him.
        box.GetComponent<BoxCollider2D>().isTrigger = true;
        Engine.Step(3);
        Assert.Equal(expected, Get<PlayerControl>().State);
    }

    [Theory]
    [InlineData(12, true)]
    [InlineData(60, false)]
    public void ComboHitsTheEnemyFillsTheHudAndTheLastMoveInTimeKnocksDown(int gap, bool knocksDown)
    {
        StageWithEnemyAt(1.5f);
        var combat = Get<PlayerCombat>();
        var enemy = Stage.Enemy.GetComponent<EnemyHealth>();
        // With the threshold above MaxMoves, a knockdown at the end can only come from the final
        // move, not from the hit count.
        Stage.Enemy.GetComponent<EnemyKnockdown>().ComboHitsToKnockdown = combat.MaxMoves + 1;
        Play.Press("Fire1");
        Engine.Step(3);
        // The first hit takes ComboDamage off 100 points and shows 1 in the HUD's units digit.
        Assert.Equal(100 - combat.ComboDamage, enemy.Points);
        Assert.Equal(1, combat.ComboHitCounter);
        Assert.Equal(1, combat.ComboCounter.numeros[0]);
        // Each further press waits gap frames first: with 12 the final move knocks down, with 60
        // it does not, though every hit still counts.
        for (int i = 1; i < combat.MaxMoves; i++) { Engine.Step(gap); Play.Press("Fire1"); Engine.Step(3); }
        Assert.Equal(combat.MaxMoves, combat.ComboHitCounter);
        Assert.Equal(knocksDown, Stage.Enemy.GetComponent<EnemyControl>().State == EnemyStates.Knockdown);
    }

    /// <summary>The stick stays held: after the body slam the run is over and he walks on.</summary>
    [Theory]
    [InlineData(true, AttackStates.Speed, PlayerStates.Walking)]
    [InlineData(false, AttackStates.Air, PlayerStates.Idle)]
    public void FireWhileRunningBodySlams_InTheAirKicks(bool running, AttackStates attack, PlayerStates after)
    {
        StageWithEnemyAt(running ? 2.5f : 1.5f);
        var combat = Get<PlayerCombat>();
        var enemy = Stage.Enemy.GetComponent<EnemyHealth>();
        if (running) { Steer(1, 1); Steer(0, 2); Steer(1, 5); }
        else Play.Press("Jump");
        // Fire is held for exactly one frame, then 40 frames let the attack end; after a run the
        // still-held stick leaves him Walking, after a jump he is Idle.
        Input.SetButton("Fire1", true);
        Engine.Step();
        Input.SetButton("Fire1", false);
        Engine.Step(40);
        Assert.Equal(attack, combat.MyAttack);
        Assert.Equal(100 - combat.Damage, enemy.Points);
        Assert.Equal(after, Get<PlayerControl>().State);
        // Velocity must be exactly zero once the attack is over.
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>().velocity);
    }

    [Fact]
    public void FacingLeftTheHitBoxLandsOnTheLeft()
    {
        StageWithEnemyAt(null);
        Steer(-1, 3);
        Input.Clear();
        Play.Press("Fire1");
        Engine.Step(2);
        // Child 1 is read as the hit box; facing left, it must sit more than 1 unit left of the
        // player.
        Assert.True(P.transform.GetChild(1).position.x < P.transform.position.x - 1);
    }

    [Fact]
    public void FullBarSpecialDrainsDashesAndHits_NotFullDoesNothing()
    {
        StageWithEnemyAt(3f);
        var special = Get<PlayerSpecialTwo>();
        var enemy = Stage.Enemy.GetComponent<EnemyHealth>();
        // With the bar not full, Special leaves the player Idle.
        Play.Press("Special");
        Engine.Step(2);
        Assert.Equal(PlayerStates.Idle, Get<PlayerControl>().State);
        PlayerPrefsManager.SET_ScienceBar(1);
        // CheckScienceBar is called after the saved bar is set and before the press.
        special.CheckScienceBar();
        Play.Press("Special");
        Engine.Step(2);
        Assert.Equal(PlayerStates.SpecialTwo, Get<PlayerControl>().State);
        Engine.Step(30);
        // The dash carries the player past x = 1 and takes the henchman at x = 3 to zero points or
        // below; 120 frames later the HUD fill and the saved bar are both 0.
        Assert.True(P.transform.position.x > 1);
        Assert.True(enemy.Points <= 0);
        Engine.Step(120);
        Assert.Equal(0, special.scienceBar.fillAmount, 2);
        Assert.Equal(0, PlayerPrefsManager.GET_ScienceBar());
    }

    [Fact]
    public void TheDashStopsAtAWall()
    {
        StageWithEnemyAt(null);
        new GameObject("Wall", typeof(BoxCollider2D)) { tag = "Walls" }.transform.position = new Vector3(1.5f, 0);
        PlayerPrefsManager.SET_ScienceBar(1);
        Get<PlayerSpecialTwo>().CheckScienceBar();
        Play.Press("Special");
        Engine.Step(40);
        // The dash toward the wall at x = 1.5 must end between 0.4 and 0.7.
        Assert.InRange(P.transform.position.x, 0.4f, 0.7f);
    }

    [Fact]
    public void EnemyPunchTurnsAndHurtsThePlayer()
    {
        StageWithEnemyAt(-0.4f);
        // With ComboRatio 0 the test expects exactly one PunchDamage off 100.
        Stage.Enemy.GetComponent<EnemyHenchmanCombat>().ComboRatio = 0;
        // Steps until the first damage, at most 100 frames; the henchman at -0.4 is on the left,
        // so the hit turns the player to face -1.
        for (int i = 0; i < 100 && Get<PlayerHealth>().Points == 100; i++) Engine.Step();
        Assert.Equal(100 - Stage.Enemy.GetComponent<EnemyHenchmanCombat>().PunchDamage, Get<PlayerHealth>().Points);
        Assert.Equal(-1, P.transform.localScale.x);
        Engine.Step();
        Assert.True(In("Hit"));
    }

    /// <summary>Every second heavy hit knocks down, unless it kills; moves stay locked until he is up again.</summary>
    [Theory]
    [InlineData(5, PlayerStates.KnockingDown)]
    [InlineData(60, PlayerStates.Death)]
    public void EverySecondHeavyHitKnocksDown_StandingUpUnlocks(float damage, PlayerStates second)
    {
        StageWithEnemyAt(null);
        var combat = Get<PlayerCombat>();
        // A first heavy hit leaves the player Idle; only the second knocks down or, at 60 damage
        // each, kills.
        combat.HeavyHit(damage);
        Engine.Step(2);
        Assert.Equal(PlayerStates.Idle, Get<PlayerControl>().State);
        combat.HeavyHit(damage);
        Engine.Step(2);
        // Fire and Jump are pressed during the fall or death to show they are ignored.
        Play.Press("Fire1");
        Play.Press("Jump");
        Assert.Equal(second, Get<PlayerControl>().State);
        Assert.False(Get<PlayerControl>().CanMove);
        // The 110 frames also cover the respawn in the lethal row, since lives remain.
        Engine.Step(110);
        Assert.Equal(PlayerStates.Idle, Get<PlayerControl>().State);
        Assert.True(Get<PlayerControl>().CanMove);
        Assert.True(Get<PlayerControl>().IsHittable);
    }

    [Fact]
    public void HealthSavedFacesFollowItemHealsAndValuesCarryAcrossLoads()
    {
        StageWithEnemyAt(null);
        var health = Get<PlayerHealth>();
        Assert.Equal(3, health.Lives);
        Assert.Equal(100, health.Points);
        // 35 damage and a 50-point medkit: 65 + 50 is capped at 100 and the item is destroyed.
        Get<PlayerControl>().Damage(35);
        var item = new GameObject("Medkit", typeof(BoxCollider2D), typeof(ItemHeal)) { tag = "Item" };
        item.GetComponent<BoxCollider2D>().isTrigger = true;
        item.GetComponent<ItemHeal>().HealingAmount = 50;
        Engine.Step(2);
        Assert.Equal(100, health.Points);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(item == null);
        Get<PlayerControl>().Damage(20);
        // Reloading rebuilds the player through the stage builder; 80 points and 3 lives show the
        // values were saved and read back.
        SceneManager.LoadScene("Stage");
        Engine.Step();
        Assert.Equal(80, Get<PlayerHealth>().Points);
        Assert.Equal(3, Get<PlayerHealth>().Lives);
    }

    [Theory]
    [InlineData(5, "einsteinface0")]
    [InlineData(15, "einsteinface1")]
    [InlineData(35, "einsteinface2")]
    [InlineData(55, "einsteinface3")]
    [InlineData(80, "einsteinface0")]
    public void TheFaceFollowsThePointsAndStaysBelowThirty(float damage, string face)
    {
        StageWithEnemyAt(null);
        Get<PlayerControl>().Damage(damage);
        Assert.Equal(face, Get<PlayerHealth>().avatar.sprite.name);
    }

    [Fact]
    public void DeathWithLivesRespawnsAtTheRespawnPoint()
    {
        StageWithEnemyAt(null);
        // The respawn point moves to x = 5, so the respawned position differs from the start.
        GameObject.FindGameObjectWithTag("Respawn").transform.position = new Vector3(5, 0);
        Get<PlayerControl>().Damage(100);
        Engine.Step(3);
        // Death costs one life within 3 frames; 60 frames later he stands at the respawn point
        // with the saved points back at 100.
        Assert.Equal(PlayerStates.Death, Get<PlayerControl>().State);
        Assert.Equal(2, Get<PlayerHealth>().Lives);
        Engine.Step(60);
        Assert.Equal(5, P.transform.position.x);
        Assert.Equal(PlayerStates.Idle, Get<PlayerControl>().State);
        Assert.True(Get<PlayerControl>().CanMove);
        Assert.Equal(100f, PlayerPrefsManager.GET_LIFEPLAYER());
    }

    /// <summary>No lives left: the continue screen pauses; Continue or Game Over, as its buttons call them.</summary>
    static ContinueScreen LastLifeLost()
    {
        StageWithEnemyAt(null);
        // The GameOver scene gets its own object and Game Master only when that scene loads.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "GameOver") return;
            var over = new GameObject("GameOver").AddComponent<GameOver>();
            over.sceneControler = Stage.GameMaster();
        };
        // One life and 100 damage use up the last life; 10 frames later the continue screen has
        // stopped time.
        Get<PlayerHealth>().Lives = 1;
        Get<PlayerControl>().Damage(100);
        Engine.Step(10);
        Assert.Equal(0, Time.timeScale);
        return Object.FindObjectOfType<ContinueScreen>();
    }

    [Fact]
    public void ContinueGivesBackLivesAndPointsAndResumes()
    {
        var screen = LastLifeLost();
        // Continue restores three lives, full points and the saved lives, removes the screen and
        // resumes time within 60 frames.
        screen.Continue();
        Engine.Step(60);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, Get<PlayerHealth>().Lives);
        Assert.Equal(100, Get<PlayerHealth>().Points);
        Assert.Equal(3, PlayerPrefsManager.GET_VIDASPLAYER());
        Assert.Null(Object.FindObjectOfType<ContinueScreen>());
        Assert.True(Get<PlayerControl>().CanMove);
    }

    [Fact]
    public void GameOverFadesToGameOverThenTitle()
    {
        // GameOver is active 51 frames after the choice and the title 200 frames after that.
        LastLifeLost().GameOver();
        Engine.Step(51);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        Engine.Step(200);
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
    }
}
