/*
 * Builds a playable stage in code from the game's components. NewGame runs the title menu's
 * new-game step, and Program calls Build from its sceneLoaded handler: Room sets up the camera and
 * its bound, the Game Master, the GUI canvas and HP bar, a respawn point and the player, then
 * Build places one henchman. Fields the scripts read are filled right after each AddComponent. The
 * order in which children are created matters, because some scripts and Clip find children, images
 * and animators by index. Each animator gets its states through State, which pairs a state with a
 * transition that can fire from any state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part that scene and controller assets would do: builds one stage in code from the
/// game's classes, with the animator states their state scripts are bound to. The tests build through it.
/// </summary>
public static class Stage
{
    /// <summary>
    /// Room sets Player and Build sets Enemy; Program describes both after every frame, so building
    /// again replaces what it reports.
    /// </summary>
    public static GameObject Player, Enemy;

    /// <summary>The title menu's New Game: three lives, full points and an empty science bar.</summary>
    public static void NewGame() => new GameObject("Menu").AddComponent<TutorialMenu>().NewGame();

    public static void Build()
    {
        Room();
        // The henchman starts 8 units to the right of the player, who starts at the origin, well
        // inside the 60-unit camera bound.
        Enemy = Henchman(new Vector3(8, 0));
    }

    /// <summary>The stage without its henchman: camera, Game Master, GUI canvas, a respawn point and the player.</summary>
    public static void Room()
    {
        // The bound rectangle starts at the origin and is 60 units wide and 12 high.
        Camera(new Rect(0, 0, 60, 12));
        GameMaster();
        Canvas();
        // The respawn point is tagged Respawn and has no other component; it sits at the origin,
        // where the player also starts.
        new GameObject("Respawn") { tag = "Respawn" };
        Player = BuildPlayer(new Vector3(0, 0));
    }

    public static CameraController Camera(Rect bound)
    {
        // The bound is a separate root object carrying only the rectangle, not a child of the
        // camera rig.
        new GameObject("Bound").AddComponent<Bound>().rect = bound;
        var rig = new GameObject("Camera", typeof(BoxCollider2D), typeof(BoxCollider2D)) { tag = "MainCamera" };
        var view = Child(rig, "Main Camera", typeof(Camera), typeof(Animator));
        // Built with worldPositionStays false, the view's local offset of -10 on z places it 10
        // units back from the rig, so objects at z 0 lie in front of it.
        view.transform.localPosition = new Vector3(0, 0, -10);
        return rig.AddComponent<CameraController>();
    }

    public static SceneController GameMaster()
    {
        var master = new GameObject("Game Master");
        var fade = Child(master, "Fade", typeof(Animator));
        var scenes = master.AddComponent<SceneController>();
        // The fade animator lives on a child, so SceneController gets it by reference here rather
        // than from its own object.
        scenes.fade = fade.GetComponent<Animator>();
        return scenes;
    }

    /// <summary>The GUI canvas with its pause screen, the continue screen's parent and the HP bar.</summary>
    public static CanvasControl Canvas()
    {
        // The Button under the pause screen needs an EventSystem in the scene to receive clicks.
        new GameObject("EventSystem", typeof(EventSystem));
        var canvas = new GameObject("GUICanvas", typeof(RectTransform), typeof(Canvas));
        var control = canvas.AddComponent<CanvasControl>();
        control.pauseScreen = Child(canvas, "PauseScreen");
        var pause = control.pauseScreen.AddComponent<PauseController>();
        pause.Canvas = canvas;
        pause.PauseScreen = control.pauseScreen;
        Child(control.pauseScreen, "ResumeGame", typeof(Image), typeof(Button));
        // The pause screen is wired up first and hidden last, so the stage starts with it
        // inactive.
        control.pauseScreen.SetActive(false);
        // The continue screen's parent is a bare RectTransform under the canvas; the screen itself
        // is not placed there at build time.
        control.instanciador = Child(canvas, "Instanciador", typeof(RectTransform));
        var continueScreen = new GameObject("continueScreen", typeof(RectTransform), typeof(ContinueScreen));
        // The continue screen is registered as a Resources asset under that path rather than left
        // in the scene; copies are made from it.
        Resources.Add("continueScreen", continueScreen);
        HPBar(canvas);
        return control;
    }

    /// <summary>The HP bar; PlayerSpecialTwo takes its second image and first animator, PlayerHealth its sixth image.</summary>
    public static GameObject HPBar(GameObject canvas)
    {
        var bar = Child(canvas, "HPBar");
        // Images are created in this order: HPFill 1st, ScienceBar 2nd, Lives 3rd, Units 4th, Tens
        // 5th, Avatar 6th. So PlayerSpecialTwo's second image is the science bar and
        // PlayerHealth's sixth is the avatar; reordering these lines changes what they get.
        var fill = Child(bar, "HPFill", typeof(Image));
        // ScienceBar is the first child with an Animator, ahead of Combo's, which is why it counts
        // as the first animator.
        var science = Child(bar, "ScienceBar", typeof(Image), typeof(Animator));
        var lives = Child(bar, "Lives", typeof(Image));
        var digits = new[] { Child(bar, "Units", typeof(Image)), Child(bar, "Tens", typeof(Image)) };
        Child(bar, "Avatar", typeof(Image));
        var gui = bar.AddComponent<GUIHPBar>();
        gui.HPBarObject = fill;
        gui.imgVidas = lives.GetComponent<Image>();
        // Four blank sprites, vidas0 to vidas3, for the lives image.
        gui.vidas = Sprites("vidas", 4);
        var combo = Child(bar, "Combo", typeof(Animator)).AddComponent<ComboCounter>();
        // Ten blank digit sprites, numero0 to numero9, one per digit value.
        combo.spriteNumeros = Sprites("numero", 10);
        // The units image comes first and the tens image second; numeros gets one slot per image.
        combo.imagemCombo = new[] { digits[0].GetComponent<Image>(), digits[1].GetComponent<Image>() };
        combo.numeros = new int[2];
        combo.moldura = Child(combo.gameObject, "Moldura");
        // The frame under the combo counter starts hidden.
        combo.moldura.SetActive(false);
        combo.laranja = new Color(1f, 0.5f, 0f);
        combo.vermelho = Color.red;
        // The science bar's animator and image are shared with the combo counter as well as
        // PlayerSpecialTwo.
        combo.molduraEspecial = science.GetComponent<Animator>();
        combo.scienceBar = science.GetComponent<Image>();
        // Registers the sprites einsteinface0 to einsteinface3 so they can be loaded by path.
        for (int i = 0; i < 4; i++) Resources.Add("einsteinface" + i, new Sprite { name = "einsteinface" + i });
        return bar;
    }

    public static GameObject BuildPlayer(Vector3 position)
    {
        var player = new GameObject("Player", typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource)) { tag = "Player" };
        player.transform.position = position;
        // The player's children are created in the order Sprite, HitBox, Feet, Effects, at child
        // indices 0 to 3.
        Child(player, "Sprite", typeof(SpriteRenderer));
        var hitBox = Child(player, "HitBox", typeof(BoxCollider2D), typeof(Animator));
        hitBox.tag = "PlayerAttack";
        // The hit box is a trigger tagged PlayerAttack.
        hitBox.GetComponent<BoxCollider2D>().isTrigger = true;
        Child(player, "Feet");
        Child(player, "Effects", typeof(Animator));
        player.AddComponent<AudioManager>();
        player.AddComponent<PlayerControl>();
        // doomFaces gets four slots, each still null.
        player.AddComponent<PlayerHealth>().doomFaces = new Sprite[4];
        player.AddComponent<PlayerDeath>();
        player.AddComponent<PlayerIdle>();
        player.AddComponent<PlayerWalk>();
        player.AddComponent<PlayerRun>();
        player.AddComponent<PlayerJump>();
        // Combat and the special attack each get their own hit-effect prefab.
        player.AddComponent<PlayerCombat>().HitEffect = HitEffect();
        player.AddComponent<PlayerKnockdown>();
        player.AddComponent<PlayerSpecialTwo>().HitEffect = HitEffect();
        player.AddComponent<PlayerRespawn>();

        var animator = player.GetComponent<Animator>();
        // Idle is declared first, so it is the state the animator enters first.
        animator.AddState("Idle");
        // Death has no next state, so the player stays in it until something plays another state.
        State(animator, "Death", "Death", 1f, null, new PlayerDeathAnimatorScript());
        State(animator, "Respawn", "Respawn", 1f, "Idle", new PlayerRespawnAnimatorScript());
        State(animator, "WasHit", "Hit", 0.3f, "Idle");
        // A knockback runs Knockdown for 0.8 s, then StandUp for 0.4 s, then Idle: 1.2 s in all,
        // or 60 frames of 0.02 s.
        State(animator, "Knockback", "Knockdown", 0.8f, "StandUp", new PlayerKnockdownAnimatorScript());
        animator.AddState("StandUp", 0.4f, "Idle", new PlayerStandUpAnimatorScript());
        animator.AddState("BodySlam", 0.3f, "Idle", new PlayerBodySlamAnimatorScript());
        // This transition fires only from Run, and it is declared before the any-state Attacked
        // transition below. Transitions are checked in declaration order, so Attacked while
        // running leads to BodySlam rather than Attack.
        animator.AddTransition("Attacked", "BodySlam", "Run");
        State(animator, "Attacked", "Attack", 0.25f, "Idle", new PlayerAttackAnimatorScript());
        // The Clip sends Land whenever Jump exits, whether its 0.6 s ran out or another state cut
        // it short.
        State(animator, "Jump", "Jump", 0.6f, "Idle", new Clip { EventAtEnd = "Land" });
        // A special attack runs SpecialRunning for 0.5 s, then SpecialBreak for 0.3 s, then Idle.
        State(animator, "SpecialAttack", "SpecialRunning", 0.5f, "SpecialBreak", new PlayerSpecialRunningAnimatorScript());
        animator.AddState("SpecialBreak", 0.3f, "Idle", new PlayerSpecialBreakAnimatorScript());
        State(animator, "Break", "RunningBreak", 0.3f, "Idle", new PlayerRunningBreakAnimatorScript());
        State(animator, "Taunted", "Taunt", 1f, "Idle");
        State(animator, "Bored", "Bored", 1f, "Idle");
        animator.AddState("Run", 0.5f, "Idle", new PlayerRunAnimatorScript());
        // IsRunning leads to Run only from Idle or Walk. While the bool stays true, Run ends after
        // 0.5 s and Idle follows, and a later frame's transition enters Run again.
        animator.AddTransition("IsRunning", "Run", "Idle");
        animator.AddTransition("IsRunning", "Run", "Walk");
        // IsWalking is checked after IsRunning, so when both bools are true in Idle, Run is
        // chosen.
        State(animator, "IsWalking", "Walk", 0.5f, "Idle", new PlayerWalkAnimatorScript());
        return player;
    }

    /// <summary>A henchman: chases the player it sees, punches in reach, is knocked down and dies.</summary>
    public static GameObject Henchman(Vector3 position)
    {
        var enemy = EnemyBody("Henchman", position);
        enemy.AddComponent<EnemyControl>();
        enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<EnemyIdle>();
        enemy.AddComponent<EnemyChase>();
        enemy.AddComponent<EnemyHenchmanCombat>().HitEffect = HitEffect();
        enemy.AddComponent<EnemyKnockdown>();
        enemy.AddComponent<EnemyDeath>();

        var animator = enemy.GetComponent<Animator>();
        animator.AddState("Idle");
        // The hit and surprised states each get their own instance of the same script.
        State(animator, "WasHit", "Hit", 0.3f, "Idle", new EnemyHitAnimatorScript());
        State(animator, "Knockdown", "Knockdown", 1f, "StandUp", new EnemyKnockdownAnimatorScript());
        animator.AddState("StandUp", 0.5f, "Idle", new EnemyStandUpAnimatorScript());
        // After the 1 s Death state the enemy moves to Dead, which has no next state and no
        // scripts, so it stays there.
        State(animator, "IsDead", "Death", 1f, "Dead", new EnemyDeathAnimatorScript());
        animator.AddState("Dead");
        State(animator, "Surprises", "Surprised", 0.5f, "Idle", new EnemyHitAnimatorScript());
        // ChildToEnable 1 is the attack box, the second child EnemyBody creates. Its collider is
        // on only while the 0.4 s punch plays.
        State(animator, "Attack", "LightPunch", 0.4f, "Idle", new EnemyNaziLightPunchAnimatorScript(), new Clip { ChildToEnable = 1 });
        State(animator, "Combo", "HeavyPunch", 0.4f, "Idle", new EnemyNaziHeavyPunchAnimatorScript(), new Clip { ChildToEnable = 1 });
        return enemy;
    }

    /// <summary>An enemy's body as the enemy scripts index it: the sprite first, the attack box (off) second.</summary>
    public static GameObject EnemyBody(string name, Vector3 position)
    {
        var enemy = new GameObject(name, typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource)) { tag = "Enemy" };
        // The enemy goes on the layer named Enemy.
        enemy.layer = LayerMask.NameToLayer("Enemy");
        enemy.transform.position = position;
        Child(enemy, "Sprite", typeof(SpriteRenderer));
        // The sprite is child 0 and the attack box child 1; Clip and the enemy scripts rely on
        // this order.
        var attackBox = Child(enemy, "AttackBox", typeof(BoxCollider2D), typeof(Animator));
        attackBox.tag = "EnemyAttack";
        // The attack box sits 0.6 units to the right of the body.
        attackBox.transform.localPosition = new Vector3(0.6f, 0);
        attackBox.GetComponent<BoxCollider2D>().isTrigger = true;
        // The attack box's collider starts off; the punch states' Clip turns it on and off.
        attackBox.GetComponent<BoxCollider2D>().enabled = false;
        enemy.AddComponent<AudioManager>();
        return enemy;
    }

    /// <summary>The hit effect prefab: picks a variant, plays once and removes itself.</summary>
    public static GameObject HitEffect()
    {
        // As a prefab, this object is not run itself; only its copies play the Hit state.
        var effect = Engine.Prefab(new GameObject("HitEffect", typeof(Animator), typeof(HitEffect)));
        // Hit lasts 0.3 s and then moves to Done, which has no next state.
        effect.GetComponent<Animator>().AddState("Hit", 0.3f, "Done", new HitEffectAnimatorScript());
        effect.GetComponent<Animator>().AddState("Done");
        return effect;
    }

    public static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        var child = new GameObject(name, components);
        // With worldPositionStays false, the child keeps a zero local offset and so starts at its
        // parent's position. Children are appended in call order, which gives the child indices
        // other code relies on.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>A state that the named trigger, or bool turned true, leads to.</summary>
    public static void State(Animator animator, string condition, string state, float length, string next, params StateMachineBehaviour[] scripts)
    {
        animator.AddState(state, length, next, scripts);
        // The transition has no source state, so the condition leads to this state from any state.
        animator.AddTransition(condition, state);
    }

    /// <summary>Blank placeholders for the art the scripts index.</summary>
    public static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        // Each name is the base name plus its index, so Sprites("numero", 10) gives numero0 to
        // numero9.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + i };
        return sprites;
    }
}

/// <summary>
/// Stands in for an animation clip's curves and events, which no clip asset holds here: while its state
/// plays, the child's collider is on; when the state ends, the named animation event is sent.
/// </summary>
public class Clip : StateMachineBehaviour
{
    /// <summary>
    /// Any negative value leaves every collider alone.
    /// </summary>
    public int ChildToEnable = -1;
    public string EventAtEnd;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The child at that index must have a Collider2D.
        if (ChildToEnable >= 0) animator.transform.GetChild(ChildToEnable).GetComponent<Collider2D>().enabled = true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The collider is turned off on every exit, including when another state interrupts this
        // one.
        if (ChildToEnable >= 0) animator.transform.GetChild(ChildToEnable).GetComponent<Collider2D>().enabled = false;
        // No message is sent when EventAtEnd is null.
        if (EventAtEnd != null) animator.SendMessage(EventAtEnd);
    }
}
