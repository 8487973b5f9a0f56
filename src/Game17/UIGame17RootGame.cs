/*
 * Drives the slot round on the server side. Awake makes OnGameMessage the handler for game
 * messages. That handler parses the envelope, checks the sequence of replies and passes each body
 * to the step for its sub-command. A spin request from ProcessButtonClickFree opens a reply
 * window, and a checked reply closes it. The spin reply stores the win and rolls both reel sets,
 * but only the settling of m_ScrollWhirlScp shows the win and counts down free or auto spins,
 * setting _fAutoNextTime for the next spin. FreeGameTrigger and FreeGameWin frame the free games
 * with pauses of one and two seconds.
 */
using System.Collections;
using UnityEngine;
using static Dragons5Proto;

namespace Game17
{
    /// <summary>
    /// The state and server side of the five-dragon slot's root: its parts, the handling of the
    /// server's game messages, the phases, auto play and the free games.
    /// </summary>
    sealed partial class UIGame17Root
    {
        /// <summary>
        /// Every Awake overwrites this, so it refers to the root that woke last.
        /// </summary>
        private static UIGame17Root _instance;

        /// <summary>
        /// Each part has a V twin for the other layout. The shown code calls the plain parts it
        /// uses without a null check and calls the V part only when it is assigned, so the plain
        /// parts must be set in the scene.
        /// </summary>
        [SerializeField] UIGame17JackpotScp m_JackpotScp;
        [SerializeField] UIGame17JackpotScp m_JackpotScpV;
        [SerializeField] UIGame17GameButtonScp m_GameButtonScp;
        [SerializeField] UIGame17GameButtonScp m_GameButtonScpV;
        [SerializeField] UIGame17SpinButton m_SpinButton;
        [SerializeField] UIGame17SpinButton m_SpinButtonV;
        [SerializeField] UIGame17ScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField] UIGame17ScrollWhirlScp m_ScrollWhirlScpV;
        [SerializeField] UIGame17PlayerInfoScp m_PlayerInfoScp;
        [SerializeField] UIGame17GameTextScp m_GameTextScp;
        [SerializeField] UIGame17GambleScp m_GambleScp;
        [SerializeField] UIGame17SelectDragonPage m_SelectDragonPage;
        [SerializeField] UIGame17FrameAniScp m_FrameAniScp;
        [SerializeField] UIGame17FrameAniScp m_FrameAniScpV;
        [SerializeField] UIWhirlScp m_WhirlScp;
        [SerializeField] GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField] GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField] GameObject m_PlayerHaveFreeGameRoot;
        [SerializeField] GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField] GameObject m_ViewRootGo;
        [SerializeField] GameObject m_ViewRootGoV;

        /// <summary>The sequence of the last request, matched against the server's replies.</summary>
        int _iSequence;
        /// <summary>The session key, name and flag from the game info.</summary>
        string _sSessionKey = string.Empty;
        string _sSessionName = string.Empty;
        bool _bSessionFlag;

        bool _bIsAuto;
        bool _bIsAutoPasume;
        /// <summary>
        /// True only during the pause at the start of FreeGameTrigger(true); CantMove treats it as
        /// a running free game.
        /// </summary>
        bool _bIsFreeGameWill;
        bool _bIsJackpotWIll;
        bool _bIsMyPlayNow;
        int _iAutoTimes;
        /// <summary>
        /// Free spins left: taken from _iFreeGameAllowTimes when the free games begin, or from the
        /// scene on resume, and lowered by one as each free spin settles.
        /// </summary>
        int _iFreeTimes;
        int _iFreeGameAllowTimes;
        int _iSelectWildName;
        /// <summary>
        /// Bet per line in coins as a float: the server's bet divided by 10, so 25 arrives as 2.5
        /// and is sent back as 25.
        /// </summary>
        float _iBetCount = 1;
        /// <summary>
        /// The realtimeSinceStartup time set for the next automatic or free spin; it starts at -1.
        /// </summary>
        float _fAutoNextTime = -1;
        float _fUpdateJackpotPoolTime;
        long _lGambleAmount;
        /// <summary>
        /// Sum of the free spins' wins; reset when the free games begin and shown by FreeGameWin.
        /// </summary>
        long _lFreeGameTotalWin;
        /// <summary>
        /// Win of the last spin reply, held back while the reels turn and shown, or added to the
        /// free-game total, when they settle.
        /// </summary>
        long _lLastWin;
        string _sKnickReason = string.Empty;
        GameObject _gTuichuBox;

        Coroutine _freeGameTriggerCor;
        Coroutine _freeGameShowLianhuaCor;
        Coroutine _freeGameWinCor;
        Coroutine _gambleLeaveCor;
        Coroutine _jackpotTriggerCor;
        Coroutine _jackpotWinCor;

        void Awake()
        {
            _instance = this;
            // SetHandler keeps one handler per command id, so a later root's Awake takes game
            // messages away from this one.
            NetClient.SetHandler((int)Cmd.CMD_Sent.CMD_GAME_MESSAGE, OnGameMessage);
            if (m_WhirlScp != null)
            {
                m_WhirlScp.AddPicsClickEvent(ProcessWhirlModeChanged);
            }
        }

        /// <summary>
        /// Hands each game message of the server to its handler. A reply to a request is checked
        /// against the sequence first, and closes the reply window.
        /// </summary>
        private void OnGameMessage(string json)
        {
            // The envelope is parsed first; its body is itself a JSON string that each case parses
            // again into the type for its sub-command.
            SC_GAME_MESSAGE message = JsonUtility.FromJson<SC_GAME_MESSAGE>(json);
            // Only a non-zero sequence is checked; messages with sequence 0 skip the check and
            // leave the reply window as it is.
            if (message.sequence != 0)
            {
                // When the check returns true, the message is dropped unhandled and the reply
                // window stays open.
                if (ProcessSequenceCheck(message.sequence))
                {
                    return;
                }
                // A reply that passes the check closes the reply window by setting it to -1.
                _fLocalResendOrRecetStartTime = -1;
            }
            // A sub-command without a case is ignored without a log.
            switch (message.subCmd)
            {
                case SUB_GAME_INFO:
                    SC_SUBS_GAME_INFO info = JsonUtility.FromJson<SC_SUBS_GAME_INFO>(message.body);
                    _sSessionKey = info.sessionKey;
                    _sSessionName = info.sessionName;
                    _bSessionFlag = true;
                    StateMachine.ChangeState("CStateGame", true);
                    SetMyPlayNow(info.bIsMyPlay);
                    _iBetCount = info.bet / 10f;
                    m_GameTextScp.SetBet(_iBetCount, _iLineCount);
                    // For example, bet 25 gives 2.5 per line, and with 20 lines the total is 50.
                    // Convert.ToInt64 rounds to the nearest whole number, with halves going to
                    // even, so 0.5 per line on 9 lines (4.5) shows as 4.
                    m_GameTextScp.SetTotalBet(System.Convert.ToInt64(_iBetCount * _iLineCount));
                    m_PlayerInfoScp.SetJetton(info.jetton);
                    ProcessJackpotPoolChange(info.GrandScore, info.MajorScore, info.MinorScore, info.MiniScore, false);
                    ProcessGameInfo(info.playerState, info.gameInfo);
                    break;
                case SUB_GAME_START:
                    SC_SUBS_GAME_START spin = JsonUtility.FromJson<SC_SUBS_GAME_START>(message.body);
                    // The win is only stored here and the shown win is cleared; OnReelsSettled
                    // shows it once the reels stop.
                    _lLastWin = spin.totalWin;
                    m_PlayerInfoScp.SetJetton(spin.curJetton);
                    m_GameTextScp.ClearWin();
                    // Both reel sets roll the same symbols, but only the settling of
                    // m_ScrollWhirlScp is counted.
                    m_ScrollWhirlScp.Roll(spin.symbols);
                    if (m_ScrollWhirlScpV != null)
                    {
                        m_ScrollWhirlScpV.Roll(spin.symbols);
                    }
                    break;
                case SUB_TURNOVER_DRAGON:
                    ProcessJackpotThreeChange(JsonUtility.FromJson<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(message.body));
                    break;
                case SUB_SET_AUTO_TIMES:
                    ProcessButtonAutoGame(JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(message.body));
                    break;
                case SUB_GAMBLE_SELECT:
                    // The state is set to gamble before the scene is parsed, and ProcessGameState
                    // hides the dragon page on the way.
                    ProcessGameState(Game17State.enGameState_In_GAMBLE);
                    ProcessSC_GambleSceneFromGameInfo(message.body);
                    break;
                case SUB_JACKPOT_POOL:
                    ProcessJackpotPool(JsonUtility.FromJson<SC_SUBS_UPDATE_JACKPOT_POOL>(message.body));
                    break;
                case SUB_REFRESH_BALANCE:
                    ProcessDanTanScene(JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(message.body));
                    break;
                case SUB_CHANGE_BET:
                    ProcessChangeBet(JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(message.body));
                    break;
                case SUB_SMALLGAME_SELECT_DRAGON:
                    ProcessSmallGameSelectDragon(JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(message.body));
                    break;
            }
        }

        /// <summary>
        /// The reels have stopped: the win and the balance show, and auto play spins again while
        /// spins are left. The landscape reels speak for both layouts.
        /// </summary>
        internal void OnReelsSettled(UIGame17ScrollWhirlScp reels)
        {
            // The V reels settle from the same roll. Ignoring them keeps each spin from being
            // counted twice, which would use up two free or auto spins per roll.
            if (reels != m_ScrollWhirlScp)
            {
                return;
            }
            // A long divided by a float gives a float, so 12345 becomes 123.45 before
            // ToDisplayAmount.
            m_GameTextScp.SetWin(Game17Config.ToDisplayAmount(_lLastWin / GetAmountScale()));
            m_PlayerInfoScp.ShowBalance(true);
            // During free games each settle adds the win and uses up one spin. With 1 left, the
            // count drops to 0 and ProcessFreeGameWin runs instead of another spin being
            // scheduled. Auto play is not touched here.
            if (_curGameStatus == Game17State.enGameState_In_SmallGame)
            {
                _lFreeGameTotalWin += _lLastWin;
                _iFreeTimes--;
                if (_iFreeTimes > 0)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + 0.5f;
                }
                else
                {
                    ProcessFreeGameWin();
                }
                return;
            }
            if (_bIsAuto)
            {
                // The count drops by one per settled spin. _bIsAuto is read again afterwards, so
                // the next spin is scheduled only while auto play is still on.
                ProcessAutoButtonTimes(_iAutoTimes - 1);
                if (_bIsAuto)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + 0.5f;
                }
            }
            else
            {
                RestoreAutoButtons();
            }
        }

        /// <summary>True while the free games run, when the player may not leave.</summary>
        bool CantMove()
        {
            // Also true during the one-second pause of FreeGameTrigger, before the state has
            // turned to free games.
            return _bIsFreeGameWill || _iFreeTimes > 0;
        }

        /// <summary>True while the reels have not come to rest.</summary>
        internal bool IsCDTims()
        {
            // Without reels this is false, so nothing is held back; any reel state other than
            // Settlement counts as turning.
            return m_ScrollWhirlScp != null && m_ScrollWhirlScp.GetState() != UIGame17ScrollWhirlScp.ScrollState.Settlement;
        }

        /// <summary>Sets the auto spins left and shows them.</summary>
        void ProcessAutoButtonTimes(int autoTimes)
        {
            ProcessAutoInfo(autoTimes);
            m_GameButtonScp.SetAutoTimes(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTimes(_bIsAuto, _iAutoTimes, false);
            }
        }

        /// <summary>A free spin: no cost, same request as a spin.</summary>
        void ProcessButtonClickFree()
        {
            // No request is sent when it is not this player's turn or while the reels still turn.
            if (!_bIsMyPlayNow || IsCDTims())
            {
                return;
            }
            CS_SUBS_GAME_START start = new CS_SUBS_GAME_START();
            start.LineCount = _iLineCount;
            // Convert rounds to the nearest whole number, so a product such as 24.999998 still
            // sends 25, where a cast would send 24.
            start.iBet = System.Convert.ToInt32(_iBetCount * 10f);
            UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_GAME_START, JsonUtility.ToJson(start));
            IncreaseSequence();
            // The window ends REPLY_TIMEOUT seconds from now, in realtimeSinceStartup time.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Game17Config.REPLY_TIMEOUT;
        }

        /// <summary>Enters the auto state: the next auto spin comes at once, or after a pause.</summary>
        void ProcessFromAutoState1(bool now)
        {
            // A held spin button (LongStatus) also schedules a spin, even with auto play off;
            // otherwise nothing is scheduled.
            if (_bIsAuto || (m_SpinButton != null && m_SpinButton.GetStatus() == UIGame17SpinButton.ButtonStatus.LongStatus))
            {
                _fAutoNextTime = Time.realtimeSinceStartup + (now ? 0f : 0.5f);
            }
        }

        void ProcessGameState(Game17State state)
        {
            _curGameStatus = state;
            // Any state other than dragon selection hides the page; this method never shows it.
            if (m_SelectDragonPage != null && state != Game17State.enGameState_In_Select_Dragons)
            {
                m_SelectDragonPage.Hide();
            }
        }

        void ProcessJackpotPoolChange(long grand, long major, long minor, long mini, bool anim)
        {
            // Both layouts get the same four pools.
            m_JackpotScp.SetPools(grand, major, minor, mini);
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.SetPools(grand, major, minor, mini);
            }
        }

        void ProcessJackpotWin(long totalWin, long jackPotScore)
        {
            _bIsJackpotWIll = false;
            // The jackpot flag is cleared first, and totalWin is scaled like a spin win.
            m_GameTextScp.SetWin(Game17Config.ToDisplayAmount(totalWin / GetAmountScale()));
            m_PlayerInfoScp.ShowBalance(true);
        }

        void ProcessSmallGameShow(string szGameInfo)
        {
            SmallGame_Show_Scene scene = JsonUtility.FromJson<SmallGame_Show_Scene>(szGameInfo);
            // curFreeTimes counts spins already played: with 10 in all and 3 played, 7 are left.
            // Setting _fAutoNextTime to now resumes them at once.
            _iFreeTimes = scene.curTotalFreeTimes - scene.curFreeTimes;
            _lFreeGameTotalWin = scene.totalWin;
            m_GameTextScp.SetFreeTimes(scene.curFreeTimes, scene.curTotalFreeTimes);
            _fAutoNextTime = Time.realtimeSinceStartup;
        }

        void ProcessPlayer_TurnOverDragonSceneFromGameInfo(string szGameInfo)
        {
            TurnOverDragon_Scene scene = JsonUtility.FromJson<TurnOverDragon_Scene>(szGameInfo);
            // A null posX shows nothing. dragons is read at the same index, so it must be at least
            // as long as posX.
            for (int i = 0; scene.posX != null && i < scene.posX.Length; i++)
            {
                m_JackpotScp.ShowDragon(scene.posX[i], i, scene.dragons[i]);
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.ShowDragon(scene.posX[i], i, scene.dragons[i]);
                }
            }
        }

        /// <summary>Asks the server for the jackpot pools.</summary>
        void ProcessSpinForCheckJackpotResetPool()
        {
            // Nothing is sent before the game info has given a session key, and this request
            // raises no sequence and opens no reply window.
            if (!string.IsNullOrEmpty(_sSessionKey))
            {
                UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_JACKPOT_POOL_QUERY, string.Empty);
            }
        }

        /// <summary>Leaves the game after the player confirmed.</summary>
        void ProcessTuichu()
        {
            UIManager.HideWindow(UIManager.GetMessageBoxWindow());
            _gTuichuBox = null;
            ExitTheGame();
        }

        /// <summary>The dragon the player chose starts the free games.</summary>
        void ProcessFreeGameSelectDragon(int dragon)
        {
            CS_SUBS_SELECT_DRAGON select = new CS_SUBS_SELECT_DRAGON();
            select.dragon = dragon;
            UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_SELECT_DRAGON, JsonUtility.ToJson(select));
            // The free games start at once, without waiting for the server to answer the choice.
            StartFreeGameTrigger(true);
        }

        Game17State GetCurGameStatus()
        {
            return _curGameStatus;
        }

        void SetSelectWildName(int selectWildName)
        {
            _iSelectWildName = selectWildName;
        }

        /// <summary>The server's amounts are in hundredths of a coin.</summary>
        internal float GetAmountScale()
        {
            // Fixed at 100, so an amount of 150 shows as 1.5.
            return 100f;
        }

        /// <summary>After a turn of the screen the texts show again.</summary>
        void RefreshBetText()
        {
            m_GameTextScp.SetBet(_iBetCount, _iLineCount);
        }

        int GetSequence()
        {
            return _iSequence;
        }

        /// <summary>The free games begin: a pause, then the free spins run.</summary>
        IEnumerator FreeGameTrigger(bool trigger)
        {
            // With trigger false the flag stays false, so only _iFreeTimes keeps CantMove true
            // during the pause.
            _bIsFreeGameWill = trigger;
            // The spins are taken from the allowance and the total is reset before the pause, so
            // neither carries over from an earlier round.
            _iFreeTimes = _iFreeGameAllowTimes;
            _lFreeGameTotalWin = 0;
            yield return new WaitForSeconds(1f);
            // After one second the state turns to free games and the first free spin is due at
            // once.
            ProcessGameState(Game17State.enGameState_In_SmallGame);
            _bIsFreeGameWill = false;
            _fAutoNextTime = Time.realtimeSinceStartup;
        }

        /// <summary>The free games are over: their total shows, then the common game returns.</summary>
        IEnumerator FreeGameWin()
        {
            // The total shows for two seconds before ProcessBackToDragon runs.
            m_GameTextScp.SetWin(Game17Config.ToDisplayAmount(_lFreeGameTotalWin / GetAmountScale()));
            yield return new WaitForSeconds(2f);
            ProcessBackToDragon();
        }

        /// <summary>Auto play runs out of coins: it stops and says so.</summary>
        void StopAutoForCoinShortage()
        {
            // A count of 0 is written to the auto buttons before the tip shows.
            ProcessAutoButtonTimes(0);
            ShowTip(LocManager.GetInstance().GetText(Game17TextKey.KEY_GAME17_TIPS_COIN_SHORTAGE));
        }

        /// <summary>The back key asks to leave.</summary>
        void OnBackKey()
        {
            ProcessExitRequest();
        }

        void ShowTip(string tip)
        {
            ProcessOpenHintPage(tip);
        }
    }
}
