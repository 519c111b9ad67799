/// <summary>
/// Directions with power-of-two values, so they combine as bit flags.
/// </summary>
public enum Direction
{
    UP = 1,
    DOWN = 2,
    LEFT = 4,
    RIGHT = 8
}
