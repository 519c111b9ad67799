/// <summary>
/// Serializable pair of speaker and message, which Unity can store and edit.
/// </summary>
[System.Serializable]
public struct Dialogue
{
    public string speaker;
    public string message;
}
