/// <summary>
/// Level kinds TIMER and TRIES, with explicit values that start at 1.
/// </summary>
public enum LevelType
{
    TIMER = 1,
    TRIES = 2
}
