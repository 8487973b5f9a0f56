using UnityEngine;

namespace Poker7Proto
{
    /// <summary>
    /// The own player's part of a Seven Poker status: credit, bets of the round and cash.
    /// </summary>
    [System.Serializable]
    public class PlayerStatus
    {
        public long totalJetton;
        public int[] betLists;
        public long allPacketJetton;
    }

    /// <summary>
    /// A Seven Poker table status: the own player, the chip prizes and the round's state.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public PlayerStatus nowPlayer;
        public int[] bBet;
        public Game6State gameStatus;
    }

    /// <summary>
    /// A player's action at the Seven Poker table: bet, fold, coin (1 convert, 2 coin out), full,
    /// save, refresh or jackpot_end, with its count.
    /// </summary>
    [System.Serializable]
    public class CS_GAME6_OP
    {
        public string op;
        public int count;
    }
}

/// <summary>
/// States of a Seven Poker round.
/// </summary>
public enum Game6State
{
    enGameState_noStart,
    enGameState_sendCard_1,
    enGameState_waitBet_2,
    enGameState_sendCard_2,
    enGameState_waitBet_3,
    enGameState_sendCard_3,
    enGameState_waitBet_4,
    enGameState_sendCard_4,
    enGameState_waitCompareCard,
}

namespace Game6
{
    /// <summary>
    /// Timings (seconds) and tables of the Seven Poker panels.
    /// </summary>
    public static class UIGame6Config
    {
        public delegate void CountJumpDelegate();

        public const float TWEEN_PLAY_TIME = 1f;
        public const float TWEEN_JAPPY_TIME_ALL = 3f;
        public const int TWEEN_JAPPY_COUNT = 2;
        public const float TWEEN_FLASHING_TIME_TEXT = 0.3f;
        public const float TWEEN_JPTEXT_TIME = 0.5f;
        public const float TWEEN_FLASHING_TIME_IMG = 0.3f;
        public const float TWEEN_BUTTON_FLY_TIME = 0.6f;

        /// <summary>Jackpot base payout of each hand rank, 1 (ace pair) to 10 (royal flush).</summary>
        public static readonly int[] JAPPY_BASE_PAYOUT = { 0, 1, 2, 3, 5, 8, 10, 25, 50, 100, 250 };
    }

    /// <summary>
    /// The Seven Poker table's root, with the members its panels call. It keeps the server's game
    /// status, shows it in the score panel and sends the player's actions to the server.
    /// </summary>
    public class UIGame6Root : MonoBehaviour
    {
        public enum OpState
        {
            Player,
            Watcher,
        }

        private static UIGame6Root _instance;

        [SerializeField] UIGame6Chips mChips;

        private Poker7Proto.SC_SUBS_GAME_STATUS _status;

        void Awake()
        {
            _instance = this;
            NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_GAME6_STATUS, OnGameStatus);
        }

        public static UIGame6Root GetInstance()
        {
            return _instance;
        }

        public int[] GetJappyBasePayout()
        {
            return UIGame6Config.JAPPY_BASE_PAYOUT;
        }

        private void OnGameStatus(string json)
        {
            _status = JsonUtility.FromJson<Poker7Proto.SC_SUBS_GAME_STATUS>(json);
            mChips.SetChipsInfo(_status);
        }

        /// <summary>The jackpot roulette has finished.</summary>
        public void SendJackpotEnd()
        {
            Send("jackpot_end", 0);
        }

        /// <summary>Bets count chips; false when the credit does not hold them.</summary>
        public bool SendBet(int count)
        {
            return HasChips(count) && Send("bet", count);
        }

        /// <summary>Folds, paying count chips; false when the credit does not hold them.</summary>
        public bool SendFold(int count)
        {
            return HasChips(count) && Send("fold", count);
        }

        public void ShowTips(string text)
        {
            UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>().OpenTipsPage(text);
        }

        /// <summary>Coins: 1 converts coins into credit, 2 pays the credit out.</summary>
        public void SendCoin(int type)
        {
            Send("coin", type);
        }

        public void SendFull()
        {
            Send("full", 0);
        }

        public void SendSave()
        {
            Send("save", 0);
        }

        /// <summary>Asks for the status again; the reply refreshes the panel.</summary>
        public void SendRefresh()
        {
            Send("refresh", 0);
        }

        private bool HasChips(int count)
        {
            return _status != null && _status.nowPlayer.totalJetton >= count;
        }

        private bool Send(string op, int count)
        {
            Poker7Proto.CS_GAME6_OP body = new Poker7Proto.CS_GAME6_OP();
            body.op = op;
            body.count = count;
            return NetClient.Send((int)Cmd.CMD_Sent.CMD_GAME6_OP, body);
        }
    }
}
