/*
 * Exercises the HUD, pause screen, menus and title cinematic as whole-game scenarios. Each test
 * resets the engine, builds its scenes through Scenes.Run, Play.NewStage or by hand, then advances
 * counted frames with Engine.Step while feeding input, and asserts on images, animator states,
 * time scale and the active scene. Scenes.Run subscribes a sceneLoaded handler, so scenes the game
 * loads later in a test are built by the same builder; one test can therefore follow the menus
 * across several scene changes. The frame counts given to Engine.Step are the timings under test,
 * so changing one moves an assertion boundary.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Scenes the interface and flow tests start from.</summary>
public static class Scenes
{
    /// <summary>A new game whose scenes the builder makes as they load; the first scene is loaded and run a frame.</summary>
    public static void Run(Action<string> build, params string[] scenes)
    {
        // Reset runs before any scene is registered or any handler is subscribed, so both start
        // from an empty engine.
        Engine.Reset();
        Stage.NewGame();
        // Every scene a test expects to reach must be listed here; the first name is the one
        // loaded, so an empty list throws at scenes[0].
        foreach (string s in scenes) SceneManager.AddScene(s);
        // The builder gets the loaded scene's name, so one lambda can build different objects per
        // scene, as the pause-menu test does for Stage and TitleScreen.
        SceneManager.sceneLoaded += (s, m) => build(s.name);
        SceneManager.LoadScene(scenes[0]);
        Engine.Step();
    }
}

/// <summary>HUD, pause, menus.</summary>
public class InterfaceTests
{
    /// <summary>A menu scene: its Game Master and the MenuCall object with the player selection's parts.</summary>
    static MenuCall Menu()
    {
        var master = Stage.GameMaster();
        // The renderer and animator are added in the constructor so the fields below point at this
        // object's own components; the flow test expects tagPlayer to show the sprite named
        // selected once the choice is confirmed.
        var call = new GameObject("MenuCall", typeof(SpriteRenderer), typeof(Animator)).AddComponent<MenuCall>();
        call.tagPlayer = call.GetComponent<SpriteRenderer>();
        call.imagem = new Sprite { name = "selected" };
        call.playerSelection = call.GetComponent<Animator>();
        call.sceneController = master;
        return call;
    }

    /// <summary>The title cinematic: music, then Enter fades to Home.</summary>
    static void Title()
    {
        Stage.GameMaster();
        // The title test expects bgMusic to play from the first frame and nextScene to become
        // active after Enter and the fade.
        var cinematic = new GameObject("Cinematic");
        var title = cinematic.AddComponent<CTTitleScreen>();
        title.bgMusic = "Title Theme";
        title.nextScene = "Home";
        cinematic.AddComponent<CinematicController>().currentScene = title;
    }

    /// <summary>
    /// Input is cleared after the one step so later steps no longer see the key.
    /// </summary>
    static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step();
        Input.Clear();
    }

    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The finally restores the old writer even when the action throws, so later output does not
    /// land in this buffer.
    /// </summary>
    static string Printed(Action action)
    {
        var output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(old); }
        return output.ToString();
    }

    // HUD
    [Fact]
    public void HPBarAndLivesFollowThePlayerAndPunchesCountTheCombo()
    {
        Play.NewStage();
        var bar = GameObject.Find("HPBar");
        var combo = bar.GetComponentInChildren<ComboCounter>();
        // Three punches, each followed by 10 frames, come after a walk right and a pause; the
        // assertions work for any hit count above zero.
        Play.Hold(90, horizontal: 1);
        Play.Hold(20);
        for (int i = 0; i < 3; i++) { Play.Press("Fire1"); Play.Hold(10); }
        int hits = Stage.Player.GetComponent<PlayerCombat>().ComboHitCounter;
        Assert.True(hits > 0);
        // The units digit shows the count and the science bar grows by 0.08 per hit, e.g. 3 hits
        // give 0.24.
        Assert.Equal("numero" + hits, combo.imagemCombo[0].sprite.name);
        Assert.Equal(0.08f * hits, combo.scienceBar.fillAmount, 3);
        Engine.Step(75);
        Assert.True(combo.animator.IsPlaying("ComboFinisher"));
        // FinalizarCombo is invoked by name and must both hide the frame and zero the player's
        // combo count.
        combo.SendMessage("FinalizarCombo");
        Assert.False(combo.moldura.activeSelf);
        Assert.Equal(0, Stage.Player.GetComponent<PlayerCombat>().ComboHitCounter);
        var health = Stage.Player.GetComponent<PlayerHealth>();
        health.Damage(30);
        Engine.Step(60);
        // The HP fill tracks Points / 100 to one decimal place, e.g. 70 points left give 0.7.
        Assert.Equal(health.Points / 100, GameObject.Find("HPFill").GetComponent<Image>().fillAmount, 1);
        health.Damage(100);
        Engine.Step();
        Assert.Equal("vidas2", GameObject.Find("Lives").GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// Each row gives a count, its tens digit, its units digit and a colour: 23 shows 2 and 3 in
    /// white, 20 turns laranja, 40 turns vermelho.
    /// </summary>
    [Theory]
    [InlineData(7, 0, 7, "white")]
    [InlineData(14, 1, 4, "white")]
    [InlineData(23, 2, 3, "white")]
    [InlineData(20, 2, 0, "orange")]
    [InlineData(40, 4, 0, "red")]
    public void ComboCounterShowsTensAndUnitsColouredAt20And40(int count, int tens, int units, string colour)
    {
        Play.NewStage();
        var combo = GameObject.Find("HPBar").GetComponentInChildren<ComboCounter>();
        combo.ComboHit(count);
        Assert.Equal("numero" + tens, combo.imagemCombo[1].sprite.name);
        Assert.Equal("numero" + units, combo.imagemCombo[0].sprite.name);
        Color expected = colour == "orange" ? combo.laranja : colour == "red" ? combo.vermelho : Color.white;
        Assert.Equal(expected, combo.imagemCombo[0].color);
        Assert.Equal(expected, combo.imagemCombo[1].color);
    }

    [Fact]
    public void ComboCounterFillsTheScienceBarAndClosesInTwoPhases()
    {
        Play.NewStage();
        var combo = GameObject.Find("HPBar").GetComponentInChildren<ComboCounter>();
        Engine.Step(100);
        Assert.False(combo.animator.IsPlaying("ComboFinisher"));
        // At the 0.08 per hit the HUD test checks, 13 hits would reach 1.04, so the saved bar is
        // capped at exactly 1.
        for (int i = 1; i <= 13; i++) combo.ComboHit(i);
        Assert.Equal(1f, PlayerPrefsManager.GET_ScienceBar());
        Assert.True(combo.molduraEspecial.IsPlaying("BarraEspecial_cheia"));
        // A hit 70 frames after the bar fills restarts the wait: the finisher is still off 70
        // frames later and playing 10 frames after that, so it starts 71 to 80 frames after the
        // last hit.
        Engine.Step(70);
        combo.ComboHit(14);
        Engine.Step(70);
        Assert.False(combo.animator.IsPlaying("ComboFinisher"));
        Engine.Step(10);
        Assert.True(combo.animator.IsPlaying("ComboFinisher"));
        Assert.False(combo.animator.GetBool("comboFinished"));
        Engine.Step(75);
        Assert.True(combo.animator.GetBool("comboFinished"));
        combo.ComboHit(100);
        Assert.True(combo.comboFinisher);
    }

    [Fact]
    public void ComboCountingShowsFromFiveHitsAndResetsAfterASecondAndAHalf()
    {
        Play.NewStage();
        var canvas = GameObject.Find("GUICanvas");
        var counting = Stage.Child(canvas, "Count", typeof(Animator)).AddComponent<ComboCounting>();
        var parent = Stage.Child(counting.gameObject, "ComboText");
        counting.ComboCounterParent = parent;
        counting.ComboEffect = Stage.Child(parent, "Effect", typeof(Animator));
        counting.NumFill = Stage.Child(parent, "Fill", typeof(Text));
        counting.NumFrame = Stage.Child(parent, "Frame", typeof(Text));
        counting.xFill = Stage.Child(parent, "X", typeof(Text));
        var combat = Stage.Player.GetComponent<PlayerCombat>();
        var fill = counting.NumFill.GetComponent<Text>();
        Engine.Step(80);
        // Four hits keep the text hidden; the fifth shows it, written with two digits in both the
        // fill and the frame text.
        combat.ComboHitCounter = 4;
        Engine.Step();
        Assert.False(parent.activeSelf);
        combat.ComboHitCounter = 5;
        Engine.Step();
        Assert.True(parent.activeSelf);
        Assert.Equal("05", fill.text);
        Assert.Equal("05", counting.NumFrame.GetComponent<Text>().text);
        combat.ComboHitCounter = 15;
        Engine.Step(70);
        Assert.Equal("15", fill.text);
        Assert.True(counting.ComboEffect.GetComponent<Animator>().GetBool("Combo20"));
        // The count is still 15 after 70 frames and 0 after 80; at the 0.02 per step behind the
        // player tests' distances, the second and a half in the test name is 75 steps.
        Assert.Equal(15, combat.ComboHitCounter);
        Engine.Step(10);
        Assert.Equal(0, combat.ComboHitCounter);
        // The ended flag is raised on the reset while the text stays up; the text hides within the
        // next 50 frames.
        Assert.True(counting.GetComponent<Animator>().GetBool("ComboEnded"));
        Assert.True(parent.activeSelf);
        Engine.Step(50);
        Assert.False(parent.activeSelf);
    }

    // Pause
    [Fact]
    public void PauseStopsTimeAndShowsThePauseScreenAgainResumes()
    {
        Scenes.Run(s => Stage.Room(), "Stage");
        var control = GameObject.Find("GUICanvas").GetComponent<CanvasControl>();
        Play.Press("Pause");
        // Right is held during the pause; x staying at 0 shows paused frames do not move the
        // player, and the same hold after unpausing does.
        Play.Hold(10, horizontal: 1);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(control.pauseScreen.activeSelf);
        // Pausing also makes ResumeGame the event system's selected object.
        Assert.Equal("ResumeGame", EventSystem.current.currentSelectedGameObject.name);
        Assert.Equal(0f, Stage.Player.transform.position.x);
        Play.Press("Pause");
        Play.Hold(10, horizontal: 1);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(control.pauseScreen.activeSelf);
        Assert.True(Stage.Player.transform.position.x > 0);
    }

    [Fact]
    public void PauseMenuResumesPrintsTheLinksAndGoesBackToTheTitleWithTimeRunning()
    {
        Scenes.Run(s => { if (s == "Stage") Stage.Room(); else if (s == "TitleScreen") Title(); }, "Stage", "TitleScreen", "Home");
        var pause = GameObject.Find("GUICanvas").GetComponent<CanvasControl>().pauseScreen;
        Play.Press("Pause");
        // Going by the assertions, action 0 resumes, actions 1 and 2 print the two links, and
        // action 3 returns to the title with time running.
        pause.GetComponent<PauseController>().action(0);
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.activeSelf);
        string links = Printed(() => { for (int i = 1; i <= 2; i++) pause.GetComponent<PauseController>().action(i); });
        Assert.Contains("forms.example/survey", links);
        Assert.Contains("crowdfunding.example/projects/game", links);
        Play.Press("Pause");
        Engine.Step();
        pause.GetComponent<PauseController>().action(3);
        Engine.Step();
        Assert.Equal("TitleScreen", Active);
        Assert.Equal(1f, Time.timeScale);
        // Enter plus 101 steps reaches Home, the same 102 frames the title test measures.
        Key(KeyCode.Return);
        Engine.Step(101);
        Assert.Equal("Home", Active);
    }

    // Menus
    [Fact]
    public void MenusLeadFromTheTitleThroughTheSelectionsToEinsteinRoom()
    {
        // Every load runs Menu(), so each scene in the chain gets a Game Master and a MenuCall
        // whatever its name.
        Scenes.Run(s => Menu(), "TitleScreen", "Home", "PlayerSelection", "StageSelection", "Loading", "EinsteinRoom", "Elevator", "S01-Clocktower");
        Key(KeyCode.Return);
        Assert.Equal("Home", Active);
        MenuCall.instance.ChamarCena("PlayerSelection");
        Engine.Step(2);
        Key(KeyCode.Return);
        var call = MenuCall.instance;
        Assert.Equal("selected", call.tagPlayer.sprite.name);
        Assert.True(call.playerSelection.IsPlaying("Einstein_OnSelect"));
        // Counting the Enter frame, the fade-out is playing 101 frames in, PlayerSelection is
        // still active at 150 and StageSelection at 151.
        Engine.Step(100);
        Assert.True(call.sceneController.fade.IsPlaying("fade-out"));
        Engine.Step(49);
        Assert.Equal("PlayerSelection", Active);
        Engine.Step();
        Assert.Equal("StageSelection", Active);
        Key(KeyCode.Return);
        Assert.Equal("Loading", Active);
        // Loading stays active 99 frames after it opens and gives way to the room two frames
        // later.
        Engine.Step(99);
        Assert.Equal("Loading", Active);
        Engine.Step(2);
        Assert.Equal("EinsteinRoom", Active);
        MenuCall.instance.ChamarCena("Elevator");
        // Only the end of the elevator ride is checked: the clock tower stage is active 252 frames
        // after the call.
        Engine.Step(252);
        Assert.Equal("S01-Clocktower", Active);
    }

    [Fact]
    public void NewGameSetsThreeLivesFullPointsAndAnEmptyBarForTheNextStage()
    {
        // Stale saved values of 1 life, 20 points and a half bar are written first, so the checks
        // below show that NewGame overwrote them.
        Engine.Reset();
        PlayerPrefsManager.SET_VIDASPLAYER(1);
        PlayerPrefsManager.SET_LIFEPLAYER(20);
        PlayerPrefsManager.SET_ScienceBar(0.5f);
        Stage.NewGame();
        SceneManager.sceneLoaded += (s, m) => Stage.Room();
        SceneManager.LoadScene("Stage");
        Engine.Step();
        var health = Stage.Player.GetComponent<PlayerHealth>();
        Assert.Equal((3, 100f), (health.Lives, health.Points));
        Assert.Equal(0f, GameObject.Find("ScienceBar").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void TutorialOpensAfterTheStaticAndEscapeClosesItAndBringsTheButtonsBack()
    {
        Engine.Reset();
        var menu = new GameObject("Home", typeof(Animator)).AddComponent<TutorialMenu>();
        menu.monitor = menu.GetComponent<Animator>();
        menu.botoesMenu = Stage.Child(menu.gameObject, "Buttons");
        menu.tutorial = Stage.Child(menu.gameObject, "Tutorial");
        menu.tutorial.SetActive(false);
        Engine.Step();
        menu.IniciarTutorial();
        Assert.False(menu.botoesMenu.activeSelf);
        Assert.True(menu.monitor.IsPlaying("Monitor_chiado"));
        // The tutorial is still hidden 14 frames after the call and shown at 16.
        Engine.Step(14);
        Assert.False(menu.tutorial.activeSelf);
        Engine.Step(2);
        Assert.True(menu.tutorial.activeSelf);
        Key(KeyCode.Escape);
        Assert.False(menu.tutorial.activeSelf);
        // Escape hides the tutorial at once and sets ativarTutorial to 3; the buttons come back
        // within 16 frames.
        Assert.Equal(3f, menu.monitor.GetFloat("ativarTutorial"));
        Engine.Step(16);
        Assert.True(menu.botoesMenu.activeSelf);
    }

    [Fact]
    public void SelectingAMenuButtonResetsTheOthers()
    {
        Engine.Reset();
        var events = new GameObject("EventSystem", typeof(EventSystem));
        var buttons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            var go = new GameObject("Button" + i, typeof(Image), typeof(Animator));
            buttons[i] = go.AddComponent<Button>();
            buttons[i].image = go.GetComponent<Image>();
            var nav = go.AddComponent<NavegacaoHome>();
            nav.btnSelecionado = new Sprite { name = "on" };
            nav.btnNormal = new Sprite { name = "off" };
        }
        // Only the first button lists the others, so selecting it is what must reset buttons 1 and
        // 2.
        buttons[0].GetComponent<NavegacaoHome>().botoesMenu = new[] { buttons[1], buttons[2] };
        var home = buttons[0].gameObject.AddComponent<BotoesHome>();
        home.myEventSystem = events;
        home.newGame = buttons[0].gameObject;
        Engine.Step();
        // Button 1 is selected first, so its off sprite and Normal animation afterwards show that
        // selecting button 0 reset it.
        buttons[1].GetComponent<NavegacaoHome>().SelecionarBotao();
        buttons[0].GetComponent<NavegacaoHome>().SelecionarBotao();
        Assert.Equal("on", buttons[0].image.overrideSprite.name);
        Assert.Equal("off", buttons[1].image.overrideSprite.name);
        Assert.True(buttons[1].GetComponent<Animator>().IsPlaying("Normal"));
        var menu = buttons[2].gameObject.AddComponent<HomeMenu>();
        menu.botoes = new GameObject("Buttons");
        menu.botoes.SetActive(false);
        menu.AtivarMenu();
        Assert.True(menu.botoes.activeSelf);
        home.AtivarNew();
        Assert.Same(buttons[0].gameObject, events.GetComponent<EventSystem>().firstSelectedGameObject);
        // Both calls are checked only through the text they print.
        string printed = Printed(() => { buttons[0].GetComponent<NavegacaoHome>().Kickstarter(); buttons[0].GetComponent<NavegacaoHome>().Quit(); });
        Assert.Contains("crowdfunding.example", printed);
        Assert.Contains("Application.Quit", printed);
    }

    [Fact]
    public void TitleCinematicPlaysItsMusicAndFadesToItsNextSceneAfterEnter()
    {
        Scenes.Run(s => Title(), "TitleScreen", "Home");
        Assert.Equal("Title Theme", AudioController.GetCurrentMusic().audioID);
        Engine.Step(100);
        Assert.Equal("TitleScreen", Active);
        // Counting the Enter frame, the fade-out is playing 51 frames in, TitleScreen is still
        // active at 100 and Home at 102.
        Key(KeyCode.Return);
        Engine.Step(50);
        var fade = GameObject.Find("Fade").GetComponent<Animator>();
        Assert.True(fade.IsPlaying("fade-out"));
        Engine.Step(49);
        Assert.Equal("TitleScreen", Active);
        Engine.Step(2);
        Assert.Equal("Home", Active);
    }
}
