using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Result of a message box.
/// </summary>
public enum MessageBoxResult
{
    OK,
    Cancel,
}

/// <summary>
/// Kinds of message box.
/// </summary>
public enum enMessageBoxType
{
    enMessageBoxType_OK,
    enMessageBoxType_OK_CACNEL,
}

/// <summary>
/// The window manager. A window is the prefab of its id under Resources; it is opened once, kept
/// by its id until it is closed, and the last one opened is the current window.
/// </summary>
public static class UIManager
{
    public const string UI_Net_Closed = "UINetClosedPage";
    public const string UI_NotificationTopTips = "NotificationTopTipsPage";
    public const string UI_Announce = "UIAnnouncementPage";
    public const string UINetworkPage = "UINetworkPage";
    public const string UIProfilePage = "UIProfilePage";
    public const string LEAVE_PANEL_UIJACKPOT = "UIJackpotPage";
    public const string PageUI42TakeCoinPage = "UIGame42TakeCoinPage";
    public const string UIGame42RulePage = "UIGame42RulePage";

    /// <summary>The Gaple profile page.</summary>
    public static string UIGame42ProfilePage = "UIGame42ProfilePage";

    /// <summary>The Gaple quick-seat page.</summary>
    public static string UIGame42QuickSeatPage = "UIGame42QuickSeatPage";

    /// <summary>The take-coin page.</summary>
    public static string GetTakeCoinWindow()
    {
        return "UITakeCoinPage";
    }

    /// <summary>The message box.</summary>
    public static string GetMessageBoxWindow()
    {
        return "UIMessageBoxPage";
    }

    /// <summary>Sends a game's sub-message (subCmd with its JSON body) for a session.</summary>
    public static bool SendGameMessage(Cmd.CMD_Sent cmd, string sessionKey, int subCmd, string json)
    {
        Dragons5Proto.CS_GAME_MESSAGE message = new Dragons5Proto.CS_GAME_MESSAGE();
        message.sessionKey = sessionKey;
        message.subCmd = subCmd;
        message.body = json;
        return NetClient.Send((int)cmd, message);
    }

    /// <summary>The tips page.</summary>
    public static string GetTipsWindow()
    {
        return "UITipsPage";
    }

    private static readonly List<KeyValuePair<string, GameObject>> _windows = new List<KeyValuePair<string, GameObject>>();

    /// <summary>Shows the window of that id, opening it first if it is not open. Windows load at
    /// once, whether or not the caller asks for loading in the background.</summary>
    public static GameObject ShowWindow(string id, bool async)
    {
        return Open(id, id);
    }

    private static GameObject Open(string id, string path)
    {
        _windows.RemoveAll(w => w.Value == null);
        KeyValuePair<string, GameObject> open = _windows.Find(w => w.Key == id);
        if (open.Value != null)
        {
            open.Value.SetActive(true);
            return open.Value;
        }
        GameObject window = Object.Instantiate(Resources.Load<GameObject>(path));
        window.name = id;
        _windows.Add(new KeyValuePair<string, GameObject>(id, window));
        return window;
    }

    /// <summary>Shows the window of that id from a game's folder of Resources.</summary>
    public static GameObject ShowGameWindow(string id, string gameFolder)
    {
        return Open(id, gameFolder + "/" + id);
    }

    public static void HideWindow(string id)
    {
        foreach (KeyValuePair<string, GameObject> w in _windows.FindAll(w => w.Key == id))
        {
            ClosePage(w.Value);
        }
    }

    public static void ClosePage(GameObject window)
    {
        _windows.RemoveAll(w => w.Value == window);
        if (window != null)
        {
            Object.Destroy(window);
        }
    }

    /// <summary>The bank page in its vertical layout.</summary>
    public static string GetBankPageName()
    {
        return "UIBankPageForVertical";
    }

    /// <summary>The bank page of the live build.</summary>
    public static string GetLiveBankPageName()
    {
        return "UIBankGartaroPage";
    }

    /// <summary>The avatar of that index.</summary>
    public static Sprite GetHeadIcon(int index)
    {
        return Resources.Load<Sprite>("HeadIcon/head_" + index);
    }

    /// <summary>Leaves a lobby panel: closes it and returns to the lobby menu beneath.</summary>
    public static void goBackMenu(string panel)
    {
        HideWindow(panel);
    }

    public static string CurWindowState()
    {
        _windows.RemoveAll(w => w.Value == null);
        return _windows.Count == 0 ? null : _windows[_windows.Count - 1].Key;
    }
}

/// <summary>
/// Prefab paths of the pages the game pages open.
/// </summary>
public static class COpenPage
{
    public const string NORMAL_PAGE_BANKPAGE_PREFAB_PATH = "UIBankPageForVertical";
}
