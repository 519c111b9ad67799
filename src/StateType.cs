/// <summary>
/// States with UnAssigned first, so the enum's default value means no state.
/// </summary>
public enum StateType
{
    UnAssigned,
    Idle,
    Patrol,
    Interact,
    Done
}
