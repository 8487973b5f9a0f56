using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One record of the bet history.
/// </summary>
public class HistoryData
{
    public bool isAdd;
    public string game;
    public string periode;
    public string type;
    public long amount;
    public long balance;
    public int roomId;
}

namespace Game7
{
    public enum ScenceStatus
    {
        LobbyScene,
        GameScene,
    }

    [System.Serializable]
    public class CS_GAME7_HISTORY_DETAIL
    {
        public int periode;
        public string type;
        public int roomId;
    }

    /// <summary>
    /// The Game7 table's root, with the members its data pages call.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        public static UIGame7Root Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        /// <summary>The game scene while the client is in a game, else the lobby.</summary>
        public ScenceStatus GetCurScenceStatus()
        {
            return StateMachine.curState == "CStateGame" ? ScenceStatus.GameScene : ScenceStatus.LobbyScene;
        }

        /// <summary>Asks the server for one history record's detail.</summary>
        public void SendHistoryDetail(int periode, string type, int roomId)
        {
            CS_GAME7_HISTORY_DETAIL body = new CS_GAME7_HISTORY_DETAIL();
            body.periode = periode;
            body.type = type;
            body.roomId = roomId;
            NetClient.Send((int)Cmd.CMD_Sent.CMD_GAME7_HISTORY_DETAIL, body);
        }

        /// <summary>Underlines a text (a line as wide as the text under it).</summary>
        public void AddXiahuaxian(Text text)
        {
            GameObject line = new GameObject("Xiahuaxian");
            line.transform.SetParent(text.transform, false);
            line.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(text.preferredWidth, 2);
            line.transform.localPosition = new Vector3(0, -text.preferredHeight / 2);
        }
    }

    /// <summary>
    /// A page of payouts (or limits): one amount per row.
    /// </summary>
    public class UIGame7DataPayout : UIGame7DataBase
    {
        [SerializeField] Text[] mValueTexts;

        /// <summary>data: the amounts, long[].</summary>
        public void SetData(object data)
        {
            long[] values = (long[])data;
            for (int i = 0; i < mValueTexts.Length; i++)
            {
                mValueTexts[i].text = i < values.Length ? TextUtility.FormatNumber(values[i]) : string.Empty;
            }
        }
    }

    /// <summary>
    /// A page of statistics: one count per row.
    /// </summary>
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField] Text[] mCountTexts;

        public void Init()
        {
            SetData(new int[0]);
        }

        /// <summary>data: the counts, int[]; rows past them read 0.</summary>
        public void SetData(object data)
        {
            int[] counts = (int[])data;
            for (int i = 0; i < mCountTexts.Length; i++)
            {
                mCountTexts[i].text = (i < counts.Length ? counts[i] : 0).ToString();
            }
        }
    }
}
