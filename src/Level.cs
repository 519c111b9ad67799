/*
 * Abstract level record that holds try and time limits and declares start, restart, complete and
 * fail operations for subclasses.
 */
using UnityEngine;

public abstract class Level
{
    public LevelType levelType;

    public byte maxTries = 3;
    public byte maxTime = 60;

    private byte remainingTries;
    private float remainingTime;

    public abstract void StartLevel();
    public abstract void RestartLevel();
    public abstract void CompleteLevel();
    public abstract void FailLevel();
}
