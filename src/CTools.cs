using System.Globalization;

/// <summary>
/// Money texts.
/// </summary>
public static class CTools
{
    /// <summary>An amount in units (K, M, B) with at most that many decimals, e.g. 1500 with 2
    /// gives "1.5K" and 20000 gives "20K".</summary>
    public static string GetCellMoneyString(long value, int decimals)
    {
        string[] units = { string.Empty, "K", "M", "B" };
        decimal amount = value;
        int unit = 0;
        while (System.Math.Abs(amount) >= 1000 && unit < units.Length - 1)
        {
            amount /= 1000;
            unit++;
        }
        return decimal.Round(amount, decimals, System.MidpointRounding.ToZero).ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture) + units[unit];
    }
}
