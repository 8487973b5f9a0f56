/*
 * Drives one seat at the game table. It holds the seat's ChairStatus and a few local flags, and
 * pushes that state into paired horizontal and vertical child views (seat UI, hand cards, lack
 * display, talk bubble), so most updates go to whichever orientation is assigned. Data comes in
 * through the UpdateSp* methods and the setters, and RefreshPlayerMainUI rebuilds the visuals: it
 * first runs ResetPlayerMainUI and then reapplies the stored state, so flags kept in _data or in
 * fields survive a refresh. For the local player's seat, _cardDisplayLst holds the hand in
 * on-screen order, and the drag callbacks, RemoveCard and the card flight and flip animations
 * index into it. DOTween drives the turn countdown, card flights and chip flights, and
 * KillPlayerCountDown stops all three.
 */
using System.Collections;
using System.Collections.Generic;

using System.Linq;

using DG.Tweening;
using GAPLEProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    //UIGame42Player是單一玩家的UI控制，以及牌桌上以外玩家也是透過這個node控制
    internal class UIGame42Player : MonoBehaviour
    {
        #region Field

        /// <summary>
        /// Each child script exists once per screen orientation; every call below null-checks each
        /// one, so a prefab may assign only one layout.
        /// </summary>
        [Space(10)]
        [Header("Child Script Horizontal")]
        [SerializeField] private UIGame42PlayerUI m_UIScpH;

        [SerializeField] private UIGame42PlayerCard m_CardScpH;

        [SerializeField] private UIGame42PlayerLack m_LackScpH;

        [SerializeField] private UIGame42PlayerTalk m_TalkScpH;
        [Header("Child Script Vertical")]
        [SerializeField] private UIGame42PlayerUI m_UIScpV;

        [SerializeField] private UIGame42PlayerCard m_CardScpV;

        [SerializeField] private UIGame42PlayerLack m_LackScpV;

        [SerializeField] private UIGame42PlayerTalk m_TalkScpV;

        /// <summary>
        /// Active turn countdown tween, replaced by each PlayerCountdown call and cleared by
        /// KillPlayerCountDown.
        /// </summary>
        [Space(10)] private DG.Tweening.Tweener _countdownTw;
        /// <summary>
        /// Chip flight sequence; it is non-null only while a flight runs, which is what
        /// WaitFlyChips tests.
        /// </summary>
        private DG.Tweening.Sequence _flychipsSeq;

        /// <summary>
        /// Seat state. Most members write into it or replace it, and RefreshPlayerMainUI reads it
        /// back to redraw the seat.
        /// </summary>
        private GAPLEProto.ChairStatus _data;
        /// <summary>
        /// Parsed from RoomMember.icon. It is set to 0 on reset, to -1 when the player goes
        /// offline, and to 0 when parsing fails.
        /// </summary>
        private int _headIcon;
        private bool _isMySeat;
        /// <summary>
        /// Kept so ResetPlayerMainUI can reapply the bot marker after a refresh.
        /// </summary>
        private bool _isRobot;
        /// <summary>
        /// Tweens added by FlyCardObj. FlyCard kills them before a new flight, but the list is
        /// emptied only in KillPlayerCountDown.
        /// </summary>
        private List<DG.Tweening.Tweener> _flycardTwLst = new List<DG.Tweening.Tweener>();

        /// <summary>
        /// Kept so ResetPlayerMainUI can redraw the D marker; set by SetIsD and cleared by
        /// ResetSeatData and ResetRound.
        /// </summary>
        private bool _isD;
        /// <summary>
        /// The local player's hand in display order. It can differ from _data.holeCards after a
        /// drag, and card indexes sent to the card scripts refer to this order.
        /// </summary>
        private List<int> _cardDisplayLst = new List<int>();

        #endregion Field

        #region Property

        /// <summary>
        /// 取得chair id
        /// </summary>
        internal int ChairID
        {
            // Returns -1 when no seat data has been assigned yet.
            get
            {
                if (_data == null)
                    return -1;
                return _data.charId;
            }
        }

        internal string PlayerId
        {
            get
            {
                if (_data == null)
                    return string.Empty;
                return _data.playerid;
            }
        }

        internal string NickName
        {
            get
            {
                if (_data == null)
                    return string.Empty;
                return _data.playerNickName;
            }
        }

        internal bool IsSet
        {
            get
            {
                if (_data == null)
                    return false;
                return _data.bIsSet;
            }
        }

        internal bool IsPlaying
        {
            get
            {
                if (_data == null)
                    return false;
                return _data.isPlaying;
            }
        }

        internal bool IsMySeat
        {
            get
            {
                return _isMySeat;
            }
        }

        internal bool IsD
        {
            get
            {
                return _isD;
            }
        }

        internal int HeadIcon
        {
            get
            {
                return _headIcon;
            }
        }

        #endregion Property

        /// <summary>
        /// 重置座位資料
        /// </summary>
        internal void ResetSeatData()
        {
            // A fresh ChairStatus replaces the reference instead of clearing fields, so a
            // ChairStatus passed in earlier by UpdateSpPlayerData is left unchanged.
            _data = new GAPLEProto.ChairStatus();
            _headIcon = 0;
            _isMySeat = false;
            _isD = false;
            // Hides the sit-down root directly rather than through RefreshPlayerMainUI, so the
            // rest of the seat UI keeps whatever it showed before.
            if (m_UIScpH != null)
                m_UIScpH.SetSitdownRootShowOrHide(false);
            if (m_UIScpV != null)
                m_UIScpV.SetSitdownRootShowOrHide(false);
        }

        /// <summary>
        /// 顯示玩家手牌
        /// </summary>
        /// <param name="isShow"></param>
        internal void ShowPlayerCard(bool isShow)
        {
            if (m_CardScpH != null)
                m_CardScpH.ShowPlayerCard(isShow);
            if (m_CardScpV != null)
                m_CardScpV.ShowPlayerCard(isShow);
        }

        /// <summary>
        /// 顯示換牌指示
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="chgcardCount"></param>
        /// <param name="previewNum"></param>
        internal void ShowChgHint(bool isShow, int chgcardCount, int previewNum)
        {
            // The change hint is only for the local player, so other seats ignore the call,
            // including UpdateSpBasePlayerData's hide request.
            if (!_isMySeat)
            {
                return;
            }
            if (m_CardScpH != null)
                m_CardScpH.ShowChgHint(isShow, chgcardCount, previewNum);
            if (m_CardScpV != null)
                m_CardScpV.ShowChgHint(isShow, chgcardCount, previewNum);
        }

        /// <summary>
        /// 停止倒數
        /// </summary>
        internal void GameOpenCardStop()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.SetWaitTime(0, 0);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.SetWaitTime(0, 0);
            }
        }

        /// <summary>
        /// 更新沒有的骰
        /// </summary>
        /// <param name="notHaveDice"></param>
        internal void GameOpenCardRes(int[] notHaveDice)
        {
            // The array is also stored in _data so the next RefreshPlayerMainUI redraws the same
            // lack display.
            if (m_LackScpH != null)
                m_LackScpH.RefreshSpOverData(notHaveDice);
            if (m_LackScpV != null)
                m_LackScpV.RefreshSpOverData(notHaveDice);
            _data.notHaveDice = notHaveDice;
        }

        /// <summary>
        /// 顯示BOT
        /// </summary>
        /// <param name="isBot"></param>
        internal void ShowBot(bool isBot)
        {
            // Stored so that ResetPlayerMainUI shows the same bot state after a refresh.
            _isRobot = isBot;
            if (m_UIScpH != null)
                m_UIScpH.ShowRobot(isBot, _isMySeat);
            if (m_UIScpV != null)
                m_UIScpV.ShowRobot(isBot, _isMySeat);
        }

        //取得玩家卡片終點，橫向於0，直向於1
        internal Transform[] GetCardEndPos()
        {
            // Index 0 is the horizontal target and 1 the vertical, the same layout that FlyCard
            // and FlyChips read endPos in; a slot stays null when its layout is missing.
            var result = new Transform[2];
            if (m_UIScpH != null)
            {
                result[0] = m_UIScpH.GetPlayerTansRtf();
            }
            else
            {
                result[0] = null;
            }

            if (m_UIScpV != null)
            {
                result[1] = m_UIScpV.GetPlayerTansRtf();
            }
            else
            {
                result[1] = null;
            }
            return result;
        }

        /// <summary>
        /// 斷線離線
        /// </summary>
        internal void PlayerOffline()
        {
            // Clears the seat fields one by one and keeps the same ChairStatus object, so charId
            // is untouched and the seat stays bound to its chair.
            _data.bIsSet = false;
            _data.playerid = string.Empty;
            _data.playerNickName = string.Empty;
            _data.totalJetton = 0;
            _data.allPacketJetton = 0;
            _data.cardCount = 0;
            _data.isPlaying = false;
            _data.holeCards = new int[0];
            _data.notHaveDice = new int[0];
            _data.playerAction = TPBetState.enTPBetState_WAIT;
            _data.willLobby = false;
            _data.willStandUp = false;

            // -1 marks an offline seat, unlike the 0 that ResetSeatData uses.
            _headIcon = -1;
            _isMySeat = false;
            // Also resets _isRobot, because ShowBot stores the flag it is given.
            ShowBot(false);
            if (m_UIScpH != null)
                m_UIScpH.SetSitdownRootShowOrHide(false);
            if (m_UIScpV != null)
                m_UIScpV.SetSitdownRootShowOrHide(false);
        }

        /// <summary>
        /// 初始化設置
        /// </summary>
        private void Start()
        {
            if (m_UIScpH != null)
            {
                // The lambda reads _headIcon and _data when the button is clicked, so the profile
                // page shows the values current at that time, not at Start.
                m_UIScpH.onHeadBtnClick += () =>
                {
                    UIGame42ProfilePage.Show(_headIcon, _data.playerNickName, _data.totalJetton, _data.allPacketJetton,
                        _isMySeat);
                };
                m_UIScpH.onNoSeatBtnClick += () =>
                {
                    // ChairID is read at click time, so the request names the seat's chair as it
                    // is when the button is pressed.
                    UIGame42Root.Instance.OnReqGLACMD(1, ChairID);
                };
            }

            if (m_UIScpV != null)
            {
                m_UIScpV.onHeadBtnClick += () =>
                {
                    UIGame42ProfilePage.Show(_headIcon, _data.playerNickName, _data.totalJetton, _data.allPacketJetton,
                        _isMySeat);
                };
                m_UIScpV.onNoSeatBtnClick += () =>
                {
                    UIGame42Root.Instance.OnReqGLACMD(1, ChairID);
                };
            }

            //卡牌初始化
            if (m_CardScpH != null)
            {
                // Each card script is told its orientation before the drag callback is attached.
                m_CardScpH.Init(UIWhirlScp.Direction.Horizontal);
                // After a drag the card script reports the new card order. Clearing the list first
                // makes SyncCardDisplayList always take that order: a non-empty array then differs
                // in length from the empty list and is copied as is.
                m_CardScpH.onDragEndCardSync += sendCardUp =>
                {
                    _cardDisplayLst.Clear();
                    UpdatePlayerCardData(sendCardUp);
                    RefreshCard();
                    // Both orientations are reset, not only the dragged one, so the two views stay
                    // aligned after the reorder.
                    if (m_CardScpH != null)
                        m_CardScpH.ProtectedResetAllCardStandLookPos();
                    if (m_CardScpV != null)
                        m_CardScpV.ProtectedResetAllCardStandLookPos();
                };
            }

            if (m_CardScpV != null)
            {
                m_CardScpV.Init(UIWhirlScp.Direction.Vertical);
                m_CardScpV.onDragEndCardSync += sendCardUp =>
                {
                    _cardDisplayLst.Clear();
                    UpdatePlayerCardData(sendCardUp);
                    RefreshCard();
                    if (m_CardScpH != null)
                        m_CardScpH.ProtectedResetAllCardStandLookPos();
                    if (m_CardScpV != null)
                        m_CardScpV.ProtectedResetAllCardStandLookPos();
                };
            }
        }

        /// <summary>
        /// cardCount follows the array length only when an array is given; holeCards is assigned
        /// either way.
        /// </summary>
        private void UpdatePlayerCardData(int[] cardUp)
        {
            if (cardUp != null)
            {
                _data.cardCount = cardUp.Length;
            }
            _data.holeCards = cardUp;
        }

        /// <summary>
        /// 依方向更新版面
        /// </summary>
        /// <param name="direction"></param>
        internal void RefreshLayout(UIWhirlScp.Direction direction)
        {
            // Only the view matching the requested orientation is relaid out; the other keeps its
            // layout.
            if (m_UIScpH != null && direction == UIWhirlScp.Direction.Horizontal)
                m_UIScpH.RefreshLayout();
            if (m_UIScpV != null && direction == UIWhirlScp.Direction.Vertical)
                m_UIScpV.RefreshLayout();
        }

        internal void ShowOpenOtherCard(bool isShow)
        {
            if (m_UIScpH != null)
                m_UIScpH.ShowOpenOtherCard(isShow);
            if (m_UIScpV != null)
                m_UIScpV.ShowOpenOtherCard(isShow);
        }

        internal void SetWillLobby(bool willLobby)
        {
            // Stored in _data as well, so ResetPlayerMainUI shows the same flag after a refresh;
            // SetWillStandUp does the same.
            _data.willLobby = willLobby;
            if (m_UIScpH != null)
                m_UIScpH.SetWillLobby(willLobby);
            if (m_UIScpV != null)
                m_UIScpV.SetWillLobby(willLobby);
        }

        internal void SetWillStandUp(bool willStandUp)
        {
            _data.willStandUp = willStandUp;
            if (m_UIScpH != null)
                m_UIScpH.WillStandup(willStandUp);
            if (m_UIScpV != null)
                m_UIScpV.WillStandup(willStandUp);
        }

        internal void ShowSeatNumber(int seatNo)
        {
            if (m_UIScpH != null)
                m_UIScpH.UpdateSeatNum(seatNo);
            if (m_UIScpV != null)
                m_UIScpV.UpdateSeatNum(seatNo);
        }

        /// <summary>
        /// Only enables; ResetPlayerMainUI is where the buttons are disabled again.
        /// </summary>
        internal void EnableButton()
        {
            if (m_UIScpH != null)
                m_UIScpH.EnableButton(true);
            if (m_UIScpV != null)
                m_UIScpV.EnableButton(true);
        }

        internal void ShowWinJetton(long jetton)
        {
            if (m_UIScpH != null)
                m_UIScpH.SetWinChips(jetton);
            if (m_UIScpV != null)
                m_UIScpV.SetWinChips(jetton);
        }

        internal void UpdatePlayerJetton(long totalJetton, bool isAnim)
        {
            if (m_UIScpH != null)
                m_UIScpH.SetChipsTxt(totalJetton, isAnim);
            if (m_UIScpV != null)
                m_UIScpV.SetChipsTxt(totalJetton, isAnim);
            // Also kept in _data so the profile page opened from the head button shows the new
            // total.
            _data.totalJetton = totalJetton;
        }

        internal void SetIsD(bool isD)
        {
            // Stored so that ResetPlayerMainUI redraws the same marker.
            _isD = isD;
            if (m_UIScpH != null)
                m_UIScpH.ShowDRoot(isD);
            if (m_UIScpV != null)
                m_UIScpV.ShowDRoot(isD);
        }

        /// <summary>
        /// Updates the count display and _data, but not the hand list itself.
        /// </summary>
        internal void SetCardCount(int cardCount)
        {
            if (m_CardScpH != null)
                m_CardScpH._HandCardCount(cardCount);
            if (m_CardScpV != null)
                m_CardScpV._HandCardCount(cardCount);
            _data.cardCount = cardCount;
        }

        internal void ShowTalk(bool isShow, string msg)
        {
            if (m_TalkScpH != null)
                m_TalkScpH.ShowBubbleUpTalk(isShow, msg, UIGame42ResHelper.Instance.GetEmojSprites());
            if (m_TalkScpV != null)
                m_TalkScpV.ShowBubbleUpTalk(isShow, msg, UIGame42ResHelper.Instance.GetEmojSprites());
        }

        internal void ResetCardWhirl(UIWhirlScp.Direction direction)
        {
            // Picks one card script by orientation instead of updating both.
            if (direction == UIWhirlScp.Direction.Horizontal)
                m_CardScpH.ForwardCardOutLook();
            else
                m_CardScpV.ForwardCardOutLook();
        }

        /// <summary>
        /// 更新手牌
        /// </summary>
        /// <param name="holeCards"></param>
        internal void UpdateHoleCards(int[] holeCards)
        {
            // For other seats RefreshCard returns at once, so only _data changes; the visible hand
            // changes only for the local player's seat.
            UpdatePlayerCardData(holeCards);
            RefreshCard();
        }

        /// <summary>
        /// 清空手牌
        /// </summary>
        internal void ClearHandCard()
        {
            // Only the views are emptied; _cardDisplayLst and _data.holeCards are left as they
            // are.
            var empty = new int[0];
            if (m_CardScpH != null)
                m_CardScpH.SetHandCard(empty);
            if (m_CardScpV != null)
                m_CardScpV.SetHandCard(empty);
        }

        /// <summary>
        /// 顯示座位
        /// </summary>
        internal void ShowPlayerSeat()
        {
            // Toggles only the seat UI objects; card, lack and talk views are left unchanged.
            if (m_UIScpH != null)
            {
                m_UIScpH.gameObject.SetActive(true);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 顯示空的座位
        /// </summary>
        internal void ShowEmptySeat()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.gameObject.SetActive(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 一局結束後重置玩家狀態
        /// </summary>
        internal void ResetRound()
        {
            // Round data is cleared only when a player sits here (non-empty playerid); _isD and
            // _isRobot are cleared for every seat before the redraw.
            if (_data != null && !string.IsNullOrEmpty(_data.playerid))
            {
                _data.isPlaying = false;
                _data.cardCount = 0;
                _data.holeCards = new int[0];
                // Set to null rather than an empty array; RefreshPlayerMainUI passes it to the
                // lack views as is.
                _data.notHaveDice = null;
                _data.playerAction = TPBetState.enTPBetState_WAIT;
            }
            _isD = false;
            _isRobot = false;
            RefreshPlayerMainUI();
        }

        //更新牌桌上player狀態
        internal void UpdateSpPlayerData(GAPLEProto.ChairStatus data, ClientProto.RoomMember memberData,
            bool isMySeat)
        {
            // A null update is ignored and the previous state stays on screen.
            if (data == null)
                return;

            // Takes the caller's object by reference, so later writes here (PlayerOffline,
            // SetWillLobby and others) change that same ChairStatus.
            _data = data;
            _isMySeat = isMySeat;
            _isRobot = false;
            // Without member data the previous icon is kept. A failed parse sets _headIcon to 0,
            // because TryParse always assigns its out value.
            if (memberData != null)
                int.TryParse(memberData.icon, out _headIcon);
            RefreshPlayerMainUI();
        }

        internal void UpdateSpPlayerData(ClientProto.RoomMember data, bool isPlaying)
        {
            if (data == null)
                return;

            // Unlike the overload above, this one writes into the existing _data instead of
            // replacing it. Both jetton fields get the same member value, and the seat is always
            // marked as not the local player's.
            _data.charId = data.chair;
            _data.bIsSet = data.bReady;
            _data.playerid = data.id;
            _data.playerNickName = data.name;
            _data.totalJetton = data.jetton;
            _data.allPacketJetton = data.jetton;
            _data.cardCount = 0;
            _data.isPlaying = isPlaying;

            _isMySeat = false;
            _isD = false;
            _isRobot = false;
            int.TryParse(data.icon, out _headIcon);
            RefreshPlayerMainUI();
        }

        internal void UpdateSpBasePlayerData(GAPLEProto.CmpPlayer data)
        {
            if (data == null)
                return;

            // Only identity and chip totals are copied; holeCards, cardCount, notHaveDice and the
            // flags keep their current values.
            _data.charId = data.CharId;
            _data.playerid = data.playerid;
            _data.playerNickName = data.nickName;
            _data.totalJetton = data.finalJetton;
            _data.allPacketJetton = data.allPacketJetton;
            RefreshPlayerMainUI();
            // Hides the change hint; the call has effect only on the local player's seat.
            ShowChgHint(false, -1, -1);
        }

        /// <summary>
        /// Updates the stored value only; the chip text on screen stays as it is until something
        /// else redraws it.
        /// </summary>
        internal void UpdatePlayerAllJetton(long totalJetton)
        {
            _data.totalJetton = totalJetton;
        }

        /// <summary>
        /// 依照ChairStatus上更新牌桌上player狀態
        /// </summary>
        /// <param name="data"></param>
        internal void UpdateSpBasePlayerStatus(GAPLEProto.ChairStatus data)
        {
            if (data == null)
                return;

            // Replaces the whole ChairStatus, so flags such as willLobby and willStandUp also come
            // from the new object.
            _data = data;
            RefreshPlayerMainUI();
        }

        /// <summary>
        /// 依照遊戲狀態，更新player狀態到UI上
        /// </summary>
        internal void RefreshPlayerMainUI()
        {
            // The reset comes first: it clears hand cards and hides state, and the steps below
            // reapply what _data and the flags hold. Reversing the order would wipe the hand
            // RefreshCard sets.
            ResetPlayerMainUI();
            if (m_UIScpH != null)
            {
                // Name, chips and head icon are updated only for an occupied seat; an empty seat
                // keeps its old text but its sit-down root is hidden.
                m_UIScpH.SetSitdownRootShowOrHide(_data.bIsSet);
                m_UIScpH.SetChipsRootRtfOff(_isMySeat);
                if (_data.bIsSet)
                {
                    m_UIScpH.SetNickName(_data.playerNickName);
                    m_UIScpH.SetChipsTxtBuy(_data.totalJetton);
                    // The wait root appears only on the local player's seat while that player is
                    // not in the round.
                    m_UIScpH.ShowWaitRoot(!_data.isPlaying && _isMySeat);
                    // Players not in the current round get a grayed head image, overriding the
                    // white set during the reset.
                    var color = _data.isPlaying ? Color.white : Color.gray;
                    var icon = UIManager.GetHeadIcon(_headIcon);
                    m_UIScpH.SetHeadImg(icon, color);
                }
                // Clears the wait-time display that the countdown tween writes.
                m_UIScpH.SetWaitTime(0f, 0f);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.SetSitdownRootShowOrHide(_data.bIsSet);
                m_UIScpV.SetChipsRootRtfOff(_isMySeat);
                if (_data.bIsSet)
                {
                    m_UIScpV.SetNickName(_data.playerNickName);
                    m_UIScpV.SetChipsTxtBuy(_data.totalJetton);
                    m_UIScpV.ShowWaitRoot(!_data.isPlaying && _isMySeat);
                    var color = _data.isPlaying ? Color.white : Color.gray;
                    var icon = UIManager.GetHeadIcon(_headIcon);
                    m_UIScpV.SetHeadImg(icon, color);
                }
                m_UIScpV.SetWaitTime(0f, 0f);
            }

            // Reapplies the local player's hand after ResetPlayerMainUI cleared it; it does
            // nothing on other seats.
            RefreshCard();

            if (m_CardScpH != null)
            {
                m_CardScpH.OtherForwardCardDisplay(_isMySeat, _data.isPlaying);
                // Every seat shows its card count from _data, including seats whose card faces are
                // hidden.
                m_CardScpH._HandCardCount(_data.cardCount);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.OtherForwardCardDisplay(_isMySeat, _data.isPlaying);
                m_CardScpV._HandCardCount(_data.cardCount);
            }
            if (m_LackScpH != null)
                m_LackScpH.RefreshSpOverData(_data.notHaveDice);
            if (m_LackScpV != null)
                m_LackScpV.RefreshSpOverData(_data.notHaveDice);
        }

        /// <summary>
        /// 重置player的UI
        /// </summary>
        internal void ResetPlayerMainUI()
        {
            // Kills any running countdown with completion, which fires its OnComplete (clearing
            // wait time and stopping the warning sound), then starts a countdown of zero length.
            PlayerCountdown(0, 0);
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowDRoot(_isD);
                m_UIScpH.SetHeadImgStatus(Color.white);
                m_UIScpH.ShowRobot(_isRobot, _isMySeat);
                m_UIScpH.ShowOpenOtherCard(false);
                m_UIScpH.EnableButton(false);
                // willLobby, willStandUp, _isD and _isRobot are reapplied from stored state, so
                // these markers survive a refresh.
                m_UIScpH.SetWillLobby(_data.willLobby);
                m_UIScpH.WillStandup(_data.willStandUp);
                m_UIScpH.HideFlyChips();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowDRoot(_isD);
                m_UIScpV.SetHeadImgStatus(Color.white);
                m_UIScpV.ShowRobot(_isRobot, _isMySeat);
                m_UIScpV.ShowOpenOtherCard(false);
                m_UIScpV.EnableButton(false);
                m_UIScpV.SetWillLobby(_data.willLobby);
                m_UIScpV.WillStandup(_data.willStandUp);
                m_UIScpV.HideFlyChips();
            }

            // Hand cards are cleared for every seat; RefreshPlayerMainUI sets them again only for
            // the local player's seat.
            ClearHandCard();
            ShowPlayerCard(true);

            if (m_CardScpH != null)
            {
                m_CardScpH.ResetLackOfOrder();
                m_CardScpH.StopCardDotLight();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.ResetLackOfOrder();
                m_CardScpV.StopCardDotLight();
            }
        }

        /// <summary>
        /// 刷新自己的手牌
        /// </summary>
        internal void RefreshCard()
        {
            // Only the local player's seat shows real card faces, so other seats keep whatever the
            // reset left.
            if (!_isMySeat)
                return;

            // Reconciles the display list with _data.holeCards first, so the views get the display
            // order.
            SyncCardDisplayList(_data.holeCards);
            if (m_CardScpH != null)
            {
                m_CardScpH.OtherForwardCardDisplay(_isMySeat, _data.isPlaying);
                m_CardScpH.SetHandCard(_cardDisplayLst.ToArray());
                // Both views receive the same list copy and the card count from _data.
                m_CardScpH.prepareDisplayCardToPlayer(_data.cardCount);
                m_CardScpH.ProtectedResetAllCardStandLookPos();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.OtherForwardCardDisplay(_isMySeat, _data.isPlaying);
                m_CardScpV.SetHandCard(_cardDisplayLst.ToArray());
                m_CardScpV.prepareDisplayCardToPlayer(_data.cardCount);
                m_CardScpV.ProtectedResetAllCardStandLookPos();
            }
        }

        /// <summary>
        /// 手牌內容不同時重建顯示列表
        /// </summary>
        /// <param name="holeCards"></param>
        private void SyncCardDisplayList(int[] holeCards)
        {
            // A length change always means a new hand, so the list is rebuilt in the given order.
            if (holeCards.Length != _cardDisplayLst.Count)
            {
                _cardDisplayLst.Clear();
                _cardDisplayLst.AddRange(holeCards);
            }
            else
            {
                // With equal lengths the display order is kept as long as every card is still
                // present. For example, display [5,3,9] with holeCards [9,5,3] stays [5,3,9],
                // while holeCards [5,3,8] rebuilds it as [5,3,8]. Only membership is checked, so
                // [5,5,3] against a display of [5,3,3] keeps the display.
                for (var i = 0; i < holeCards.Length; i++)
                {
                    if (!_cardDisplayLst.Contains(holeCards[i]))
                    {
                        _cardDisplayLst.Clear();
                        _cardDisplayLst.AddRange(holeCards);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 從手牌中移除一張牌
        /// </summary>
        /// <param name="cardId"></param>
        internal void RemoveCard(int cardId)
        {
            // The index is found before removal because the card scripts remove by position.
            // List.Remove deletes the first match, which is at this same index.
            var index = _cardDisplayLst.FindIndex(x => x == cardId);
            if (index != -1)
            {
                _cardDisplayLst.Remove(cardId);
                // _data.holeCards follows the shortened display order, so a later
                // SyncCardDisplayList finds the same cards and keeps that order.
                _data.holeCards = _cardDisplayLst.ToArray();
                if (m_CardScpH != null) m_CardScpH.RemoveCardFromHand(index);
                if (m_CardScpV != null) m_CardScpV.RemoveCardFromHand(index);
            }
        }

        #region soCardFly

        //飛入卡片
        internal void FlyCard(int idx, Transform[] endPos)
        {
            // Killing with complete set to false skips the OnComplete count updates of earlier
            // flights.
            _flycardTwLst.ForEach(a => a.Kill(false));
            // endPos[0] goes to the horizontal view and endPos[1] to the vertical, the layout
            // GetCardEndPos returns.
            if (m_CardScpH != null)
                FlyCardObj(m_CardScpH, idx, endPos[0]);
            if (m_CardScpV != null)
                FlyCardObj(m_CardScpV, idx, endPos[1]);
        }

        internal UIGame42Card[] GetPlayerCard(int idx)
        {
            // Returns [horizontal, vertical] card objects, with null for a missing layout.
            var showCards = new UIGame42Card[2];
            //已經是該視角
            var nIndex = _isMySeat
                //找出是第幾個
                ? _cardDisplayLst.FindIndex(a => a == idx)
                : 0;
            //取得牌桌上對應的牌
            if (m_CardScpH != null)
                showCards[0] = _isMySeat
                    //我的座位
                    ? nIndex == -1 ? null : m_CardScpH.GetCard(nIndex)
                    //視角以外的上下家
                    : m_CardScpH.GetContinueCard();
            else
                showCards[0] = null;

            // A card id not in the local player's hand gives null in both slots rather than a
            // wrong card.
            if (m_CardScpV != null)
                showCards[1] = _isMySeat
                    //我的座位
                    ? nIndex == -1 ? null : m_CardScpV.GetCard(nIndex)
                    //視角以外的上下家
                    : m_CardScpV.GetContinueCard();
            else
                showCards[1] = null;
            return showCards;
        }

        /// <summary>
        /// 取得手牌
        /// </summary>
        /// <returns></returns>
        internal int[] Getholecards()
        {
            // Returns a copy in display order, so callers cannot change the internal list.
            return _cardDisplayLst.ToArray();
        }

        /// <summary>
        /// 進牌
        /// </summary>
        private void FlyCardObj(UIGame42PlayerCard card, int idx, Transform cardEndPos)
        {
            var _idx = idx;
            var _card = card;
            // The local player's seat picks the card at slot idx; other seats take their next
            // card.
            var showCard = _isMySeat ? _card.GetCard(_idx) : _card.GetContinueCard();
            if (showCard == null)
                return;
            // The card is parented to cardEndPos and snapped onto it, then moved back to its old
            // parent. SetParent keeps the world pose, so the card now sits at cardEndPos in world
            // space while its local values are relative to its real slot.
            var oldParent = showCard.transform.parent;
            showCard.transform.SetParent(cardEndPos);
            showCard.transform.localPosition = Vector3.zero;
            showCard.transform.localRotation = Quaternion.identity;
            showCard.transform.localScale = Vector3.one;
            showCard.transform.SetParent(oldParent);
            showCard.gameObject.SetActive(true);
            // Scales to 0.6 of world size against the parent's x scale. For example, a parent
            // scale of 1.2 gives a local scale of 0.5, which shows as 0.6.
            showCard.transform.localScale = Vector3.one * 0.6f / showCard.transform.parent.localScale.x;
            // All three tweens bring the card from that start pose back to its slot (local zero,
            // no rotation, unit scale) in 0.12 s.
            _flycardTwLst.Add(showCard.transform.DOLocalMove(Vector3.zero, 0.12f, false));
            _flycardTwLst.Add(showCard.transform.DORotate(Vector3.zero, 0.12f));
            // Only the scale tween's completion updates counts, once per card. Flying idx 2 sets
            // the count to 3, because idx is zero-based.
            _flycardTwLst.Add(showCard.transform.DOScale(Vector3.one, 0.12f).OnComplete(() =>
            {
                SetCardCount(_idx + 1);
                _card.m_ResetHandState();
                _card.RefreshCardCountDotActive(_idx + 1);
            }));
        }

        #endregion

        #region soFlyChips

        /// <summary>
        /// 籌碼飛往目標，回傳等待時間
        /// </summary>
        /// <param name="endPos"></param>
        /// <returns></returns>
        internal float FlyChips(Transform[] endPos)
        {
            // Kill(false) skips the old sequence's OnComplete, so HideFlyChips does not run for
            // it; Init below prepares the chips again.
            if (_flychipsSeq != null)
                _flychipsSeq.Kill(false);
            _flychipsSeq = DOTween.Sequence();
            var duration = 2f;
            var interval = 0.08f;
            var ease = Ease.InOutQuint;
            if (m_UIScpH != null)
            {
                m_UIScpH.Init();
                var chips = m_UIScpH.GetFlyChips();
                for (var i = 0; i < chips.Length; i++)
                {
                    // Each chip is reset to its anchor before flying, so repeated flights start
                    // from the same place.
                    chips[i].rectTransform.anchoredPosition = Vector3.zero;
                    // Chip i starts at i × 0.08 s and flies for 2 s. With 5 chips the last starts
                    // at 0.32 s and lands at 2.32 s.
                    _flychipsSeq.Insert(i * interval,
                        chips[i].rectTransform.DOMove(endPos[0].position, duration, false).SetEase(ease));
                }
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.Init();
                var chips = m_UIScpV.GetFlyChips();
                for (var i = 0; i < chips.Length; i++)
                {
                    chips[i].rectTransform.anchoredPosition = Vector3.zero;
                    _flychipsSeq.Insert(i * interval,
                        chips[i].rectTransform.DOMove(endPos[1].position, duration, false).SetEase(ease));
                }
            }
            _flychipsSeq.OnComplete(OnFlyChipsComplete);
            // Returns 1.6 s, 0.4 s shorter than one chip's flight; callers wait that long while
            // chips are still landing.
            return duration - 0.4f;
        }

        private void OnFlyChipsComplete()
        {
            if (m_UIScpH != null)
                m_UIScpH.HideFlyChips();
            if (m_UIScpV != null)
                m_UIScpV.HideFlyChips();
            // Clearing the field marks the flight finished for WaitFlyChips.
            _flychipsSeq = null;
        }

        /// <summary>
        /// 等待籌碼飛完
        /// </summary>
        /// <returns></returns>
        internal IEnumerator WaitFlyChips()
        {
            // Without a running sequence the coroutine still waits one frame before ending.
            if (_flychipsSeq != null)
            {
                yield return _flychipsSeq.WaitForCompletion();
                yield break;
            }
            yield return null;
        }

        #endregion

        #region soPlayerTimer

        /// <summary>
        /// UI倒數
        /// </summary>
        /// <param name="remainTime"></param>
        /// <param name="totalTime"></param>
        internal void PlayerCountdown(int remainTime, int totalTime)
        {
            // Kill(true) completes the previous countdown, so its OnComplete clears the display
            // and stops the warning sound before a new one starts.
            if (_countdownTw != null)
            {
                _countdownTw.Kill(true);
                _countdownTw = null;
            }

            if (m_CardScpH != null)
                m_CardScpH.StopCardShake();
            if (m_CardScpV != null)
                m_CardScpV.StopCardShake();

            // totalTime gives the fixed scale passed to SetWaitTime; the captured rt is updated by
            // the setter on each tween step.
            var st = MathUtility.GetMinFloat(totalTime);
            var rt = MathUtility.GetMinFloat(remainTime);
            var isPlay = false;

            // Tweens rt from its start value down to 0 over rt seconds; with the linear ease the
            // value drops one unit per second, matching the clock.
            _countdownTw = DOTween.To(() => rt, r =>
                {
                    rt = r;
                    if (m_UIScpH != null)
                        m_UIScpH.SetWaitTime(rt, st);
                    if (m_UIScpV != null)
                        m_UIScpV.SetWaitTime(rt, st);
                    // The warning sound plays once per countdown, the first time 3 s or less
                    // remain. If the countdown starts already under 3 s, it plays on the first
                    // update; a countdown of 0 (the reset) plays none.
                    if (rt > 0 && rt <= 3 && !isPlay)
                    {
                        isPlay = true;
                        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.PLAYER_LAST5S));
                    }
                }, 0f, rt)
                .OnComplete(() =>
                {
                    // Runs when the time runs out or the tween is killed with complete set to
                    // true: it clears the timer, stops card highlights and the warning sound.
                    if (m_UIScpH != null)
                        m_UIScpH.SetWaitTime(0f, 0f);
                    if (m_UIScpV != null)
                        m_UIScpV.SetWaitTime(0f, 0f);
                    if (m_CardScpH != null)
                    {
                        m_CardScpH.StopCardDotLight();
                        m_CardScpH.ProtectedResetAllCardStandLookPos();
                    }
                    if (m_CardScpV != null)
                    {
                        m_CardScpV.StopCardDotLight();
                        m_CardScpV.ProtectedResetAllCardStandLookPos();
                    }
                    LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.PLAYER_LAST5S));
                })
                .SetEase(Ease.Linear);
        }

        #endregion

        #region soPlayerShowCard

        /// <summary>
        /// 開牌後依據是否為自己座位顯示手牌效果
        /// </summary>
        /// <param name="diList">自己手牌列表</param>
        internal void MyCardSortingSort(int[] diList)
        {
            // After the cards are opened, the local player's seat only hides the change hint,
            // while other seats put the given cards on the table.
            if (IsMySeat)
            {
                if (m_CardScpH != null)
                    m_CardScpH.ShowChgHint(false, -1, -1);
                if (m_CardScpV != null)
                    m_CardScpV.ShowChgHint(false, -1, -1);
            }
            else
            {
                if (m_CardScpH != null)
                    m_CardScpH.SetTableCardDisplay(diList);
                if (m_CardScpV != null)
                    m_CardScpV.SetTableCardDisplay(diList);
            }
        }

        //補發
        void BuFaCard(int[] diList)
        {
        }

        #endregion

        /// <summary>
        /// Stops the countdown, card flights and chip flight without their completion callbacks, so
        /// the view cleanup those callbacks would do is done here directly.
        /// </summary>
        internal void KillPlayerCountDown()
        {
            if (_countdownTw != null)
            {
                // With Kill(false) the countdown's OnComplete does not run, so the warning sound
                // is not stopped by this call.
                _countdownTw.Kill(false);
                _countdownTw = null;
            }
            _flycardTwLst.ForEach(a => a.Kill(false));
            _flycardTwLst.Clear();
            if (_flychipsSeq != null)
            {
                _flychipsSeq.Kill(false);
                _flychipsSeq = null;
            }

            if (m_CardScpH != null)
            {
                m_CardScpH.DisableAllDrag();
                m_CardScpH.m_ResetHandState();
                m_CardScpH.ProtectedResetAllCardStandLookPos();
                m_CardScpH.RefreshCardCountDotActive(7);
                // The hand count is taken from the display list, which may differ from
                // _data.cardCount if a flight was cut short.
                m_CardScpH._HandCardCount(_cardDisplayLst.Count);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.DisableAllDrag();
                m_CardScpV.m_ResetHandState();
                m_CardScpV.ProtectedResetAllCardStandLookPos();
                m_CardScpV.RefreshCardCountDotActive(7);
                m_CardScpV._HandCardCount(_cardDisplayLst.Count);
            }
            // Clears the timer display here, because the countdown's OnComplete was skipped.
            if (m_UIScpH != null)
                m_UIScpH.SetWaitTime(0, 0);
            if (m_UIScpV != null)
                m_UIScpV.SetWaitTime(0, 0);
        }

        /// <summary>
        /// 手牌依序翻牌動畫
        /// </summary>
        /// <param name="cards"></param>
        /// <returns></returns>
        internal IEnumerator ShowHandCardFlapAnim(int[] cards)
        {
            // Waits one frame before the first step.
            yield return null;

            // The flip is a window that slides across the hand, as wide as the sprite count. Each
            // step shows sprite head - i on card i, so every card moves through the sprites one
            // per step.
            var imgs = UIGame42ResHelper.Instance.GetCardOpenSprites();
            var head = 0;
            // tail starts negative, so the window enters the hand gradually. With 3 sprites: step
            // 1 sets card 0 to sprite 0; step 2 sets cards 0 and 1 to sprites 1 and 0; step 3 sets
            // cards 0, 1 and 2 to sprites 2, 1 and 0.
            var tail = -imgs.Length + 1;
            // The loop ends once tail passes cards.Length, after cards.Length + sprite count
            // steps. With 5 cards and 3 sprites that is 8 steps, about 0.16 s.
            while (tail <= cards.Length)
            {
                for (var i = tail; i <= head; i++)
                {
                    // Negative positions are skipped because those window slots are still before
                    // the first card.
                    if (i >= 0)
                    {
                        if (m_CardScpH != null)
                            m_CardScpH.SetCurrentOneUpLook(i, imgs[head - i]);
                        if (m_CardScpV != null)
                            m_CardScpV.SetCurrentOneUpLook(i, imgs[head - i]);
                    }
                }
                if (m_CardScpH != null)
                {
                    // The dot and card-back updates follow tail, the trailing edge of the window,
                    // so they reach a card only after it has shown every sprite.
                    m_CardScpH.RefreshCardCountDotActive(tail);
                    m_CardScpH.RefreshCardBack(tail);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.RefreshCardCountDotActive(tail);
                    m_CardScpV.RefreshCardBack(tail);
                }
                head++;
                tail++;
                yield return new WaitForSeconds(0.02f);
            }
        }
    }
}
