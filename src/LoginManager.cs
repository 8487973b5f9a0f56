using ClientProto;
using UnityEngine;

/// <summary>
/// Logs in once the connection stands and keeps the own account from the login reply.
/// </summary>
public class LoginManager : LMMonoSingleton<LoginManager>
{
    public static readonly string[] NORMAL_APP_ID = { "com.standin.gameclient" };
    public static readonly string NORMAL_APP_LIVE_ID = "com.standin.gameclient.live";

    /// <summary>While the advertisement address is being fetched the login waits.</summary>
    public static bool isGetAdUrl;

    /// <summary>The bank page to open asks for the bank rule (from the login reply).</summary>
    public static bool IsBankRequireRule;

    private AccountBaseInfo _account;

    public void OnBegionLogin()
    {
        NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_LOGIN, OnLoginReply);
        CS_CMD_LOGIN_body body = new CS_CMD_LOGIN_body();
        body.account = SystemInfo.deviceUniqueIdentifier;
        NetClient.Send((int)Cmd.CMD_Sent.CMD_LOGIN, body);
    }

    private void OnLoginReply(string json)
    {
        SC_CMD_LOGIN_body reply = JsonUtility.FromJson<SC_CMD_LOGIN_body>(json);
        if (reply.result != 0 || reply.account == null)
        {
            Debug.LogError("Login refused: " + reply.result);
            return;
        }
        _account = reply.account;
        IsBankRequireRule = reply.bankRequireRule;
        Debug.Log("Logged in as " + _account.name);
        StateMachine.ChangeState("CStateHome", false);
    }

    public AccountBaseInfo GetOwnerAccount()
    {
        return _account;
    }

    public bool IsLoggedIn()
    {
        return _account != null;
    }

    /// <summary>True while the bank rule keeps the account from buying chips.</summary>
    public bool CheckBankRule()
    {
        return _account == null || _account.bankRule;
    }
}
