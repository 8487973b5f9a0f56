// The start: does the Unity host's part and nothing more. It starts the game server stand-in (unless
// SERVER_LIST_URL is already set), points SERVER_LIST_URL at it, creates the Boot object as a scene
// would hold it, and runs frames until the client has logged in or 30 s of game time have passed.
using System;
using GameServerStandIn;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    static int Main()
    {
        GameServer server = null;
        if (Environment.GetEnvironmentVariable("SERVER_LIST_URL") == null)
        {
            server = new GameServer();
            Environment.SetEnvironmentVariable("SERVER_LIST_URL", server.ServerListUrl);
        }
        Console.WriteLine("Server list: " + Environment.GetEnvironmentVariable("SERVER_LIST_URL"));

        Object.Instantiate(Resources.Load<GameObject>("Boot"));
        bool loggedIn = EngineHost.RunUntil(() => StateMachine.curState == "CStateHome", 30f);

        var account = LoginManager.GetInstanceWithoutCreate()?.GetOwnerAccount();
        Console.WriteLine("State reached: " + StateMachine.curState + (account != null ? " as " + account.name + ", " + account.coin + " coins" : string.Empty));
        server?.Dispose();
        return loggedIn ? 0 : 1;
    }
}
