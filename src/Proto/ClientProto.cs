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
    }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
    }

    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        public int result;
        public AccountBaseInfo account;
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
    public class CS_CMD_BANK_RECORD_body
    {
        public string date;
        public int page;
    }
}
