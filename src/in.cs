/// <summary>
/// Command ids of the client's requests and the server's replies.
/// </summary>
public static class @in
{
    public const int CMD_LOGIN = 1;
    public const int CMD_QUERY_JACKPOT_WINLIST = 2;
}
