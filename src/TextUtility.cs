using System.Globalization;

/// <summary>
/// Number texts.
/// </summary>
public static class TextUtility
{
    /// <summary>An amount with thousands separators, e.g. 1234567 gives "1,234,567".</summary>
    public static string FormatNumber(long value)
    {
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// Room tiers.
/// </summary>
public enum enRoomType
{
    enRoomType_Smallest,
    enRoomType_Small,
    enRoomType_Medium,
    enRoomType_Large,
    enRoomType_VIP,
}
