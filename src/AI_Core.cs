/*
 * Runs a finite-state machine. States are registered by their Type, ChangeState exits the current
 * state and enters the next, and each UpdateBrain call forwards to the current state's
 * OnStateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AI_Core : MonoBehaviour
{
    private StateType _currentStateType;

    private Dictionary<StateType, iState> _states = new Dictionary<StateType, iState>();

    public StateType CurrentState => _currentStateType;

    public void UpdateBrain()
    {
        iState state = null;
        if (_states.TryGetValue(_currentStateType, out state))
        {
            state.OnStateUpdate();
        }
    }

    public void RegisterState(iState state)
    {
        // A second state with the same Type replaces the first.
        _states[state.Type] = state;
        state.Machine = this;
    }

    public bool ChangeState(StateType next, params object[] args)
    {
        iState state = null;
        if (!_states.TryGetValue(next, out state))
        {
            // An unknown target leaves the current state untouched.
            return false;
        }
        iState oldState = null;
        if (_states.TryGetValue(_currentStateType, out oldState))
        {
            oldState.OnStateExit();
        }
        // The type is set before OnStateEnter runs, so a state may call ChangeState from its own
        // entry, as BoyInteract does.
        _currentStateType = next;
        state.OnStateEnter();
        return true;
    }


}
