/*
 * Drives the slot game screen as a Unity component: it turns server player states and scene JSON
 * into game states and restored views, and sends the player's requests as JSON through
 * UIManager.SendGameMessage. Most requests are sent only while _bIsMyPlayNow is set, and the spin,
 * auto-times and turn-over senders then call IncreaseSequence. ProcessSequenceCheck compares that
 * local count with each sequence number from the server and forces a reconnect when they drift too
 * far apart. Update polls timers each frame: _fAutoNextTime starts the next auto or free spin, and
 * _fLocalResendOrRecetStartTime holds back auto spins while a reply is awaited. Most view changes
 * are applied to both the horizontal components and their V-suffixed vertical twins, with each
 * twin null-checked first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using static Dragons5Proto;

namespace Game17
{
    sealed partial class UIGame17Root : MonoBehaviour
    {
        /// <summary>
        /// Latest bOpenGamble flag from the server, copied in by ProcessJackpotThreeChange and
        /// ProcessSmallGameSelectDragon; it starts as true.
        /// </summary>
        bool _bOpenGamble = true;

        /// <summary>
        /// Fixed line count used in the spin cost check, in the start request, and in the bet and
        /// total-bet text.
        /// </summary>
        int _iLineCount = 30;
        /// <summary>
        /// Held as a float; GetRoomType widens it to double.
        /// </summary>
        float _roomType = 1;

        /// <summary>
        /// Read by Update and SetSpinButtonStatus to decide whether spins may start; the spin and
        /// auto paths act only in Init or CommonGame, and free spins only in SmallGame.
        /// </summary>
        Game17State _curGameStatus = Game17State.enGameState_Init;
        /// <summary>
        /// Last player state passed to ProcessGameInfo or ProcessPlayerGameInfo.
        /// </summary>
        Game17PlayerState _curPlayerStatus = Game17PlayerState.enPlayerState_Init;
        /// <summary>
        /// Reply deadline on the realtimeSinceStartup clock; -1 means no deadline is set. While it
        /// holds any other value, the auto-spin block in Update does not run.
        /// </summary>
        float _fLocalResendOrRecetStartTime = -1;

        int lineNume = 1;

        public UIGame17Root()
        {
        }

        /// <summary>
        /// Refreshes the jackpot and button state of whichever layout just became active, then runs
        /// RefreshBetText for both cases.
        /// </summary>
        private void ProcessWhirlModeChanged(UIWhirlScp.Direction mode)
        {
            if (mode == UIWhirlScp.Direction.Horizontal)
            {
                if (m_JackpotScp != null)
                {
                    m_JackpotScp.RefreshPools();
                }

                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.SetSoundOn(!SoundManager.GetInstance().IsSoundOff());
                }
            }
            else if (mode == UIWhirlScp.Direction.Vertical)
            {
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.RefreshPools();
                }

                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetSoundOn(!SoundManager.GetInstance().IsSoundOff());
                }
            }

            RefreshBetText();
        }

        /// <summary>
        /// Same refresh as ProcessWhirlModeChanged: pools and sound button of the chosen layout,
        /// then the bet text.
        /// </summary>
        private void ProcessFromPlayEventId(UIWhirlScp.Direction mode)
        {
            if (mode == UIWhirlScp.Direction.Horizontal)
            {
                if (m_JackpotScp != null)
                {
                    m_JackpotScp.RefreshPools();
                }

                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.SetSoundOn(!SoundManager.GetInstance().IsSoundOff());
                }

            }
            else if (mode == UIWhirlScp.Direction.Vertical)
            {
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.RefreshPools();
                }

                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetSoundOn(!SoundManager.GetInstance().IsSoundOff());
                }
            }

            RefreshBetText();
        }

        private void ProcessFromAutoState(bool bAuto)
        {
            // Clears the pause flag before the shared handler runs, so every caller of this method
            // resumes from an unpaused state.
            _bIsAutoPasume = false;
            ProcessFromAutoState1(bAuto);
        }

        /// <summary>
        /// Re-enables the auto controls on both layouts and redraws the stored count. If auto times
        /// remain, it resumes through ProcessFromAutoState, which clears the pause flag. If the
        /// spin button is held in LongStatus, it calls ProcessFromAutoState1 directly, leaving the
        /// pause flag as it is.
        /// </summary>
        internal void RestoreAutoButtons()
        {
            m_GameButtonScp.SetAutoEnable(true);
            m_GameButtonScp.SetAutoTimes(_bIsAuto, _iAutoTimes, false);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoEnable(true);
                m_GameButtonScpV.SetAutoTimes(_bIsAuto, _iAutoTimes, false);
            }

            if (_iAutoTimes > 0)
            {
                ProcessFromAutoState(false);
            }

            if (m_SpinButton != null && m_SpinButton.GetStatus() == UIGame17SpinButton.ButtonStatus.LongStatus)
            {
                ProcessFromAutoState1(false);
            }
        }

        /// <summary>
        /// Sends a default-constructed auto-times request only while this client is the one
        /// playing, then advances the local sequence so the next server sequence still passes
        /// ProcessSequenceCheck.
        /// </summary>
        internal void SendSetAutoTimes()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }

            CS_SUBS_SET_AUTO_TIMES cS_Balance_AUTO = new CS_SUBS_SET_AUTO_TIMES();

            var json = UnityEngine.JsonUtility.ToJson(cS_Balance_AUTO);
            UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_SET_AUTO_TIMES, json);

            IncreaseSequence();
        }

        /// <summary>
        /// Restores the screen from a player state plus its scene JSON. It does nothing if
        /// m_PlayerInfoScp is missing or destroyed, since Unity's bool conversion is false for
        /// both. Otherwise it records the state, switches the game state, and hands szGameInfo to
        /// the matching scene parser.
        /// </summary>
        void ProcessGameInfo(Game17PlayerState bPlayerState, string szGameInfo)
        {
            if (!m_PlayerInfoScp)
            {
                return;
            }

            _curPlayerStatus = bPlayerState;
            switch (bPlayerState)
            {
                // The enum's zero value must differ from Init, because C# rejects duplicate case
                // labels; both take the same path, clearing the balance and entering the common
                // game.
                case default(Game17PlayerState):
                case Game17PlayerState.enPlayerState_Init:
                    {
                        m_PlayerInfoScp.ClearBalance();
                        ProcessGameState(Game17State.enGameState_In_CommonGame);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Sit:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_CommonGame);
                        break;
                    }
                // Each playing state refreshes the balance first, then sets the game state before
                // the scene parser runs, so the parser works in the new state.
                case Game17PlayerState.enPlayerState_Playing_CommonGame_Show:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_CommonGame);
                        ProcessScCommonGameShow(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Playing_Small_Game_Show:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_SmallGame);
                        ProcessSmallGameShow(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_TurnOver_Dragon:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_TURNOVER_DRAGON);
                        ProcessPlayer_TurnOverDragonSceneFromGameInfo(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Gamble:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_GAMBLE);
                        ProcessSC_GambleSceneFromGameInfo(szGameInfo);
                        break;
                    }
                // OffLine clears the balance but leaves _curGameStatus unchanged.
                case Game17PlayerState.enPlayerState_OffLine:
                    {
                        m_PlayerInfoScp.ClearBalance();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets everything a mode switch could leave running. It stops the free-game,
        /// gamble-leave and jackpot coroutines, clears the win text, hides the gamble card, resets
        /// the dragons and reels on both layouts, and hides the dragon select page and frame
        /// animations. ProcessSmallGameSelectDragon and ProcessBackToDragon call it before changing
        /// the game state.
        /// </summary>
        void StopAllActionsWhenSwitch()
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            // Each handle is nulled after stopping, so the Start helpers below see no running
            // coroutine.
            _freeGameTriggerCor = null;

            if (_freeGameShowLianhuaCor != null)
            {
                StopCoroutine(_freeGameShowLianhuaCor);
            }
            _freeGameShowLianhuaCor = null;

            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = null;

            if (_gambleLeaveCor != null)
            {
                StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = null;
            if (m_GameTextScp != null)
            {
                m_GameTextScp.ClearWin();
            }

            if (m_GambleScp != null)
            {
                m_GambleScp.HideCard();
            }

            if (_jackpotTriggerCor != null)
            {
                StopCoroutine(_jackpotTriggerCor);
            }


            if (_jackpotWinCor != null)
            {
                StopCoroutine(_jackpotWinCor);
            }

            if (m_JackpotScp != null)
            {
                m_JackpotScp.ResetDragons();
            }

            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.ResetDragons();
            }


            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.ResetState();
            }

            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.ResetState();
            }
            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.Hide();
            }


            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Hide();
            }

            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Hide();
            }


        }

        /// <summary>
        /// Hides only the frame animations on both layouts, without touching reels or coroutines.
        /// </summary>
        internal void StopFrameAnimations()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Hide();
            }

            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Hide();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal string GetSessionName()
        {
            return _sSessionName;
        }

        /// <summary>
        /// Zero or negative counts turn auto off and store 0. For example, 10 sets _bIsAuto true
        /// and _iAutoTimes to 10, while -3 leaves auto off with 0 remaining.
        /// </summary>
        void ProcessAutoInfo(int autoTimes)
        {

            if (autoTimes <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = autoTimes;
                Debug.Log(GameConst.LogLine(4, "change auto bool to true" + _iAutoTimes));
            }
        }

        /// <summary>
        /// Button status changes take effect only in the common game; in any other state the call
        /// is ignored. Setting LongStatus also tries to start a spin at once, and that spin may
        /// still be refused by the checks in ProcessButtonClickLongStatus.
        /// </summary>
        internal void SetSpinButtonStatus(UIGame17SpinButton.ButtonStatus status)
        {
            if (_curGameStatus == Game17State.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetStatus(status);
                }

                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetStatus(status);
                }


                if (status == UIGame17SpinButton.ButtonStatus.LongStatus)
                {
                    ProcessButtonClickLongStatus();
                }
            }
        }

        /// <summary>
        /// Replaces the shown jetton with the balance message's allPacketJetton and redraws the
        /// balance.
        /// </summary>
        void ProcessDanTanScene(SC_SUBS_REFRESH_BALANCE balance)
        {
            m_PlayerInfoScp.SetJetton(balance.allPacketJetton);
            m_PlayerInfoScp.ShowBalance(false);
        }

        /// <summary>
        /// Moves one step through the reel sequence, based on the horizontal reel's state.
        /// Scrolling stops the reels, and ScrollEnd finishes them. Settlement hides the frame
        /// animations and then shows the result. The vertical reels follow the same step, so both
        /// layouts stay in step.
        /// </summary>
        internal void ProcessWhirlButton()
        {
            if (m_ScrollWhirlScp.GetState() == UIGame17ScrollWhirlScp.ScrollState.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScroll();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.StopScroll();
                }
            }
            else if (m_ScrollWhirlScp.GetState() == UIGame17ScrollWhirlScp.ScrollState.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.FinishScroll();

                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.FinishScroll();
                }
            }
            else if (m_ScrollWhirlScp.GetState() == UIGame17ScrollWhirlScp.ScrollState.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.Hide();
                }

                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.Hide();
                }


                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.ShowResult();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.ShowResult();
                }
            }
        }

        void ProcessJackpotPool(SC_SUBS_UPDATE_JACKPOT_POOL pool)
        {
            // Passes the four pool scores through with the flag set to true;
            // ProcessSmallGameSelectDragon passes false for the same call.
            ProcessJackpotPoolChange(pool.GrandScore, pool.MajorScore, pool.MinorScore, pool.MiniScore, true);
        }

        /// <summary>
        /// Sends the gamble-select request only while this client is playing.
        /// </summary>
        internal void SendGambleSelect()
        {
            if (_bIsMyPlayNow)
            {
                CS_SUBS_GAMBLE_SELECT cS_GAMBLE_CARD = new CS_SUBS_GAMBLE_SELECT();
                var json = UnityEngine.JsonUtility.ToJson(cS_GAMBLE_CARD);
                UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_GAMBLE_SELECT, json);
            }
        }

        /// <summary>
        /// Stops any earlier trigger coroutine first, so at most one FreeGameTrigger runs through
        /// this field. The stored handle lets StopAllActionsWhenSwitch cancel it.
        /// </summary>
        private void StartFreeGameTrigger(bool bTrigger)
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = StartCoroutine(FreeGameTrigger(bTrigger));
        }

        /// <summary>
        /// Returns false without sending when this client is not playing. Otherwise it sends the
        /// dragon index and column with posY fixed at 0, advances the sequence, and returns true.
        /// </summary>
        internal bool SendTurnOverDragon(int dragonSeqIndex, int posX)
        {
            if (!_bIsMyPlayNow)
            {
                return false;
            }

            CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON cS_TURNOVER_DRAGON = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON()
            {
                dragonSeqIndex = dragonSeqIndex,
                posX = posX,
                posY = 0
            };
            var json = UnityEngine.JsonUtility.ToJson(cS_TURNOVER_DRAGON);
            UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_TURNOVER_DRAGON, json);
            IncreaseSequence();
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal double GetRoomType()
        {
            return _roomType;
        }

        /// <summary>
        /// Adds one to the local sequence; for example, 7 becomes 8. The server's next sequence
        /// number is then expected in the range that ProcessSequenceCheck accepts.
        /// </summary>
        private void IncreaseSequence()
        {
            SetLocalSequence(GetSequence() + 1);
        }

        /// <summary>
        /// Shows the tips window with the message. If the window or its UITipsPage component is
        /// missing, nothing is shown and no error is raised.
        /// </summary>
        internal void ProcessOpenHintPage(string message)
        {
            GameObject gHintBox = UIManager.ShowWindow(UIManager.GetTipsWindow(), false);

            if (gHintBox != null)
            {
                UITipsPage uitipspage = gHintBox.GetComponent<UITipsPage>();
                if (uitipspage != null)
                {
                    uitipspage.OpenTipsPage(message, 1f);
                }

            }
        }

        /// <summary>
        /// Advances the reels one step, in the same way as ProcessWhirlButton: stop while
        /// scrolling, finish at scroll end, or hide the frame animations and show the result at
        /// settlement.
        /// </summary>
        internal void ProcessMaintenanceClosed()
        {
            if (m_ScrollWhirlScp.GetState() == UIGame17ScrollWhirlScp.ScrollState.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScroll();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.StopScroll();
                }
            }
            else if (m_ScrollWhirlScp.GetState() == UIGame17ScrollWhirlScp.ScrollState.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.FinishScroll();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.FinishScroll();
                }
            }
            else if (m_ScrollWhirlScp.GetState() == UIGame17ScrollWhirlScp.ScrollState.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.Hide();
                }

                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.Hide();
                }


                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.ShowResult();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.ShowResult();
                }
            }

        }

        /// <summary>
        /// Same state-to-scene mapping as ProcessGameInfo, recording the player state and restoring
        /// the matching scene.
        /// </summary>
        private void ProcessPlayerGameInfo(Game17PlayerState bPlayerState, string szGameInfo)
        {
            if (!m_PlayerInfoScp)
            {
                return;
            }
            _curPlayerStatus = bPlayerState;
            switch (bPlayerState)
            {
                case default(Game17PlayerState):
                case Game17PlayerState.enPlayerState_Init:
                    {
                        m_PlayerInfoScp.ClearBalance();
                        ProcessGameState(Game17State.enGameState_In_CommonGame);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Sit:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_CommonGame);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Playing_CommonGame_Show:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_CommonGame);
                        ProcessScCommonGameShow(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Playing_Small_Game_Show:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_SmallGame);
                        ProcessSmallGameShow(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_TurnOver_Dragon:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_TURNOVER_DRAGON);
                        ProcessPlayer_TurnOverDragonSceneFromGameInfo(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_Gamble:
                    {
                        m_PlayerInfoScp.RefreshBalance(false);
                        ProcessGameState(Game17State.enGameState_In_GAMBLE);
                        ProcessSC_GambleSceneFromGameInfo(szGameInfo);
                        break;
                    }
                case Game17PlayerState.enPlayerState_OffLine:
                    {
                        m_PlayerInfoScp.ClearBalance();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Per-frame polling. It starts the next auto, held or free spin once _fAutoNextTime
        /// passes, runs the jackpot pool check, clears the auto timer once a reply deadline passes,
        /// and maps Escape to OnBackKey.
        /// </summary>
        void Update()
        {
            // The auto timer uses unscaled realtimeSinceStartup, while the jackpot check below
            // uses scaled Time.time. A spin is also held back while IsCDTims() is true or a reply
            // deadline is set.
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.realtimeSinceStartup && !IsCDTims() && _fLocalResendOrRecetStartTime == -1)
            {
                if (_curGameStatus == Game17State.enGameState_In_CommonGame || _curGameStatus == Game17State.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        // The timer is cleared before the spin is requested, so the next frame
                        // does not send the request a second time.
                        _fAutoNextTime = -1;
                        ProcessAutoButtonTimes(_iAutoTimes);
                        ProcessButtonClickLongStatus();
                    }
                    else
                    {
                        if (m_SpinButton != null)
                        {
                            if (m_SpinButton.GetStatus() == UIGame17SpinButton.ButtonStatus.LongStatus)
                            {
                                _fAutoNextTime = -1;
                                ProcessButtonClickLongStatus();
                            }
                        }

                    }
                }
                else if (_curGameStatus == Game17State.enGameState_In_SmallGame)
                {
                    // In the free game, only a positive free-spin count triggers the next free
                    // spin.
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1;
                        ProcessButtonClickFree();
                    }
                }
            }

            // The jackpot pool check runs at most once per Game17Config.REPLY_TIMEOUT seconds of
            // scaled game time.
            if (_fUpdateJackpotPoolTime < Time.time)
            {
                ProcessSpinForCheckJackpotResetPool();
                _fUpdateJackpotPoolTime = Time.time + Game17Config.REPLY_TIMEOUT;
            }

            // This block clears only _fAutoNextTime and leaves _fLocalResendOrRecetStartTime
            // unchanged, so the auto block above stays off until that deadline is set back to -1.
            if (_fLocalResendOrRecetStartTime != -1 && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == Game17State.enGameState_In_CommonGame || _curGameStatus == Game17State.enGameState_Init)
                {
                    _fAutoNextTime = -1;
                }
                else if (_curGameStatus == Game17State.enGameState_In_SmallGame)
                {
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1;
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackKey();
            }

        }

        /// <summary>
        /// Parses the gamble scene JSON and fills the gamble panel with the history, the shown
        /// card, the amount and the two payouts. The raw unscaled amount goes to the player info
        /// panel and is stored in _lGambleAmount.
        /// </summary>
        void ProcessSC_GambleSceneFromGameInfo(string szGameInfo)
        {
            var gamble_scene = UnityEngine.JsonUtility.FromJson<Gamble_Scene>(szGameInfo);

            if (m_GambleScp != null)
            {
                m_GambleScp.SetHistory(gamble_scene.cardColorHistory);
                m_GambleScp.ShowCard(gamble_scene.haveShowCard);
                // The gamble amount is scaled down by GetAmountScale() before display; an amount of
                // 5000 with GetAmountScale() at 100 gives 50, then 200 and 100 for the two derived
                // fields below.
                var l_Count = Game17Config.ToDisplayAmount(gamble_scene.GambleAmount / GetAmountScale());
                m_GambleScp.SetAmount(l_Count);
                m_GambleScp.SetSuitPayout(l_Count * 4);
                m_GambleScp.SetColorPayout(l_Count * 2);
            }
            m_PlayerInfoScp.ShowGambleAmount(gamble_scene.GambleAmount);
            _lGambleAmount = gamble_scene.GambleAmount;

        }

        [System.Runtime.CompilerServices.SpecialName]
        internal string GetSessionKey()
        {
            return _sSessionKey;
        }

        /// <summary>
        /// Tries to start a spin and returns true only when the request was sent. It returns false
        /// when this client is not playing, during the cooldown, while a free game or jackpot is
        /// pending, or when the jetton cannot cover the cost.
        /// </summary>
        internal bool ProcessButtonClickLongStatus()
        {
            if (!_bIsMyPlayNow)
            {
                return false;
            }

            Debug.Log("send game start + " + IsCDTims());
            if (IsCDTims())
            {
                return false;
            }

            if (_bIsFreeGameWill)
            {
                return false;
            }

            if (_bIsJackpotWIll)
            {
                return false;
            }

            // Cost is bet × lines × GetAmountScale(); a bet of 2.5 on 30 lines with
            // GetAmountScale() at 100 needs 7500.
            if (!m_PlayerInfoScp.HasJetton(Convert.ToInt64(_iBetCount * _iLineCount * GetAmountScale())))
            {
                // A shortfall during auto play goes through StopAutoForCoinShortage; a manual spin
                // shows the coin shortage tip instead.
                if (_bIsAuto)
                {
                    StopAutoForCoinShortage();
                }
                else
                {
                    ShowTip(LocManager.GetInstance().GetText(Game17TextKey.KEY_GAME17_TIPS_COIN_SHORTAGE));
                }
                return false;
            }

            // iBet carries the bet times ten as an int, so 2.5 is sent as 25. ProcessChangeBet
            // divides by ten to reverse this.
            CS_SUBS_GAME_START cS_GAME_START = new CS_SUBS_GAME_START()
            {
                LineCount = _iLineCount,
                iBet = Convert.ToInt32(_iBetCount * 10f),
                bIsAuto = _bIsAuto
            };
            var json = UnityEngine.JsonUtility.ToJson(cS_GAME_START);
            UIManager.SendGameMessage(Cmd.CMD_Sent.CMD_GAME_MESSAGE, GetSessionKey(), SUB_GAME_START, json);
            IncreaseSequence();

            // A manual spin disables the auto buttons on both layouts; auto spins leave them as
            // they are.
            if (!_bIsAuto)
            {
                m_GameButtonScp.DisableAuto();

                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.DisableAuto();
                }
            }

            // Sets the reply deadline, which keeps Update from firing another auto spin until the
            // deadline is set back to -1.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Game17Config.REPLY_TIMEOUT;
            return true;
        }

        /// <summary>
        /// Clears _bIsFreeGameWill, so spins are no longer refused by that flag. It then restarts
        /// the FreeGameWin coroutine, replacing any earlier run.
        /// </summary>
        private void ProcessFreeGameWin()
        {
            Debug.Log("Free game win now");
            _bIsFreeGameWill = false;

            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = StartCoroutine(FreeGameWin());
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static UIGame17Root GetInstance()
        {
            // GetInstance and GetCurrent both return the same static _instance.
            return _instance;
        }

        /// <summary>
        /// x stays 0, z = ceil(range/size) and y = -ceil((random/size)*(1-size)). For example,
        /// range 10, random 8 and size 4 give z = ceil(2.5) = 3 and y = -ceil(2 × -3) = 6.
        /// </summary>
        Vector3 GetRandomPosition(float range, float random, float size)
        {
            Vector3 pos = Vector3.zero;
            pos.z = Mathf.CeilToInt(range / size);
            pos.y = -Mathf.CeilToInt((random / size) * (1 - size));
            return pos;
        }

        /// <summary>
        /// Confirming runs ProcessTuichu. Any other result hides the box and clears _gTuichuBox, so
        /// the next exit request opens a fresh box.
        /// </summary>
        private void PerformTuichu(MessageBoxResult bResult)
        {
            if (bResult == MessageBoxResult.OK)
            {
                ProcessTuichu();
            }
            else
            {
                UIManager.HideWindow(UIManager.GetMessageBoxWindow());
                _gTuichuBox = null;
            }
        }

        /// <summary>
        /// In the free game, exit is refused with a tip while CantMove() is true. Otherwise the
        /// request toggles the confirm box: a box that is already open is closed, and if none is
        /// open an OK/Cancel box is shown with PerformTuichu as its callback.
        /// </summary>
        internal void ProcessExitRequest()
        {
            if (CantMove() && GetCurGameStatus() == Game17State.enGameState_In_SmallGame)
            {
                ShowTip(LocManager.GetInstance().GetText(Game17TextKey.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }
            if (_gTuichuBox != null)
            {
                UIManager.HideWindow(UIManager.GetMessageBoxWindow());
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = UIManager.ShowWindow(UIManager.GetMessageBoxWindow(), false);
                UIMessageBoxPage UI_MessageBoxPage = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (UI_MessageBoxPage != null)
                {
                    UI_MessageBoxPage.ShowMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(CommonTextKey.KEY_NOTICE_TITLE),
                        LocManager.GetInstance().GetText(CommonTextKey.KEY_BACKPAGE_BACK_MAKESURE), PerformTuichu);

                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetSequence(int value)
        {
            // SetSequence and SetLocalSequence both write _iSequence.
            _iSequence = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetLocalSequence(int value)
        {
            _iSequence = value;
        }

        /// <summary>
        /// Accepts a server sequence equal to the local one or up to two ahead, then adopts it and
        /// returns false. For example, with local 5, the values 5, 6 and 7 pass, while 4 or 8 set
        /// the local sequence to -1, schedule a reconnect two seconds later, disconnect, and return
        /// true.
        /// </summary>
        private bool ProcessSequenceCheck(int sequence)
        {
            Debug.LogError("ISEQ:" + sequence + ":" + GetSequence());
            if (GetSequence() != sequence && GetSequence() != sequence - 1 && GetSequence() != sequence - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + sequence + ":" + GetSequence());
                SetLocalSequence(-1);

                NetClient.ReconnectAt(Time.realtimeSinceStartup + 2f);
                NetClient.Disconnect();

                return true;
            }
            SetLocalSequence(sequence);
            return false;
        }

        /// <summary>
        /// Applies a dragon turn-over result. It shows the revealed dragon on both layouts and sets
        /// the jetton. Then it either shows the award and starts the jackpot win, or just redraws
        /// the balance when there is no award. Last, it stores the server's gamble flag.
        /// </summary>
        void ProcessJackpotThreeChange(SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnOver)
        {
            m_JackpotScp.ShowDragon(turnOver.posX, turnOver.dragonSeqIndex, turnOver.dragon);//fix
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.ShowDragon(turnOver.posX, turnOver.dragonSeqIndex, turnOver.dragon);//vertical
            }


            m_PlayerInfoScp.SetJetton(turnOver.curJetton);

            if (turnOver.bAward)
            {
                m_JackpotScp.ShowAward(turnOver.JackPotDragon);

                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.ShowAward(turnOver.JackPotDragon);
                }
                ProcessJackpotWin(turnOver.totalWin, turnOver.jackPotScore);
                
            }
            else
            {
                m_PlayerInfoScp.ShowBalance(false);
            }

            _bOpenGamble = turnOver.bOpenGamble;
        }

        /// <summary>
        /// Switches the screen between player and viewer modes. The bet, free-game and play roots
        /// are shown for the player, and the view roots take the opposite state. The gamble
        /// selection and auto visibility follow the flag on both layouts.
        /// </summary>
        internal void SetMyPlayNow(bool bIsMyPlayNow)
        {
            _bIsMyPlayNow = bIsMyPlayNow;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetPlayerVisible(_bIsMyPlayNow);
            }

            if (m_PlayerHaveMainGameBetRoot != null)
            {
                m_PlayerHaveMainGameBetRoot.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveMainGameBetRootV != null)
            {
                m_PlayerHaveMainGameBetRootV.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveFreeGameRoot != null)
            {
                m_PlayerHaveFreeGameRoot.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveFreeGameRootV != null)
            {
                m_PlayerHaveFreeGameRootV.SetActive(_bIsMyPlayNow);
            }

            if (m_ViewRootGo != null)
            {
                m_ViewRootGo.SetActive(!_bIsMyPlayNow);
            }

            if (m_ViewRootGoV != null)
            {
                m_ViewRootGoV.SetActive(!_bIsMyPlayNow);
            }


            if (m_GambleScp != null)
            {
                m_GambleScp.SetSelectVisible(_bIsMyPlayNow);
            }

            if (m_GameButtonScp != null)
            {
                if (_bIsMyPlayNow)
                {
                    m_GameButtonScp.ShowPlayRoot();

                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.ShowPlayRoot();
                    }
                }
                else
                {
                    m_GameButtonScp.HidePlayRoot();

                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.HidePlayRoot();
                    }
                }

                // The horizontal auto visibility is set only when m_GameButtonScp exists, while
                // the vertical one is checked on its own.
                m_GameButtonScp.SetAutoVisible(_bIsMyPlayNow);
            }

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoVisible(_bIsMyPlayNow);
            }
        }

        /// <summary>
        /// Applies a bet change sent by the server. The raw bet is divided by ten, so 25 becomes
        /// 2.5, and with 30 lines the total-bet text shows Convert.ToInt64(75) = 75. The auto
        /// buttons are re-enabled after the change.
        /// </summary>
        private void ProcessChangeBet(SC_SUBS_BROAD_CHANGE_BET changeBet)
        {
            SoundManager.GetInstance().PlayAudioSource(LocManager.GetInstance().GetSoundName(Game17SoundKey.FIVEDRAGON_CREDIT_CHANGE));
            _iBetCount = changeBet.bet / 10f;
            m_GameTextScp.SetBet(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameButtonScp.EnableAuto();

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.EnableAuto();
            }
        }

        /// <summary>
        /// Acts only while the state machine is in CStateGame. It switches to CStateHome first and
        /// then tells the lobby, passing a leave reason mapped from _sKnickReason.
        /// </summary>
        void ExitTheGame()
        {
            if (StateMachine.curState == "CStateGame")
            {
                StateMachine.ChangeState("CStateHome", false);
                LobbyManager.GetInstance().SendLeaveGame(GameManager.GetLeaveReason(_sKnickReason));//向HOME Lobby发送离开
            }
        }

        /// <summary>
        /// Restores the common game from JSON. It applies the remaining auto count, resumes auto
        /// with the pause flag cleared, and shows the server's remaining count on both layouts.
        /// </summary>
        void ProcessScCommonGameShow(string szGameInfo)
        {
            var common_Scene = UnityEngine.JsonUtility.FromJson<CommonGame_Show_Scene>(szGameInfo);

            ProcessAutoButtonTimes(common_Scene.remaindAutoTimes);

            ProcessFromAutoState(false);
            m_GameButtonScp.SetAutoTimes(_bIsAuto, common_Scene.remaindAutoTimes, false);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTimes(_bIsAuto, common_Scene.remaindAutoTimes, false);
            }

        }

        /// <summary>
        /// Handles the server's auto-times reply. It applies the count, redraws and enables the
        /// auto buttons on both layouts, and then resumes auto through ProcessFromAutoState(true).
        /// </summary>
        private void ProcessButtonAutoGame(SC_SUBS_SET_AUTO_TIMES autoTimes)
        {
            ProcessAutoButtonTimes(autoTimes.autoTimes);

            m_GameButtonScp.SetAutoTimes(_bIsAuto, autoTimes.autoTimes, false);
            m_GameButtonScp.SetAutoEnable(true);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTimes(_bIsAuto, autoTimes.autoTimes, false);
                m_GameButtonScpV.SetAutoEnable(true);
            }

            ProcessFromAutoState(true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static UIGame17Root GetCurrent()
        {
            return _instance;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal float GetBetCount()
        {
            return _iBetCount;
        }

        /// <summary>
        /// Enters dragon selection: it resets running actions, switches state, and opens the select
        /// page with ProcessFreeGameSelectDragon as its callback. It then fills the pay lines,
        /// select times, bet (iBet/10), pools, free times and scaled total win, and stores the
        /// remaining select count and the gamble flag.
        /// </summary>
        void ProcessSmallGameSelectDragon(SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectDragon)
        {
            StopAllActionsWhenSwitch();
            ProcessGameState(Game17State.enGameState_In_Select_Dragons);

            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.Show(selectDragon.SelectWildName, ProcessFreeGameSelectDragon);
            }

            m_GameTextScp.SetPayLines(selectDragon.PayLineNum);
            m_GameTextScp.SetSelectTimes(selectDragon.rmaindSelectDragonTimes);
            m_GameTextScp.SetBet(selectDragon.iBet / 10f, _iLineCount);
            ProcessJackpotPoolChange(selectDragon.GrandScore, selectDragon.MajorScore, selectDragon.MinorScore, selectDragon.MiniScore, false);
            m_GameTextScp.SetFreeTimes(selectDragon.curFreeTimes, selectDragon.curTotalFreeTimes);
            // The total win is scaled by GetAmountScale() for display, as with the gamble amount.
            m_GameTextScp.SetWin(Game17Config.ToDisplayAmount(_lFreeGameTotalWin / GetAmountScale()));
            SetSelectWildName(selectDragon.SelectWildName);
            _iFreeGameAllowTimes = selectDragon.rmaindSelectDragonTimes;
            _bOpenGamble = selectDragon.bOpenGamble;
        }

        /// <summary>
        /// Resets running actions and returns to the common game.
        /// </summary>
        internal void ProcessBackToDragon()
        {
            StopAllActionsWhenSwitch();
            ProcessGameState(Game17State.enGameState_In_CommonGame);
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool GetSessionFlag()
        {
            return _bSessionFlag;
        }

    }
}
