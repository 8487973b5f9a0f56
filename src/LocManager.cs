/// <summary>
/// Languages of the text tables.
/// </summary>
public enum u
{
    KEY_EN,
    KEY_TH,
    KEY_IN,
}
