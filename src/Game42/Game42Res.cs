using System;
using System.Collections.Generic;
using UnityEngine;

namespace LMGame
{
    /// <summary>
    /// A data table under Resources: a JSON object whose rows field holds the rows.
    /// </summary>
    [Serializable]
    public class Table<TRow>
    {
        public List<TRow> rows;
    }

    [Serializable]
    public class Sound_GapleItem
    {
        public string mSoundName;
    }

    [Serializable]
    public class Sound_Gaple : Table<Sound_GapleItem>
    {
    }

    [Serializable]
    public class Language_GapleItem
    {
        public int mID;
        public string enValue;
        public string thValue;
        public string inValue;
    }

    [Serializable]
    public class Language_Gaple : Table<Language_GapleItem>
    {
    }
}

/// <summary>
/// Loads the data tables: te loads a table from Resources, the following tf returns its rows.
/// </summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    private object _rows;

    /// <summary>Tables load at once from the client's Resources, whether or not the caller asks
    /// for loading in the background or from a download.</summary>
    public void te<TTable, TRow>(string tableName, bool async, bool fromDownload) where TTable : LMGame.Table<TRow>
    {
        TextAsset text = Resources.Load<TextAsset>(tableName);
        _rows = text == null ? new List<TRow>() : JsonUtility.FromJson<TTable>(text.text).rows;
    }

    public List<TRow> tf<TRow>()
    {
        return (List<TRow>)_rows;
    }
}

namespace Game42
{
    /// <summary>
    /// Gaple text keys; the value is the row's mID in Resources/Language_gaple.json.
    /// </summary>
    public enum o
    {
    }

    /// <summary>
    /// Gaple sounds; the value is the row number in Resources/GapleSound.json.
    /// </summary>
    public enum br
    {
        CLICK = 0,
        UICLOSE = 1,
        START_COUNTDOWN = 2,
        PLAYER_LAST5S = 3,
    }

    /// <summary>
    /// Gaple table modes.
    /// </summary>
    public enum eGameMode42
    {
        Normal,
        Fast,
    }

    internal static class Game42Common
    {
        /// <summary>The mode's three-letter code, e.g. Normal gives "NOR".</summary>
        internal static string GetGameMode3WStr(eGameMode42 mode)
        {
            return mode.ToString().Substring(0, 3).ToUpperInvariant();
        }
    }

    /// <summary>
    /// The Gaple table's root, with the members the table's pages call. It exists while the table
    /// is open, and loads the Gaple tables.
    /// </summary>
    public class UIGame42Root : MonoBehaviour
    {
        internal static UIGame42Root Instance { get; private set; }

        void Awake()
        {
            Instance = this;
            Game42LocManager.GetInstance().Init();
        }

        /// <summary>True when another player sits on the chair.</summary>
        internal bool IsChairHavePlayer(int chair)
        {
            return LobbyManager.GetInstance().IsChairTaken(chair);
        }
    }
}
