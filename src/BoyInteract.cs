/*
 * Runs when the patrolling boy spots the player. Each entry uses up one catch, stops the walk
 * animation, plays a sound, and shows the next catch line or, on the last catch, hands over to
 * Done. Otherwise it waits two seconds and returns to Idle.
 */
using UnityEngine;

public class BoyInteract : iState
{
    public override StateType Type => StateType.Interact;

    const float _countDown = 2f;
    private float _currentCountDown = _countDown;
    private ushort catchLinesShown;
    private bool done = false;
    public override bool OnStateEnter()
    {
        Boy_Automaton basic = (Boy_Automaton)Machine;
        basic.NumberOfCaught--;

        basic._automaton.Anim.SetFloat("Speed", 0f);
        Debug.Log("Interact");
        _currentCountDown = _countDown;

        AudioManager.Instance.PlaySound(AudioType.Interact);

        if (!done)
        {
            if (basic.NumberOfCaught <= 0)
            {
                // Interact is already current, so this nested call exits Interact and leaves the
                // machine in Done.
                Machine.ChangeState(StateType.Done);
                done = true;
            }
            else
            {
                DialogueManager.instance.StartDialogue((ushort)(7 + catchLinesShown), (ushort)(7 + catchLinesShown));
                catchLinesShown++;
                basic.Anim.Play("Ghost_Interact", 0);
            }
        }

        return true;
    }

    public override void OnStateExit()
    {

    }

    public override void OnStateUpdate()
    {
        _currentCountDown -= Time.deltaTime;

        if (_currentCountDown <= 0)
        {
            Machine.ChangeState(StateType.Idle);
        }
    }
}
