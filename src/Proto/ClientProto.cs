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
}
