/*
 * Base for machine states: RegisterState sets Machine, and AI_Core calls enter, update and exit.
 */
using UnityEngine;

public abstract class iState
{
    public AI_Core Machine;

    public abstract StateType Type { get; }

    public abstract bool OnStateEnter();

    public abstract void OnStateUpdate();

    public abstract void OnStateExit();
}
