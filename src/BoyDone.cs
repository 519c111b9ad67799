using UnityEngine;

public class BoyDone : iState
{
    public override StateType Type => StateType.Done;

    public override bool OnStateEnter()
    {
        Boy_Automaton basic = (Boy_Automaton)Machine;
        basic.Anim.Play("Become-Boy", 0);

        DialogueManager.instance.StartDialogue(5, 6);

        return true;
    }

    public override void OnStateExit()
    {

    }

    public override void OnStateUpdate()
    {

    }
}
