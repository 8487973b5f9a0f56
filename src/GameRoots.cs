using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// The Texas table's root, with the members the shared pages call. It exists while the table is
/// open.
/// </summary>
public class UIGame4Root : MonoBehaviour
{
    private static UIGame4Root _instance;

    void Awake()
    {
        _instance = this;
    }

    public static UIGame4Root GetInstance()
    {
        return _instance;
    }

    /// <summary>True when another player sits on the chair.</summary>
    public bool CheckChairOut(int chair)
    {
        return LobbyManager.GetInstance().IsChairTaken(chair);
    }

    public void OpenTipPage(string text)
    {
        UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>().OpenTipsPage(text);
    }

    /// <summary>The table's big blind, from the room entered.</summary>
    public long GetLetBet()
    {
        return JsonUtility.FromJson<FixRoomTexasInfo>(LobbyManager.GetInstance().GetEnterRoomData().roomInfo.fixRoomPrivate).bigBlind;
    }

    /// <summary>True when a member of the room sits on the chair.</summary>
    public bool IsSetChair(int chair)
    {
        return LobbyManager.GetInstance().IsChairTaken(chair);
    }
}

/// <summary>
/// The Domino table's root, with the members the shared pages call. It exists while the table is
/// open; while a sit-down waits for the server's reply it shows the waiting mark.
/// </summary>
public class UIGame5Root : MonoBehaviour
{
    private static UIGame5Root _instance;

    [SerializeField] GameObject mWaitingSitdown;

    void Awake()
    {
        _instance = this;
        NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_ROOM_SITDOWN, OnSitdown);
    }

    public static UIGame5Root GetInstance()
    {
        return _instance;
    }

    /// <summary>True when another player sits on the chair.</summary>
    public bool CheckChairStatus(int chair)
    {
        return LobbyManager.GetInstance().IsChairTaken(chair);
    }

    public void OpenTipPage(string text)
    {
        UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>().OpenTipsPage(text);
    }

    public void ShowWaitingSitdown(bool show)
    {
        mWaitingSitdown.SetActive(show);
    }

    private void OnSitdown(string json)
    {
        ShowWaitingSitdown(false);
    }
}
