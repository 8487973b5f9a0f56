using System;
using System.Collections.Generic;

namespace ClientProto
{
    [Serializable]
    public class AccountBaseInfo
    {
        public string id;
        public string name;
        public string icon;
        public long coin;
        public bool bankRule;
    }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
    }

    /// <summary>
    /// bankRequireRule picks the bank page that asks for the bank rule.
    /// </summary>
    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        public int result;
        public AccountBaseInfo account;
        public bool bankRequireRule;
    }

    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public string icon;
        public int chair;
        public long jetton;
        public bool bReady;
    }

    /// <summary>
    /// fixRoomPrivate holds the room's limits as JSON (FixRoomTexasInfo).
    /// </summary>
    [Serializable]
    public class RoomInfo
    {
        public string roomid;
        public string fixRoomPrivate;
    }

    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public long bigBlind;
    }

    [Serializable]
    public class CS_CMD_ROOM_ENTER
    {
        public string gameid;
        public string roomid;
        public long takeInJetton;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public int result;
        public string gameid;
        public RoomInfo roomInfo;
        public RoomMember[] members;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN_body
    {
        public int chair;
        public string roomid;
        public long takeInJetton;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN
    {
        public short cmd;
        public CS_CMD_ROOM_SITDOWN_body body;
    }

    [Serializable]
    public class SC_CMD_ROOM_SITDOWN
    {
        public int result;
        public int chair;
    }

    [Serializable]
    public class CS_OPEN_INPUT_MONEY
    {
        public short cmd;
        public string gameid;
        public int sitNum;
    }

    [Serializable]
    public class CS_CMD_ADD_CHIPS
    {
        public string gameid;
        public long takeInJetton;
    }

    /// <summary>
    /// The account's coins after chips were added to the table.
    /// </summary>
    [Serializable]
    public class SC_CMD_ADD_CHIPS
    {
        public int result;
        public long coin;
    }

    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_WINLIST
    {
        public string gameId;
    }

    [Serializable]
    public class JackPotItem
    {
        public string date;
        public string name;
        public long win;
        public int roomId;
    }

    /// <summary>
    /// One kind of jackpot win; itemList is a ring buffer, nextSaveIndex the slot written next.
    /// </summary>
    [Serializable]
    public class JackPotGroup
    {
        public int jackPotType;
        public int nextSaveIndex;
        public JackPotItem[] itemList;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST_body
    {
        public string gameId;
        public JackPotGroup[] jackpotGroupList;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST
    {
        public SC_CMD_QUERY_JACKPOT_WINLIST_body body;
    }

    [Serializable]
    public class QuickSeatOpenThing
    {
        public int roomType;
        public int maxPlayer;
        public bool isFast;
    }

    /// <summary>
    /// The tables a game offers for quick seat: table limit (roomType), players and speed.
    /// </summary>
    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO_body
    {
        public string gameid;
        public QuickSeatOpenThing[] openThings;
    }

    [Serializable]
    public class CS_CMD_QUICKSEAT_INFO
    {
        public string gameid;
    }

    [Serializable]
    public class CS_CMD_QUICKSEAT_SEARCH
    {
        public string gameid;
        public int roomType;
        public int maxPlayer;
        public int speed;
    }

    [Serializable]
    public class CS_CMD_LEAVE_GAME
    {
        public string reason;
    }

    [Serializable]
    public class CS_CMD_BANK_RECORD_body
    {
        public string date;
        public int page;
    }
}

namespace GAPLEProto
{
    /// <summary>
    /// One Gaple room of the lobby list.
    /// </summary>
    [Serializable]
    public class oneRoom
    {
        public int roomId;
        public long blind;
        public bool fast;
        public int playerCount;
        public int[] playerIcon;
        public string[] playerName;
    }

    public enum TPBetState
    {
        enTPBetState_WAIT,
        enTPBetState_PLAY,
        enTPBetState_PASS,
    }

    /// <summary>
    /// One Gaple seat: its player, chips, tiles and marks.
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public string playerid;
        public string playerNickName;
        public bool bIsSet;
        public bool isPlaying;
        public int[] notHaveDice = new int[0];
        public long totalJetton;
        public long allPacketJetton;
        public int cardCount;
        public int[] holeCards = new int[0];
        public TPBetState playerAction;
        public bool willLobby;
        public bool willStandUp;
    }

    /// <summary>
    /// A player's row in a round's result.
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public long finalJetton;
        public long allPacketJetton;
    }

    /// <summary>
    /// How a tile joins an end: by both halves (a double), its left or its right half.
    /// </summary>
    public enum ConnectCardType
    {
        Both,
        Left,
        Right,
    }

    [Serializable]
    public class cardPutInTable
    {
        public int card;
        public ConnectCardType connectType;
    }

    /// <summary>
    /// A seat command of a Gaple table (cmd 1 sits down on the chair, 2 ends the auto-play).
    /// </summary>
    [Serializable]
    public class CS_GAPLE_GLA
    {
        public int cmd;
        public int chair;
    }

    /// <summary>
    /// A tile played: its value and the end it goes to (1 middle, 2 left, 3 right).
    /// </summary>
    [Serializable]
    public class CS_GAPLE_PLAY
    {
        public int card;
        public int side;
    }
}
