using System;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds what a scene would hold, on a cleared scene.</summary>
static class Scene
{
    /// <summary>Clears the scene; the server list points at a closed port of this machine until a
    /// test starts a server.</summary>
    public static void Clear(int width = 1920, int height = 1080)
    {
        EngineHost.ClearScene();
        EngineHost.SetScreen(width, height);
        Environment.SetEnvironmentVariable("SERVER_LIST_URL", "http://127.0.0.1:1/server.dat");
    }

    public static Transform Find(Component c, string path) { return c.transform.Find(path); }

    public static string TextOf(Component c, string path) { return Find(c, path).GetComponent<Text>().text; }

    public static void Click(Component c, string path) { Find(c, path).GetComponent<Button>().onClick.Invoke(); }

    public static bool Shown(Component c, string path) { return Find(c, path).gameObject.activeInHierarchy; }

    public static T Build<T>(string name = null) where T : Component
    {
        return Object.Instantiate(Resources.Load<GameObject>(name ?? typeof(T).Name)).GetComponent<T>();
    }

    /// <summary>A stand-in server the client's server list points at, and a client started and logged in.</summary>
    public static GameServer StartLoggedIn()
    {
        Clear();
        var server = new GameServer();
        Environment.SetEnvironmentVariable("SERVER_LIST_URL", server.ServerListUrl);
        Build<Boot>();
        EngineHost.RunFrames(1);
        Assert.True(EngineHost.RunUntil(() => StateMachine.curState == "CStateHome", 10f));
        return server;
    }
}
