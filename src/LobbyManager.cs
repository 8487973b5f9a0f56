using ClientProto;
using UnityEngine;

/// <summary>
/// Argument of event 15: the jackpot winners reply.
/// </summary>
public class DRelQueryJackpotWinList
{
    public SC_CMD_QUERY_JACKPOT_WINLIST info;
}

/// <summary>
/// The lobby's requests to the game server and the replies the lobby pages wait for.
/// </summary>
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    public void QueryJackpotWinList(string gameId)
    {
        ng.SetHandler(@in.CMD_QUERY_JACKPOT_WINLIST, OnJackpotWinList);
        CS_CMD_QUERY_JACKPOT_WINLIST body = new CS_CMD_QUERY_JACKPOT_WINLIST();
        body.gameId = gameId;
        ng.Send(@in.CMD_QUERY_JACKPOT_WINLIST, body);
    }

    private void OnJackpotWinList(string json)
    {
        DRelQueryJackpotWinList args = new DRelQueryJackpotWinList();
        args.info = JsonUtility.FromJson<SC_CMD_QUERY_JACKPOT_WINLIST>(json);
        GlobalEventNotify.GetInstance().Notify(15, args);
    }

    /// <summary>Asks for the bank records of one day; cmd is the command of the records' source
    /// (67 the lobby, 88 the number game).</summary>
    public bool bpn(int cmd, string date, int page)
    {
        CS_CMD_BANK_RECORD_body body = new CS_CMD_BANK_RECORD_body();
        body.date = date;
        body.page = page;
        return ng.Send(cmd, body);
    }
}
