using System;
using System.Collections.Generic;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests
{
    [Fact]
    public void StartConnectsAndLogsIn()
    {
        using (var server = Scene.StartLoggedIn())
        {
            Assert.Equal("Guest1000", LoginManager.GetInstance().GetOwnerAccount().name);
            // The server must have received exactly one login command, so a second login sent
            // during start-up would fail this check.
            Assert.Single(server.Received.FindAll(r => r.cmd == (int)Cmd.CMD_Sent.CMD_LOGIN));
        }
    }

    [Fact]
    public void LostConnectionShowsNetClosedAndMarksNetwork()
    {
        using (var server = Scene.StartLoggedIn())
        {
            server.CloseClients();
            // RunUntil keeps running frames until the condition holds or 5 seconds pass, and
            // returns false on timeout. The assertion therefore fails if the closed-network window
            // never appears.
            Assert.True(EngineHost.RunUntil(() => UIManager.CurWindowState() == UIManager.UI_Net_Closed, 5f));
            Assert.True(NetClient.cannotConnect);
        }
    }

    [Fact]
    public void RefusedConnectionInLoginStateStaysQuiet()
    {
        Scene.Clear();
        Scene.Build<Boot>();
        EngineHost.RunSeconds(1f);
        Assert.Equal("CStateLogin", StateMachine.curState);
        Assert.Null(UIManager.CurWindowState());
        Assert.False(NetClient.cannotConnect);
    }

    [Fact]
    public void PushKeepsTokenShowsMessageAndSubscribesTopics()
    {
        using (Scene.StartLoggedIn())
        {
            FirebaseMessaging.RaiseToken("token-7");
            FirebaseMessaging.RaiseMessage("sender", "Daily bonus is ready");
            // The token raised by the push stub must be kept on the object that Boot.Install()
            // returns.
            Assert.Equal("token-7", Boot.Install().deviceToken);
            GameObject page = UIManager.ShowWindow(UIManager.UI_NotificationTopTips, false);
            Assert.Equal("Daily bonus is ready", page.GetComponentInChildren<Text>().text);
            Assert.Contains("/topics/alluser", FirebaseMessaging.Topics);
            // The expected topic is Application.identifier with its dots removed:
            // "com.standin.gameclient" becomes "comstandingameclient". The "/topics/android" topic
            // follows from the stub platform, which is always Android.
            Assert.Contains("/topics/comstandingameclient", FirebaseMessaging.Topics);
            Assert.Contains("/topics/android", FirebaseMessaging.Topics);
        }
    }

    [Fact]
    public void AnnouncementShowsInItsPage()
    {
        Scene.Clear();
        using (var server = new GameServerStandIn.GameServer { Announcement = "Maintenance at noon" })
        {
            // Points the client at this server's list URL, so the announcement text set on the
            // server is what Boot fetches and shows.
            Environment.SetEnvironmentVariable("SERVER_LIST_URL", server.ServerListUrl);
            Scene.Build<Boot>();
            Assert.True(EngineHost.RunUntil(() => UIManager.CurWindowState() == UIManager.UI_Announce, 5f));
            Assert.Equal("Maintenance at noon", UIManager.ShowWindow(UIManager.UI_Announce, false).GetComponentInChildren<Text>().text);
        }
    }

    [Fact]
    public void HuanpiImagesFollowTheGame()
    {
        Scene.Clear();
        Boot boot = Scene.Build<Boot>();
        Sprite[] texas = boot.GetHuanpiImgs("4");
        Sprite[] domino = boot.GetHuanpiImgs("5");
        // Game "4" has a chair sprite but no table1 sprite. Game "5" has table and vertical
        // background sprites but no chair sprite. Game "17" gets an all-null array.
        Assert.Equal("m_HuanpiChairTexas", texas[(int)Boot.HUANPI_IMG.chairImg].name);
        Assert.Null(texas[(int)Boot.HUANPI_IMG.table1Img]);
        Assert.Equal("m_HuanpiTableDomino7", domino[(int)Boot.HUANPI_IMG.table1Img].name);
        Assert.Equal("m_HuanpiBgDominoV", domino[(int)Boot.HUANPI_IMG.bgImgV].name);
        Assert.Null(domino[(int)Boot.HUANPI_IMG.chairImg]);
        Assert.All(boot.GetHuanpiImgs("17"), Assert.Null);
    }

    /// <summary>
    /// Clears the scene at the given screen size and adds a landscape scaler (1920x1080) and a
    /// portrait scaler (1080x1920), both matching at 0.5. It then boots and runs three frames so
    /// Boot can adjust them. The scalers exist before Boot is built.
    /// </summary>
    static (CanvasScaler landscape, CanvasScaler portrait) FitScreen(int width, int height)
    {
        Scene.Clear(width, height);
        var landscape = new GameObject("CanvasH").AddComponent<CanvasScaler>();
        landscape.referenceResolution = new Vector2(1920, 1080);
        landscape.matchWidthOrHeight = 0.5f;
        var portrait = new GameObject("CanvasV").AddComponent<CanvasScaler>();
        portrait.referenceResolution = new Vector2(1080, 1920);
        portrait.matchWidthOrHeight = 0.5f;
        Scene.Build<Boot>();
        EngineHost.RunFrames(3);
        return (landscape, portrait);
    }

    [Fact]
    public void ScreenFitSetsMatchOnWideAndTallScreens()
    {
        // At 2400x1080 the screen (2.22:1) is wider than 16:9, so the landscape scaler is expected
        // to match 1 and the portrait scaler 0. At 1080x2400 both scalers go to 0. At exactly
        // 1920x1080 the landscape scaler keeps 0.5.
        var wide = FitScreen(2400, 1080);
        Assert.Equal(1f, wide.landscape.matchWidthOrHeight);
        Assert.Equal(0f, wide.portrait.matchWidthOrHeight);
        var tall = FitScreen(1080, 2400);
        Assert.Equal(0f, tall.landscape.matchWidthOrHeight);
        Assert.Equal(0f, tall.portrait.matchWidthOrHeight);
        var usual = FitScreen(1920, 1080);
        Assert.Equal(0.5f, usual.landscape.matchWidthOrHeight);
    }
}
