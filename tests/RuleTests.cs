// Tests of the rules and branches the jobs rest on, and of the components that no scene holds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Gives the test its own AI_Core type to register Recorder states on.
    /// </summary>
    class Machine : AI_Core
    {
    }

    /// <summary>
    /// Writes each enter, exit and update call into a shared list, so the test can check the order
    /// the machine makes these calls in.
    /// </summary>
    class Recorder : iState
    {
        readonly StateType type;
        readonly List<string> log;
        /// <summary>
        /// When this is set to anything other than UnAssigned, entering the state asks for another
        /// switch while the enter call is still running.
        /// </summary>
        public StateType SwitchOnEnter;

        public Recorder(StateType type, List<string> log)
        {
            this.type = type;
            this.log = log;
        }

        public override StateType Type => type;

        public override bool OnStateEnter()
        {
            log.Add("enter " + type);
            if (SwitchOnEnter != StateType.UnAssigned)
            {
                Machine.ChangeState(SwitchOnEnter);
            }
            return true;
        }

        public override void OnStateExit() => log.Add("exit " + type);
        public override void OnStateUpdate() => log.Add("update " + type);
    }

    [Fact]
    public void StateMachineKeepsStateOnUnregisteredRunsExitBeforeEnterAndKeepsLaterSwitch()
    {
        var log = new List<string>();
        // Trace: Idle logs enter. Interact fails with no log entry. Patrol exits Idle, then enters
        // Patrol, which switches to Done. That switch exits Patrol before entering Done.
        // UpdateBrain then updates Done only.
        Machine machine = new Machine();
        machine.RegisterState(new Recorder(StateType.Idle, log));
        machine.RegisterState(new Recorder(StateType.Patrol, log) { SwitchOnEnter = StateType.Done });
        machine.RegisterState(new Recorder(StateType.Done, log));

        Assert.True(machine.ChangeState(StateType.Idle));
        // Interact was never registered, so the call returns false and Idle stays current without
        // running its exit.
        Assert.False(machine.ChangeState(StateType.Interact));
        Assert.Equal(StateType.Idle, machine.CurrentState);
        Assert.True(machine.ChangeState(StateType.Patrol));
        // A single update shows that the switch made during entry stuck: only Done logs an update.
        machine.UpdateBrain();

        Assert.Equal(StateType.Done, machine.CurrentState);
        Assert.Equal(new[] { "enter Idle", "exit Idle", "enter Patrol", "exit Patrol", "enter Done", "update Done" }, log);
    }

    [Fact]
    public void OutOfRangeMusicStopsAndKeepsTrackOutOfRangeSoundIsSkipped()
    {
        // The expected output at the end has only one line, so this first call keeps earlier
        // output out of that check.
        Printed();
        AudioManager.Instance.ChangeBGM(BGM.Unassigned);
        AudioManager.Instance.ChangeBGM(BGM.MainMenu);
        // The test name says this cast value is out of range; it must add no printed line.
        AudioManager.Instance.PlaySound((AudioType)3);
        // Only the stop from Unassigned is printed. The change to MainMenu and the sound add
        // nothing.
        Assert.Equal("[music] Controller(Clone): stopped", Printed().Trim());
    }

    [Fact]
    public void CheckDollsPassesWithExtraDollsAndCostsATryWithNone()
    {
        Enter(SceneType.Level3);
        LevelManager_3 level = (LevelManager_3)LevelManager.Instance;
        // With no dolls collected, the check plays the Become-Demon-1 animation.
        level.OnItemInteracted();
        level.CheckDolls();
        Assert.Contains("[animation] Girl: Become-Demon-1", Printed());

        // Adding every doll from AllDolls switches the outcome to the Become-Real-Girl animation.
        level.CollectedDolls.AddRange(level.AllDolls);
        level.CheckDolls();
        Assert.Contains("[animation] Girl: Become-Real-Girl", Printed());
    }

    [Fact]
    public void DollsAndIngredientsStayOutsideTheirStartedLevel()
    {
        Enter(SceneType.Level3);
        // After three Next clicks, visiting this cell must leave Doll 2 active.
        Play("click Next", "click Next", "click Next");
        Visit(0, -2);
        Assert.True(Find("Doll 2").activeSelf);

        Enter(SceneType.Level1);
        Play("click Next");
        Visit(0, 2);
        Assert.True(Find("Onion").activeSelf);

        Enter(SceneType.Tutorial);
        // A Tomato is attached to a door in the Tutorial; interacting with it must not hide its
        // object.
        Tomato tomato = Find("Door").AddComponent<Tomato>();
        tomato.OnInteract();
        Assert.True(tomato.gameObject.activeSelf);
    }

    [Fact]
    public void ObjPoolingSpawnsOneColumnEverySpawnRateReusedInTurn()
    {
        Engine.Reset();
        GameObject column = new GameObject("Column");
        // The only registered scene builds one ObjPooling that uses the column as its prefab.
        Engine.RegisterScene("Pool", () => new GameObject("Pool").AddComponent<ObjPooling>().Prefabs = column);
        SceneManager.LoadSceneAsync(0);
        Engine.Step();
        List<GameObject> columns = Engine.Objects.Where(o => o.name == "Column(Clone)").ToList();
        // After a single step the pool holds five clones.
        Assert.Equal(5, columns.Count);

        // Six waits cover all five columns and then wrap to column 0 (i % 5). Each move lands at x
        // 110 with y from 68 to 76.
        for (int i = 0; i < 6; i++)
        {
            Vector3 before = columns[i % 5].transform.position;
            Play("wait 4.02");
            Vector3 after = columns[i % 5].transform.position;
            Assert.NotEqual(before, after);
            Assert.Equal(110, after.x);
            Assert.InRange(after.y, 68, 76);
        }
    }

    [Fact]
    public void BoyOffTheRouteHeadsForItsFirstPointAndAFastBoyStopsAtEachTarget()
    {
        Enter(SceneType.Level2);
        GameObject boy = Find("Boy");
        Boy_Automaton automaton = boy.GetComponent<Boy_Automaton>();
        // At speed 100, each 0.6 s wait is enough to reach a target. The boy must stop there,
        // within 0.07, instead of running past it.
        automaton._speed = 100;
        // This start point is off the route; the boy must first go to (-3, 4), then to (3, 4).
        boy.transform.position = new Vector3(0, 8, 0);
        Play("click Next", "click Next", "click Next", "click Next", "click Next", "wait 0.6");
        Assert.Equal(StateType.Idle, automaton.CurrentState);
        Assert.True(Vector2.Distance(boy.transform.position, new Vector2(-3, 4)) < 0.07f);

        Play("wait 0.6");
        Assert.Equal(StateType.Idle, automaton.CurrentState);
        Assert.True(Vector2.Distance(boy.transform.position, new Vector2(3, 4)) < 0.07f);
        Assert.DoesNotContain("[error]", Printed());
    }

    [Fact]
    public void MovementVelocityIsAxesTimesSpeedAtAnyFrameTime()
    {
        Engine.Reset();
        Movement movement = null;
        Engine.RegisterScene("Move", () =>
        {
            GameObject o = new GameObject("Mover");
            o.AddComponent<Rigidbody2D>();
            movement = o.AddComponent<Movement>();
        });
        SceneManager.LoadSceneAsync(0);
        Engine.Step();
        movement.MovementSpeed = 50;
        // Axes (1, -0.5) times speed 50 give a velocity of (50, -25).
        Engine.SetAxis("Horizontal", 1);
        Engine.SetAxis("Vertical", -0.5f);
        Engine.Step();
        // The velocities are compared as strings, so the check uses their formatted components
        // rather than exact float bits.
        Assert.Equal(new Vector2(50, -25).ToString(), movement.GetComponent<Rigidbody2D>().velocity.ToString());
        // Changing the frame time must leave the velocity the same, so the velocity is not scaled
        // by frame time.
        Engine.FrameTime = 0.01f;
        Engine.Step();
        Assert.Equal(new Vector2(50, -25).ToString(), movement.GetComponent<Rigidbody2D>().velocity.ToString());
    }
}
