using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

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
/// Loads the data tables: LoadTable loads a table from Resources, the following GetRows returns its
/// rows.
/// </summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    private object _rows;

    /// <summary>Tables load at once from the client's Resources, whether or not the caller asks
    /// for loading in the background or from a download.</summary>
    public void LoadTable<TTable, TRow>(string tableName, bool async, bool fromDownload) where TTable : LMGame.Table<TRow>
    {
        TextAsset text = Resources.Load<TextAsset>(tableName);
        _rows = text == null ? new List<TRow>() : JsonUtility.FromJson<TTable>(text.text).rows;
    }

    public List<TRow> GetRows<TRow>()
    {
        return (List<TRow>)_rows;
    }
}

namespace Game42
{
    /// <summary>
    /// Gaple text keys; the value is the row's mID in Resources/Language_gaple.json.
    /// </summary>
    public enum Game42TextKey
    {
    }

    /// <summary>
    /// Gaple sounds; the value is the row number in Resources/GapleSound.json.
    /// </summary>
    public enum Game42SoundKey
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
    /// The Gaple table's root, with the members the table's pages and seats call. It exists while
    /// the table is open and loads the Gaple tables. The table has three places to put a tile
    /// (middle, left end, right end), each in the landscape and the portrait layout.
    /// </summary>
    public class UIGame42Root : MonoBehaviour
    {
        internal const int GLA_CANCEL_ROBOT = 2;

        [SerializeField] Image[] m_PutPointH;
        [SerializeField] Image[] m_PutPointV;
        [SerializeField] UIGame42Card m_TableCard;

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

        /// <summary>Sends a seat command (1 sits down, GLA_CANCEL_ROBOT) for a chair.</summary>
        internal void OnReqGLACMD(int cmd, int chairId)
        {
            GAPLEProto.CS_GAPLE_GLA body = new GAPLEProto.CS_GAPLE_GLA();
            body.cmd = cmd;
            body.chair = chairId;
            NetClient.Send((int)Cmd.CMD_Sent.CMD_GAPLE_GLA, body);
        }

        /// <summary>Ends the auto-play of the own seat.</summary>
        internal void UnLoadAnOrder()
        {
            OnReqGLACMD(GLA_CANCEL_ROBOT, -1);
        }

        /// <summary>Lights the place a dragged tile would go to; None lights none.</summary>
        internal void ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType type)
        {
            for (int i = 0; i < m_PutPointH.Length; i++)
            {
                Color color = i == (int)type - 1 ? Color.white : Color.gray;
                m_PutPointH[i].color = color;
                m_PutPointV[i].color = color;
            }
        }

        /// <summary>For each place a tile may go (middle, left, right) its landscape and portrait
        /// points; null where it may not go.</summary>
        internal Vector3[][] GetCanPutTableWorldPoint(GAPLEProto.cardPutInTable mid, GAPLEProto.cardPutInTable left, GAPLEProto.cardPutInTable right)
        {
            GAPLEProto.cardPutInTable[] puts = { mid, left, right };
            Vector3[][] points = new Vector3[3][];
            for (int i = 0; i < puts.Length; i++)
            {
                if (puts[i] != null)
                {
                    points[i] = new Vector3[] { m_PutPointH[i].transform.position, m_PutPointV[i].transform.position };
                }
            }
            return points;
        }

        /// <summary>Flies the played tile from where it was dropped to its place on the table.</summary>
        internal IEnumerator CardFlyToTable(UIGame42CardTable.t_EnTableCardForwardType type, int cardValue, Vector3 from, UIWhirlScp.t_EnForward forward)
        {
            Image[] points = forward == UIWhirlScp.t_EnForward.For180 ? m_PutPointH : m_PutPointV;
            m_TableCard.SetValue(cardValue);
            m_TableCard.Activate();
            m_TableCard.ShowFront();
            m_TableCard.SetWorldPosition(from);
            yield return m_TableCard.MoveTo(points[(int)type - 1].transform.position, 0.3f).WaitForCompletion();
        }

        /// <summary>Sends the play of a tile to a place on the table.</summary>
        internal void OnCardPutToTable(UIGame42CardTable.t_EnTableCardForwardType type, int cardValue, Vector3 pos)
        {
            ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.None);
            GAPLEProto.CS_GAPLE_PLAY body = new GAPLEProto.CS_GAPLE_PLAY();
            body.card = cardValue;
            body.side = (int)type;
            NetClient.Send((int)Cmd.CMD_Sent.CMD_GAPLE_PLAY, body);
        }

        internal void OnCardDragCancel()
        {
            ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.None);
        }
    }
}
