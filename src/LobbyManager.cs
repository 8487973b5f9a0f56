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

    private string _quickSeatGameId;

    private SC_CMD_QUICKSEAT_INFO_body _quickSeat;

    public void QueryJackpotWinList(string gameId)
    {
        NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_QUERY_JACKPOT_WINLIST, OnJackpotWinList);
        CS_CMD_QUERY_JACKPOT_WINLIST body = new CS_CMD_QUERY_JACKPOT_WINLIST();
        body.gameId = gameId;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_QUERY_JACKPOT_WINLIST, body);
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
        NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_ROOM_ENTER, OnRoomEnter);
        CS_CMD_ROOM_ENTER body = new CS_CMD_ROOM_ENTER();
        body.gameid = gameId;
        body.roomid = roomId;
        body.takeInJetton = take;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_ROOM_ENTER, body);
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
        NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_ADD_CHIPS, OnAddChips);
        CS_CMD_ADD_CHIPS body = new CS_CMD_ADD_CHIPS();
        body.gameid = gameId;
        body.takeInJetton = take;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_ADD_CHIPS, body);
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

    /// <summary>The quick-seat info of the game set by SetQuickSeatGameId; null until its reply
    /// arrives.</summary>
    public SC_CMD_QUICKSEAT_INFO_body GetQuickSeatInfo()
    {
        return _quickSeat;
    }

    public string GetQuickSeatGameId()
    {
        return _quickSeatGameId;
    }

    /// <summary>Sets the game the quick-seat info is for; the info of another game is dropped.</summary>
    public void SetQuickSeatGameId(string gameId)
    {
        if (_quickSeatGameId != gameId)
        {
            _quickSeat = null;
        }
        _quickSeatGameId = gameId;
    }

    /// <summary>Asks for a game's quick-seat info; its reply raises event 19.</summary>
    public void QueryQuickSeatInfo(string gameId)
    {
        NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_QUICKSEAT_INFO, OnQuickSeatInfo);
        CS_CMD_QUICKSEAT_INFO body = new CS_CMD_QUICKSEAT_INFO();
        body.gameid = gameId;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_QUICKSEAT_INFO, body);
    }

    private void OnQuickSeatInfo(string json)
    {
        SC_CMD_QUICKSEAT_INFO_body reply = JsonUtility.FromJson<SC_CMD_QUICKSEAT_INFO_body>(json);
        if (reply.gameid == _quickSeatGameId)
        {
            _quickSeat = reply;
            GlobalEventNotify.GetInstance().Notify(19, reply);
        }
    }

    /// <summary>Searches a table with the chosen limit, players and speed.</summary>
    public void SendQuickSeatSearch(string gameId, int roomType, int maxPlayer, int speed)
    {
        CS_CMD_QUICKSEAT_SEARCH body = new CS_CMD_QUICKSEAT_SEARCH();
        body.gameid = gameId;
        body.roomType = roomType;
        body.maxPlayer = maxPlayer;
        body.speed = speed;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_QUICKSEAT_SEARCH, body);
    }

    /// <summary>Tells the lobby the player left the game, with the reason.</summary>
    public void SendLeaveGame(string reason)
    {
        CS_CMD_LEAVE_GAME body = new CS_CMD_LEAVE_GAME();
        body.reason = reason;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_LEAVE_GAME, body);
    }

    /// <summary>Asks for the bank records of one day; cmd is the command of the records' source
    /// (67 the lobby, 88 the number game).</summary>
    public bool QueryBankRecord(int cmd, string date, int page)
    {
        CS_CMD_BANK_RECORD_body body = new CS_CMD_BANK_RECORD_body();
        body.date = date;
        body.page = page;
        return NetClient.Send(cmd, body);
    }
}
