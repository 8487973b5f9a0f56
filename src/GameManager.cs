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
