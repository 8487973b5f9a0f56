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
    private SC_CMD_ROOM_ENTER_body _enterRoom;

    public void QueryJackpotWinList(string gameId)
    {
        ng.SetHandler((int)Cmd.CMD_Sent.CMD_QUERY_JACKPOT_WINLIST, OnJackpotWinList);
        CS_CMD_QUERY_JACKPOT_WINLIST body = new CS_CMD_QUERY_JACKPOT_WINLIST();
        body.gameId = gameId;
        ng.Send((int)Cmd.CMD_Sent.CMD_QUERY_JACKPOT_WINLIST, body);
    }

    private void OnJackpotWinList(string json)
    {
        DRelQueryJackpotWinList args = new DRelQueryJackpotWinList();
        args.info = JsonUtility.FromJson<SC_CMD_QUERY_JACKPOT_WINLIST>(json);
        GlobalEventNotify.GetInstance().Notify(15, args);
    }

    /// <summary>Enters a room bringing take chips; the reply is kept as the room entered.</summary>
    public void SendRoomEnter(string gameId, string roomId, long take)
    {
        ng.SetHandler((int)Cmd.CMD_Sent.CMD_ROOM_ENTER, OnRoomEnter);
        CS_CMD_ROOM_ENTER body = new CS_CMD_ROOM_ENTER();
        body.gameid = gameId;
        body.roomid = roomId;
        body.takeInJetton = take;
        ng.Send((int)Cmd.CMD_Sent.CMD_ROOM_ENTER, body);
    }

    private void OnRoomEnter(string json)
    {
        SC_CMD_ROOM_ENTER_body reply = JsonUtility.FromJson<SC_CMD_ROOM_ENTER_body>(json);
        if (reply.result == 0)
        {
            _enterRoom = reply;
        }
    }

    public SC_CMD_ROOM_ENTER_body GetEnterRoomData()
    {
        return _enterRoom;
    }

    /// <summary>True when a member of the room entered sits on the chair.</summary>
    public bool IsChairTaken(int chair)
    {
        return _enterRoom != null && _enterRoom.members != null && System.Array.Exists(_enterRoom.members, m => m.chair == chair);
    }

    /// <summary>Brings take more chips to the table; the reply gives the account's coins left.</summary>
    public void SendAddChipsAsk(string gameId, long take)
    {
        ng.SetHandler((int)Cmd.CMD_Sent.CMD_ADD_CHIPS, OnAddChips);
        CS_CMD_ADD_CHIPS body = new CS_CMD_ADD_CHIPS();
        body.gameid = gameId;
        body.takeInJetton = take;
        ng.Send((int)Cmd.CMD_Sent.CMD_ADD_CHIPS, body);
    }

    private void OnAddChips(string json)
    {
        SC_CMD_ADD_CHIPS reply = JsonUtility.FromJson<SC_CMD_ADD_CHIPS>(json);
        AccountBaseInfo account = LoginManager.GetInstance().GetOwnerAccount();
        if (reply.result == 0 && account != null)
        {
            account.coin = reply.coin;
            GlobalEventNotify.GetInstance().Notify((int)EGlobalEventNotifyType.ChipsChange, null);
        }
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
