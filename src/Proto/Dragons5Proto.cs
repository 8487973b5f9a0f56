using System;

/// <summary>
/// The five-dragon slot's messages. They travel inside CS_GAME_MESSAGE / SC_GAME_MESSAGE under a
/// sub command: 1 spin, 5 turn over a dragon, 12 auto times, 14 gamble, 7 dragon choice, 20 pool
/// query; the server pushes 100 game info, 101 jackpot pools, 102 balance, 103 bet and 104 the
/// dragon choice.
/// </summary>
public class Dragons5Proto
{
    public const int SUB_GAME_START = 1;
    public const int SUB_TURNOVER_DRAGON = 5;
    public const int SUB_SELECT_DRAGON = 7;
    public const int SUB_SET_AUTO_TIMES = 12;
    public const int SUB_GAMBLE_SELECT = 14;
    public const int SUB_JACKPOT_POOL_QUERY = 20;
    public const int SUB_GAME_INFO = 100;
    public const int SUB_JACKPOT_POOL = 101;
    public const int SUB_REFRESH_BALANCE = 102;
    public const int SUB_CHANGE_BET = 103;
    public const int SUB_SMALLGAME_SELECT_DRAGON = 104;

    [Serializable]
    public class CS_GAME_MESSAGE
    {
        public string sessionKey;
        public int subCmd;
        public string body;
    }

    /// <summary>A reply to a request carries the server's sequence; a push carries 0.</summary>
    [Serializable]
    public class SC_GAME_MESSAGE
    {
        public int subCmd;
        public int sequence;
        public string body;
    }

    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int LineCount;
        public int iBet;
        public bool bIsAuto;
    }

    /// <summary>The spin's result: fifteen symbols, the win and the balance after it.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int[] symbols;
        public long totalWin;
        public long curJetton;
    }

    [Serializable]
    public class CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public int dragonSeqIndex;
        public int posX;
        public int posY;
    }

    [Serializable]
    public class CS_SUBS_SET_AUTO_TIMES
    {
    }

    [Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
    }

    [Serializable]
    public class CS_SUBS_SELECT_DRAGON
    {
        public int dragon;
    }

    /// <summary>What the player finds on entering: session, state, bet, balance, pools.</summary>
    [Serializable]
    public class SC_SUBS_GAME_INFO
    {
        public string sessionKey;
        public string sessionName;
        public bool bIsMyPlay;
        public Game17PlayerState playerState;
        public string gameInfo;
        public int bet;
        public long jetton;
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_UPDATE_JACKPOT_POOL
    {
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
    }

    [Serializable]
    public class SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public int posX;
        public int dragonSeqIndex;
        public int dragon;
        public long curJetton;
        public bool bAward;
        public int JackPotDragon;
        public long totalWin;
        public long jackPotScore;
        public bool bOpenGamble;
    }

    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }

    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public int SelectWildName;
        public int PayLineNum;
        public int rmaindSelectDragonTimes;
        public int iBet;
        public int curFreeTimes;
        public int curTotalFreeTimes;
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
        public bool bOpenGamble;
    }

    [Serializable]
    public class Gamble_Scene
    {
        public int[] cardColorHistory;
        public int haveShowCard;
        public long GambleAmount;
    }

    [Serializable]
    public class CommonGame_Show_Scene
    {
        public int remaindAutoTimes;
    }

    [Serializable]
    public class SmallGame_Show_Scene
    {
        public int curFreeTimes;
        public int curTotalFreeTimes;
        public long totalWin;
    }

    /// <summary>The dragons already turned over, by column.</summary>
    [Serializable]
    public class TurnOverDragon_Scene
    {
        public int[] posX;
        public int[] dragons;
    }
}

/// <summary>
/// Phases of the five-dragon slot.
/// </summary>
public enum Game17State
{
    enGameState_Init,
    enGameState_In_CommonGame,
    enGameState_In_SmallGame,
    enGameState_In_TURNOVER_DRAGON,
    enGameState_In_GAMBLE,
    enGameState_In_Select_Dragons,
}

/// <summary>
/// A player's state at the five-dragon slot; 0 is no state.
/// </summary>
public enum Game17PlayerState
{
    None = 0,
    enPlayerState_Init = 1,
    enPlayerState_Sit = 2,
    enPlayerState_Playing_CommonGame_Show = 3,
    enPlayerState_Playing_Small_Game_Show = 4,
    enPlayerState_TurnOver_Dragon = 5,
    enPlayerState_Gamble = 6,
    enPlayerState_OffLine = 7,
}

/// <summary>
/// The slot's timing and amounts.
/// </summary>
public static class Game17Config
{
    /// <summary>Seconds a reply may take, and between jackpot pool queries.</summary>
    public const float REPLY_TIMEOUT = 3f;

    /// <summary>A scaled amount as a whole number for display.</summary>
    public static long ToDisplayAmount(float value)
    {
        return (long)Math.Round(value);
    }
}
