/*
 * Holds the boy still for Boy_States.Idletime seconds, then switches to Patrol; the timer is
 * reloaded on every entry.
 */
using UnityEngine;


public class BoyIdle : iState
{
    public override StateType Type => StateType.Idle;

    float _idletime;

    public override bool OnStateEnter()
    {
        Boy_States _base = (Boy_States)Machine;
        _idletime = _base.Idletime;
        return true;
    }

    public override void OnStateExit()
    {

    }

    public override void OnStateUpdate()
    {
        _idletime -= Time.deltaTime;
        // With the default 0.5 s at 60 fps, this fires after about 30 frames.
        if (_idletime <= 0)
        {
            Machine.ChangeState(StateType.Patrol);
        }
    }

}
