/// <summary>
/// Game ids.
/// </summary>
public static class mx
{
    public enum a
    {
        Gaple,
    }

    /// <summary>A log line tagged with its level, e.g. "[4] text".</summary>
    public static string beb(int level, string text)
    {
        return "[" + level + "] " + text;
    }
}
