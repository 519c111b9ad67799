// One short test a job, played through the host's scenes from MainMenu.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through the host's text commands (wait, hold, press, click, gizmos) and checks
/// both the lines the stub engine prints and the state of objects after each step. Every test
/// starts from a fresh host supplied by GameTest and reaches its scene with Enter or by playing
/// through. Timings are bracketed by one wait just short of a moment and one just past it, so an
/// event that comes early or late fails the test.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartMakesOneLastingControllerPlaysMenuMusicAndFadesPrompt()
    {
        // Taken before any scene change, so the later Assert.Same proves this Controller lived
        // through two loads instead of being rebuilt.
        Controller controller = Controller.Instance;
        // Within 2.1 seconds the menu music starts and the prompt fades out and back in; InOrder
        // allows other lines between the three.
        Play("wait 2.1");
        InOrder(Printed(), "[music] Controller(Clone): MainMenu", "[alpha] Prompt: 0", "[alpha] Prompt: 1");

        Enter(SceneType.Tutorial);
        Enter(SceneType.MainMenu);

        Assert.Same(controller, Controller.Instance);
        // Counting Controller components over every object catches a second copy made on returning
        // to MainMenu, which Assert.Same alone would miss.
        Assert.Single(Engine.Objects, o => o.GetComponent<Controller>() != null);
    }

    [Fact]
    public void PlayClicksThenShowsLoadingTwoSecondsThenOpeningComic()
    {
        Play("click Play");
        Assert.Contains("[sound] SFX(Clone): ButtonClick", Printed());
        // Times after the click: shown at 1 s and at 2.9 s, hidden by 3.0 s, which fits Enter's
        // wait of 3.1 seconds.
        Play("wait 1");
        Assert.True(Controller.Instance.LoadingCG.activeSelf);
        Play("wait 1.9");
        Assert.True(Controller.Instance.LoadingCG.activeSelf);
        Play("wait 0.1");
        Assert.False(Controller.Instance.LoadingCG.activeSelf);
        Assert.Equal((int)SceneType.StartCutscene, ActiveScene);
    }

    [Fact]
    public void ExitQuits()
    {
        // Application.Quit in the stub prints a quit line and sets QuitRequested, the flag the
        // second assert reads.
        Assert.False(host.Do("click Exit"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OpeningComicFadesPanelsInTurnThenOutThenLoadsTutorial()
    {
        Enter(SceneType.StartCutscene);
        // Submit twice in the second between the comic's own load and the scene change.
        Play("wait 24", "press Submit", "press Submit", "wait 6");
        string printed = Printed();
        // The middle steps of each fade are not printed, since the stub's CanvasGroup prints only
        // on reaching 0 or 1.
        InOrder(printed, "[alpha] Panel 1: 1", "[alpha] Panel 2: 1", "[alpha] Panel 3: 1",
            "[alpha] Panel 1: 0", "[alpha] Panel 2: 0", "[alpha] Panel 3: 0", "[scene] Tutorial: loaded");
        // Splitting on the load line gives one more piece than there are matches, so 2 means
        // Tutorial loaded once despite the two presses.
        Assert.Equal(2, printed.Split("[scene] Tutorial: loaded").Length);
    }

    [Fact]
    public void SubmitOnceShowsSkipHintTwiceSkipsEitherComic()
    {
        Enter(SceneType.StartCutscene);
        // A single press is expected only to show the hint.
        Play("press Submit");
        Assert.True(Find("SkipHint").activeSelf);
        // Drops the output so far, so the count below sees only lines after the hint.
        Printed();
        // Two more presses skip; 1.1 seconds later Tutorial is already active.
        Play("press Submit", "press Submit", "wait 1.1");
        Assert.Equal((int)SceneType.Tutorial, ActiveScene);
        Play("wait 2");
        Assert.Equal(2, Printed().Split("[scene] Tutorial: loaded").Length);

        // The ending comic skips the same way but lands on MainMenu.
        Enter(SceneType.GameComplete);
        Play("press Submit", "press Submit", "wait 1.1");
        Assert.Equal((int)SceneType.MainMenu, ActiveScene);
    }

    [Fact]
    public void WalkingFourWaysSetsFacingAnimatorSpriteAndCamera()
    {
        Enter(SceneType.Tutorial);
        PlayerMovement movement = Player.GetComponent<PlayerMovement>();
        Animator animator = Player.GetComponent<Animator>();
        SpriteRenderer sprite = Find("Player sprite").GetComponent<SpriteRenderer>();

        // Holding left for 1 s from the origin ends at x = -1 to three places, a speed of 1 unit
        // per second; the short wait runs with no axis held.
        Play("hold Horizontal -1 1", "wait 0.02");
        Assert.Equal(-1, Player.transform.position.x, 3);
        Assert.Equal(Direction.LEFT, movement.LastDirection);
        Assert.False(sprite.flipX);
        Play("hold Horizontal 1 0.5", "wait 0.02");
        Assert.True(sprite.flipX);
        Assert.Equal((int)Direction.RIGHT, animator.GetInteger("LastDirection"));
        // Net path: x is -1 + 0.5 = -0.5 and y is 0.5 - 0.2 = 0.3; positions are compared as text,
        // which rounds to two decimals as the gizmo lines show.
        Play("hold Vertical 1 0.5", "hold Vertical -1 0.2", "wait 0.02");
        Assert.Equal(Direction.DOWN, movement.LastDirection);
        Assert.True(sprite.flipX);
        Assert.Equal(new Vector2(-0.5f, 0.3f).ToString(), ((Vector2)Player.transform.position).ToString());
        // The camera sits 10 units back on z with no lag on x or y.
        Vector3 offset = Find("Camera").transform.position - Player.transform.position;
        Assert.Equal(new Vector3(0, 0, -10).ToString(), offset.ToString());

        // Both axes end up set together; the asserts expect the one set first to win, with
        // velocity exactly (1, 0) and not a diagonal.
        Engine.SetAxis("Horizontal", 1);
        Play("wait 0.1");
        Engine.SetAxis("Vertical", 1);
        Play("wait 0.1");
        Assert.Equal(Direction.RIGHT, movement.LastDirection);
        Assert.Equal(Vector2.right, movement.Velocity);
        Assert.True(animator.GetBool("IsMoving"));

        // Turning input off through LevelManager stops the player at once and clears IsMoving,
        // though both axes are still set.
        LevelManager.Instance.TogglePlayerInput(false);
        Vector3 stopped = Player.transform.position;
        Play("wait 0.1");
        Assert.Equal(stopped, Player.transform.position);
        Assert.False(animator.GetBool("IsMoving"));
    }

    [Fact]
    public void SubmitFacingAnInteractableWithinReachInteractsAndTintsIt()
    {
        Enter(SceneType.Level1);
        // Left 2 and down 1.2 stops short of the recipe, so this Submit reaches nothing; 0.3 more
        // makes the 1.5 the Level1 test walks.
        Play("click Next", "hold Horizontal -1 2", "hold Vertical -1 1.2");
        SpriteRenderer recipe = Find("Recipe sprite").GetComponent<SpriteRenderer>();
        Play("press Submit");
        Assert.Equal(0, Find("RecipeCanvas").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(new Color(1, 1, 1, 1), recipe.color);

        Play("hold Vertical -1 0.3", "press Submit");
        Assert.Equal(new Color(1, 1, 0, 1), recipe.color);
        Assert.Equal(1, Find("RecipeCanvas").GetComponent<CanvasGroup>().alpha);

        // Closing the recipe and moving off clears the yellow (1, 1, 0) tint that marks the item
        // in reach.
        Play("click CloseRecipe", "hold Horizontal 1 0.1");
        Assert.Equal(new Color(1, 1, 1, 1), recipe.color);
    }

    [Fact]
    public void TutorialDoorLoadsLevel1WithInteractSound()
    {
        Enter(SceneType.Tutorial);
        Printed();
        Visit(0, 2);
        Play("wait 3");
        // The Interact sound must come before the Level1 load line.
        InOrder(Printed(), "[sound] SFX(Clone): Interact", "[scene] Level1: loaded");
    }

    [Fact]
    public void DialogueShowsLinesOnNextWithInputOffThenRunsStepOfLastIndex()
    {
        Enter(SceneType.Level2);
        // After 2.1 s the dialogue has input off before any line is shown.
        Play("wait 2.1");
        Assert.False(InputOn);
        // Each line's text ends in a space; the Boy's automaton stays disabled through all four.
        for (int i = 1; i <= 4; i++)
        {
            Play("click Next");
            Assert.Equal("Level2 line " + i + " ", Find("Message").GetComponent<TMP_Text>().text);
            Assert.False(InputOn);
        }
        Assert.False(Find("Boy").GetComponent<Boy_Automaton>().enabled);

        // The fifth Next closes the panel, and after a short wait input is back and the Boy runs.
        Play("click Next", "wait 0.02");
        Assert.True(InputOn);
        Assert.False(Find("DialoguePanel").activeSelf);
        Assert.True(Find("Boy").GetComponent<Boy_Automaton>().enabled);
        Assert.True(LevelManager.Instance.LevelHasStarted);
    }

    [Fact]
    public void Level1CooksFiveIngredientsOneAtATimeThenGoesToLevel2()
    {
        Enter(SceneType.Level1);
        TMP_Text timer = Find("Timer").GetComponent<TMP_Text>();
        // Walking down 1.5, not 1.2, puts the recipe in reach, so this Submit opens it with input
        // off.
        Play("click Next", "hold Horizontal -1 2", "hold Vertical -1 1.5", "press Submit");
        Assert.Equal(1, Find("RecipeCanvas").GetComponent<CanvasGroup>().alpha);
        Assert.False(InputOn);

        Play("click CloseRecipe", "wait 0.02");
        Assert.True(InputOn);
        // Two minutes, matching the 120.9 s and 121.1 s waits in the game-over tests.
        Assert.Equal("02:00", timer.text);
        // Up 1.5 and right 2 return the player to the origin, where every Visit must start.
        Play("click Next", "hold Vertical 1 1.5", "hold Horizontal 1 2");

        // With two picks before any cooking, Garlic is taken and Meat is not, which the test name
        // calls one at a time.
        Visit(-4, 2);
        Visit(-2, 2);
        Assert.False(Find("Garlic").activeSelf);
        Assert.True(Find("Meat").activeSelf);
        Visit(0, -2);
        Play("click CloseRecipe", "wait 0.02");
        // Only after the first cooking step has the timer left 02:00.
        Assert.NotEqual("02:00", timer.text);
        // Each pick along y = 2 is followed at once by the cooking spot at (0, -2).
        foreach (int x in new[] { -2, 0, 2 })
        {
            Visit(x, 2);
            Visit(0, -2);
        }
        Assert.False(Find("Wife").activeSelf);
        Visit(4, 2);
        // Visit(4, 2) has walked back to the origin, so down 1.5 faces the cooking spot for the
        // final step.
        Play("hold Vertical -1 1.5", "press Submit");
        Assert.True(Find("Wife").activeSelf);
        Assert.False(InputOn);
        Printed();
        // The picture animation comes between 1.9 s and 2.1 s after that step.
        Play("wait 1.9");
        Assert.DoesNotContain("CompleteLevelOne", Printed());
        Play("wait 0.2");
        Assert.Contains("[animation] FamilyPicture: CompleteLevelOne", Printed());

        // NextLevel, then the 3.1 s transition, lands in Level2.
        Play("click NextLevel", "wait 3.1");
        Assert.Equal((int)SceneType.Level2, ActiveScene);
    }

    [Fact]
    public void TimerRunningOutShowsGameOverWithItsMusicAndInputOff()
    {
        Enter(SceneType.Level1);
        // The timer runs out between 120.9 s and 121.1 s after the recipe is closed.
        Play("click Next", "click CloseRecipe", "wait 120.9");
        Assert.False(Controller.Instance.GameOverScreen.activeSelf);
        Printed();
        Play("wait 0.2");
        Assert.True(Controller.Instance.GameOverScreen.activeSelf);
        Assert.Contains("[music] Controller(Clone): GameOver", Printed());
        Assert.False(InputOn);
    }

    [Fact]
    public void GameOverScreenRestartsTheFailedLevelGoesToTitleOrQuits()
    {
        Enter(SceneType.Level1);
        // Restart reloads the level that failed, with its start state reset.
        Play("click Next", "click CloseRecipe", "wait 121.1", "click Restart", "wait 3.1");
        Assert.Equal((int)SceneType.Level1, ActiveScene);
        Assert.False(Controller.Instance.GameOverScreen.activeSelf);
        Assert.False(LevelManager.Instance.LevelHasStarted);

        // The second round goes to the title, the third quits.
        Play("click CloseRecipe", "wait 121.1", "click Title", "wait 3.1");
        Assert.Equal((int)SceneType.MainMenu, ActiveScene);

        Enter(SceneType.Level1);
        Play("click CloseRecipe", "wait 121.1", "click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Level2BoyPatrolsIsCaughtThreeTimesThenLevel3()
    {
        Enter(SceneType.Level2);
        // Five Nexts close the opening dialogue as in the dialogue test; 2.9 s later the Boy is
        // near x = 3, the right end of the route the gizmo test draws.
        Play("wait 2", "click Next", "click Next", "click Next", "click Next", "click Next", "wait 2.9");
        Assert.InRange(Find("Boy").transform.position.x, 2.93f, 3.07f);
        Assert.Equal("00:58", Find("Timer").GetComponent<TMP_Text>().text);

        Printed();
        Play("hold Vertical 1 4", "wait 5.1", "click Next");
        InOrder(Printed(), "[text] Message: Level2 line 7", "[log] Debug: p is null", "[text] Message: Level2 line 8",
            "[animation] Boy: Become-Boy", "[text] Message: Level2 line 5", "[text] Message: Level2 line 6");
        Assert.Equal(StateType.Done, Find("Boy").GetComponent<Boy_Automaton>().CurrentState);

        // Still Level2 at 2.9 s after the last Next, Level3 by 3.1 s.
        Play("click Next", "wait 2.9");
        Assert.Equal((int)SceneType.Level2, ActiveScene);
        Play("wait 0.2");
        Assert.Equal((int)SceneType.Level3, ActiveScene);
    }

    LevelManager_3 StartLevel3()
    {
        Enter(SceneType.Level3);
        // Plays Level3's opening, then walks down 1.5 back to the origin so Visit can be used.
        Play("click Next", "click Next", "click Next", "hold Vertical 1 1.5", "press Submit", "click Next", "click Next", "hold Vertical -1 1.5");
        return (LevelManager_3)LevelManager.Instance;
    }

    [Fact]
    public void Level3WrongSetsPutDollsBackThenFail()
    {
        LevelManager_3 level = StartLevel3();
        // The message lists the three required doll names as "a, b, and c." in RequiredDolls
        // order.
        Assert.Equal(3, level.RequiredDolls.Select(d => d.DollIndex).Distinct().Count());
        Assert.Contains("[text] Message: Level3 line 3 " + string.Join(", ", level.RequiredDolls.Take(2).Select(d => d.name)) + ", and " + level.RequiredDolls[2].name + ".", Printed());

        // Dolls not required come first and required ones after, cut to four, so the carried set
        // holds a wrong doll; doll i stands at x = 2i - 4, so index 0 is at -4 and index 4 at 4.
        int[] carried = level.AllDolls.Except(level.RequiredDolls).Select(d => d.DollIndex).Concat(level.RequiredDolls.Select(d => d.DollIndex)).Take(4).ToArray();
        foreach (int i in carried)
        {
            Visit(2 * i - 4, -2);
        }
        // Only three are held: the fourth visit leaves its doll in place.
        Assert.Equal(3, level.CollectedDolls.Count);
        Assert.True(level.AllDolls[carried[3]].gameObject.activeSelf);

        // The first wrong hand-in puts every doll back and clears the collection without game
        // over.
        Play("hold Vertical 1 1.5", "press Submit", "click Next", "wait 0.02");
        Assert.All(level.AllDolls, d => Assert.True(d.gameObject.activeSelf));
        Assert.Empty(level.CollectedDolls);
        Assert.False(Controller.Instance.GameOverScreen.activeSelf);

        // A second hand-in, with nothing collected, gives the demon animations and game over.
        Play("press Submit", "click Next", "wait 0.02");
        InOrder(Printed(), "[animation] Girl: Become-Demon-1", "[animation] Girl: Become-Demon-2");
        Assert.True(Controller.Instance.GameOverScreen.activeSelf);
    }

    [Fact]
    public void Level3RightSetMakesARealGirlThenGameComplete()
    {
        LevelManager_3 level = StartLevel3();
        // Loops over a copy, so any change to RequiredDolls while picking does not break the loop.
        foreach (Dolls doll in level.RequiredDolls.ToList())
        {
            Visit(2 * doll.DollIndex - 4, -2);
        }
        Play("hold Vertical 1 1.5", "press Submit", "click Next", "wait 0.02");
        // The right set plays the real-girl animation, the winning music, then the picture.
        InOrder(Printed(), "[animation] Girl: Become-Real-Girl", "[music] Controller(Clone): Winning", "[animation] FamilyPicture: CompleteLevelThree");

        Play("click NextLevel", "wait 3.1");
        Assert.Equal((int)SceneType.GameComplete, ActiveScene);
    }

    [Fact]
    public void EndingComicShowsBothPagesThenMenu()
    {
        Enter(SceneType.GameComplete);
        // 35 s covers both pages: the first two panels in and out, then the other two, then the
        // menu loads.
        Play("wait 35");
        InOrder(Printed(), "[alpha] Panel 1: 1", "[alpha] Panel 2: 1", "[alpha] Panel 1: 0", "[alpha] Panel 2: 0",
            "[alpha] Panel 3: 1", "[alpha] Panel 4: 1", "[scene] MainMenu: loaded");
    }

    [Fact]
    public void SoundKeepsMusicPoolsAndGrowsSourcesAndStopsThemOnLoad()
    {
        Printed();
        // Asking for the music already playing prints no new music line.
        AudioManager.Instance.ChangeBGM(BGM.MainMenu);
        // Eight sounds at once each hold an active SFX object.
        for (int i = 0; i < 8; i++)
        {
            AudioManager.Instance.PlaySound(AudioType.Cook);
        }
        Assert.DoesNotContain("[music]", Printed());
        Assert.Equal(8, Engine.Objects.Count(o => o.name == "SFX(Clone)" && o.activeSelf));

        // After 1.1 s the sounds have ended, so a ninth reuses a free object and the count stays
        // at eight.
        Play("wait 1.1");
        AudioManager.Instance.PlaySound(AudioType.Cook);
        Assert.Equal(8, Engine.Objects.Count(o => o.name == "SFX(Clone)"));

        // Starting a load stops every sound source within a second.
        Controller.Instance.LoadSceneAsync(SceneType.MainMenu);
        Play("wait 1");
        Assert.All(Engine.Objects.Where(o => o.name == "SFX(Clone)"), o => Assert.False(o.GetComponent<AudioSource>().isPlaying));
    }

    [Fact]
    public void GizmosDrawTheBoysClosedRouteAndRadii()
    {
        Enter(SceneType.Level2);
        Printed();
        Play("gizmos");
        // Each patrol point, (-3, 4) and (3, 4), gets a radius 6.5 sphere, the route is drawn both
        // ways as a loop, and a 0.5 sphere marks (-3, 4).
        InOrder(Printed(), "[gizmo] sphere: (-3.00, 4.00, 0.00) radius 6.50", "[gizmo] sphere: (3.00, 4.00, 0.00) radius 6.50",
            "[gizmo] line: (-3.00, 4.00, 0.00) to (3.00, 4.00, 0.00)", "[gizmo] line: (3.00, 4.00, 0.00) to (-3.00, 4.00, 0.00)",
            "[gizmo] sphere: (-3.00, 4.00, 0.00) radius 0.50");
    }
}
