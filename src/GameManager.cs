using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IPData
{
    public string ip;
}

/// <summary>
/// The client config (Resources/config.json).
/// </summary>
[Serializable]
public class JosnConfigData
{
    public List<IPData> ip_data;
}

public class GameManager : LMMonoSingleton<GameManager>
{
    public enum enType_MessageType
    {
        enType_Tip,
    }

    /// <summary>The reason given when leaving a game; none is an empty one.</summary>
    public static string GetLeaveReason(string reason)
    {
        return reason ?? string.Empty;
    }

    /// <summary>Shows a message; a tip shows in the tips page.</summary>
    public static void ShowMessage(string text, enType_MessageType type, string title)
    {
        UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>().OpenTipsPage(text);
    }

    private JosnConfigData _config;

    public void Init()
    {
        TextAsset text = Resources.Load<TextAsset>("config");
        _config = JsonUtility.FromJson<JosnConfigData>(text.text);
    }

    public object GetConfigData()
    {
        return _config;
    }
}
