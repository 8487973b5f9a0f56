/// <summary>
/// Game ids.
/// </summary>
public static class GameConst
{
    public enum GameName
    {
        Gaple,
    }

    /// <summary>A log line tagged with its level, e.g. "[4] text".</summary>
    public static string LogLine(int level, string text)
    {
        return "[" + level + "] " + text;
    }
}
