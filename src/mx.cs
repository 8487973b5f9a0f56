/// <summary>
/// Game ids.
/// </summary>
public static class mx
{
    public enum a
    {
        Gaple,
    }
}
