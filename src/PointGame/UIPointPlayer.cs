/*
 * Runs one seat of the point-game table. It stores the seated member's id, name, chair, room, bet
 * state and running turn total. It then shows a poker panel, an invite prompt or a sit-down
 * prompt, depending on whether the seat is filled and on the player mode. Most display calls are
 * routed by mMode to one of two UIPointPlayerPoker panels, the game panel or the watch panel, and
 * are skipped when that panel is not assigned. SetPosition places a seat for a five- or seven-seat
 * table, SetPlayer fills or empties it, and LeaveSeat or StandUp clears it again. The sit-down
 * button reads the room's gold range from the lobby's enter-room data and opens the take-coin
 * window with the chair that SetPlayer stored.
 */
namespace PointGame
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using UnityEngine.Events;


    /// <summary>
    /// Seat component whose two panel fields may refer to the same object. Several methods compare
    /// the two references and act on the second panel only when it differs, so one shared panel is
    /// not reset twice in a row. Many public members come in pairs with identical bodies, and
    /// either name of a pair has the same effect.
    /// </summary>
    public class UIPointPlayer : MonoBehaviour
    {   
        /// <summary>
        /// 游戏模式下面板
        /// </summary>
        [SerializeField]
        UIPointPlayerPoker mUIGame4PlayerPokerGame;

        /// <summary>
        /// 观战模式下面板
        /// </summary>
        [SerializeField]
        UIPointPlayerPoker mUIGame4PlayerPokerWatch;



        /// <summary>
        /// 扑克根节点
        /// </summary>
        [SerializeField]
        GameObject mPokerRootObj;

        /// <summary>
        /// 邀请好友根节点
        /// </summary>
        [SerializeField]
        GameObject mInviteRootObj;

        /// <summary>
        /// 坐下根节点
        /// </summary>
        [SerializeField]
        GameObject mSitdownRootObj;

        /// <summary>
        /// 邀请好友
        /// </summary>
        [SerializeField]
        Button mInviteButton;

        /// <summary>
        /// 坐下按钮
        /// </summary>
        [SerializeField]
        Button mSitdownButton;

        /// <summary>
        /// 聊天框渲染器
        /// </summary>
        [SerializeField]
        UIGame4Talk mTalk;

        /// <summary>
        /// 开局筹码节点
        /// </summary>
        [SerializeField]
        UIGame4PlayerChip mPlayerStartUpChip;

        /// <summary>
        /// 玩家模式
        /// </summary>
        [SerializeField]
        EnPlayerMode mMode;

        /// <summary>
        /// Chair index given by SetPlayer or SetMember, with -1 meaning no chair, which ResetChair
        /// and ClearChair restore. OnSitdownButtonClick sends this value to the take-coin page, so
        /// it must be set before the sit-down button is clicked.
        /// </summary>
        private int mChairID = -1;

        /// <summary>
        /// 玩家id
        /// </summary>
        private string mID = string.Empty;

        /// <summary>
        /// 玩家名字
        /// </summary>
        private string mName = string.Empty;

        /// <summary>
        /// 当前房间人数
        /// </summary>
        private int mCurRoomCount = -1;

        /// <summary>
        /// 当前占位
        /// </summary>
        private int mCurPosition = -1;

        /// <summary>
        /// 玩家运动时间
        /// </summary>
        private float PLAYER_MOVE_TIME = 0.5f;

        /// <summary>
        /// 房间id
        /// </summary>
        private string mRoomID;

        /// <summary>
        /// 玩家押注值
        /// </summary>
        private long mTurnAllChip;

        /// <summary>
        /// 玩家押注状态
        /// </summary>
        private int mBetState;

        /// <summary>
        /// 是否是玩家
        /// </summary>
        [SerializeField]
        bool mIsPlaying;

        /// <summary>
        /// Fold flag for the current hand. Fold, SetFold, GiveUp and Abandon set it, and SetPlayer
        /// clears it when it fills the seat in game mode with a game panel present. It is
        /// serialized, so a value set on the scene object is its starting value.
        /// </summary>
        [SerializeField]
        bool isPlayerFold;
        /// <summary>
        /// Default anchor for a five-seat table. SetPosition and UpdatePosition use it when no seat
        /// index is given, and they hide the whole seat when the table has five seats and this
        /// anchor is not assigned.
        /// </summary>
        [SerializeField]
        Transform playerFivePosition;
        /// <summary>
        /// Default anchor for a seven-seat table, used the same way as the five-seat anchor when
        /// the seat count is seven.
        /// </summary>
        [SerializeField]
        Transform playerSevenPosition;

        /// <summary>
        /// Handle of a running move coroutine. ResetPlayer and ResetAll stop it when it is set, and
        /// OnDestroy drops the reference.
        /// </summary>
        Coroutine mPlayerMoveCor;

        private void Start()
        {
        }

        /// <summary>
        /// Registers the click handlers each time the seat becomes active, and OnDisable removes
        /// them. Toggling the object on and off therefore does not stack a second handler on either
        /// button.
        /// </summary>
        private void OnEnable()
        {
            if (this.mInviteButton != null)
            {
                this.mInviteButton.onClick.AddListener(new UnityAction(this.OnInviteButtonClick));
            }
            if (this.mSitdownButton != null)
            {
                this.mSitdownButton.onClick.AddListener(new UnityAction(this.OnSitdownButtonClick));
            }
        }

        private void OnDisable()
        {
            if (this.mInviteButton != null)
            {
                // A freshly built UnityAction still removes the handler added earlier, because
                // delegates compare equal when they wrap the same method on the same instance.
                this.mInviteButton.onClick.RemoveListener(new UnityAction(this.OnInviteButtonClick));
            }
            if (this.mSitdownButton != null)
            {
                this.mSitdownButton.onClick.RemoveListener(new UnityAction(this.OnSitdownButtonClick));
            }
        }

        /// <summary>
        /// Drops the scene and coroutine references when the component is destroyed. Listener
        /// removal has already happened in OnDisable, which Unity runs before OnDestroy on an
        /// enabled object.
        /// </summary>
        private void OnDestroy()
        {
            this.mUIGame4PlayerPokerGame = null;
            this.mUIGame4PlayerPokerWatch = null;
            this.mPokerRootObj = null;
            this.mInviteRootObj = null;
            this.mSitdownRootObj = null;
            this.mInviteButton = null;
            this.mSitdownButton = null;
            this.mPlayerMoveCor = null;
        }

        /// <summary>
        /// Does the same reference clearing as OnDestroy, but can be called directly.
        /// </summary>
        private void ClearReferences()
        {
            this.mUIGame4PlayerPokerGame = null;
            this.mUIGame4PlayerPokerWatch = null;
            this.mPokerRootObj = null;
            this.mInviteRootObj = null;
            this.mSitdownRootObj = null;
            this.mInviteButton = null;
            this.mSitdownButton = null;
            this.mPlayerMoveCor = null;
        }

        /// <summary>
        /// Does the same registration as OnEnable. Calling it while the object is enabled adds a
        /// second handler per button, so each call needs a matching RemoveListeners.
        /// </summary>
        private void AddListeners()
        {
            if (this.mInviteButton != null)
            {
                this.mInviteButton.onClick.AddListener(new UnityAction(this.OnInviteButtonClick));
            }
            if (this.mSitdownButton != null)
            {
                this.mSitdownButton.onClick.AddListener(new UnityAction(this.OnSitdownButtonClick));
            }
        }

        /// <summary>
        /// Counterpart of AddListeners; removes one matching handler from each assigned button.
        /// </summary>
        private void RemoveListeners()
        {
            if (this.mInviteButton != null)
            {
                this.mInviteButton.onClick.RemoveListener(new UnityAction(this.OnInviteButtonClick));
            }
            if (this.mSitdownButton != null)
            {
                this.mSitdownButton.onClick.RemoveListener(new UnityAction(this.OnSitdownButtonClick));
            }
        }

        private void Prepare()
        {
        }

        /// <summary>
        /// Marks the seat as having no chair; ClearChair does the same.
        /// </summary>
        private void ResetChair()
        {
            this.mChairID = -1;
        }

        private void ClearChair()
        {
            this.mChairID = -1;
        }

        /// <summary>
        /// Moves the seat for a table size and an optional seat index. With position -1 the seat
        /// uses its own default anchor; any other value takes the root's seat transform at that
        /// index. For example, SetPosition(2, 7) moves to the root's seven-layout seat 2 and leaves
        /// the panel layout alone. SetPosition() on a five-seat root moves to playerFivePosition
        /// and lays out both panels for five seats with the current playing flag.
        /// </summary>
        public void SetPosition(int position = -1, int roomCount = -1)
        {
            // A roomCount of -1 defers to the table root's current seat count, so a caller can
            // reposition the seat without knowing the table size.
            this.mCurRoomCount = roomCount == -1 ? RootForPointGame.GetPointRoot().GetSeatCount() : roomCount;
            this.mCurPosition = position;
            // Only five- and seven-seat tables are placed. Any other count logs an error and
            // leaves the transform where it is, although mCurRoomCount and mCurPosition have
            // already been overwritten.
            switch (this.mCurRoomCount)
            {
                case 5:
                    // With no five-seat anchor assigned the seat is hidden, even when an explicit
                    // seat index was passed.
                    if (this.playerFivePosition == null)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Only the world position is copied from the chosen anchor or seat;
                        // rotation and scale stay as they were.
                        this.transform.position = position == -1 ? this.playerFivePosition.position : RootForPointGame.GetPointRoot().GetFiveSeat(position).transform.position;
                    }
                    break;
                case 7:
                    if (this.playerSevenPosition == null)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Same choice as the five-seat case, but using the root's seven-seat
                        // lookup.
                        this.transform.position = position == -1 ? this.playerSevenPosition.position : RootForPointGame.GetPointRoot().GetSevenSeat(position).transform.position;
                    }
                    break;
                default:
                    UnityEngine.Debug.LogError("error player postion count :" + this.mCurRoomCount);
                    break;
            }
            // Panel layout is refreshed only in the default-anchor case; placing the seat at an
            // explicit index keeps the current layout.
            if (position == -1)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetLayout(this.mCurRoomCount, this.mIsPlaying);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.SetLayout(this.mCurRoomCount, this.mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Same placement steps as SetPosition, with seatIndex and count in place of position and
        /// roomCount.
        /// </summary>
        public void UpdatePosition(int seatIndex = -1, int count = -1)
        {
            this.mCurRoomCount = count == -1 ? RootForPointGame.GetPointRoot().GetSeatCount() : count;
            this.mCurPosition = seatIndex;
            switch (this.mCurRoomCount)
            {
                case 5:
                    if (this.playerFivePosition == null)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.transform.position = seatIndex == -1 ? this.playerFivePosition.position : RootForPointGame.GetPointRoot().GetFiveSeat(seatIndex).transform.position;
                    }
                    break;
                case 7:
                    if (this.playerSevenPosition == null)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.transform.position = seatIndex == -1 ? this.playerSevenPosition.position : RootForPointGame.GetPointRoot().GetSevenSeat(seatIndex).transform.position;
                    }
                    break;
                default:
                    UnityEngine.Debug.LogError("error player postion count :" + this.mCurRoomCount);
                    break;
            }
            if (seatIndex == -1)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetLayout(this.mCurRoomCount, this.mIsPlaying);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.SetLayout(this.mCurRoomCount, this.mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Kills the DOTween tweens with ids Move0 to Move6 without completing them, so moved
        /// objects stay wherever the tweens left them. These ids are global to DOTween rather than
        /// per seat, so calling this on one seat also stops matching tweens that were started for
        /// any other seat.
        /// </summary>
        public void KillMoveTweens()
        {
            DOTween.Kill("Move1", false);
            DOTween.Kill("Move2", false);
            DOTween.Kill("Move3", false);
            DOTween.Kill("Move4", false);
            DOTween.Kill("Move5", false);
            DOTween.Kill("Move6", false);
            DOTween.Kill("Move0", false);

        }

        /// <summary>
        /// Same as KillMoveTweens.
        /// </summary>
        public void StopMoveTweens()
        {
            DOTween.Kill("Move1", false);
            DOTween.Kill("Move2", false);
            DOTween.Kill("Move3", false);
            DOTween.Kill("Move4", false);
            DOTween.Kill("Move5", false);
            DOTween.Kill("Move6", false);
            DOTween.Kill("Move0", false);
        }

        /// <summary>
        /// Chair index from the last SetPlayer or SetMember call, or -1 while no chair is set.
        /// </summary>
        public int ChairID
        {
            get
            {
                return this.mChairID;
            }
        }

        /// <summary>
        /// Same value as ChairID.
        /// </summary>
        public int ChairIndex
        {
            get
            {
                return this.mChairID;
            }
        }

        /// <summary>
        /// True only in game mode on the seat object named exactly "PlayerInfo_0 (0)". The test is
        /// by object name, so renaming that object in the scene changes which seat counts as the
        /// local player's. The same name yields seat number 0 in the sit-down handler.
        /// </summary>
        public bool IsSelfSeat
        {
            get
            {
                return ((this.mMode == EnPlayerMode.enPlayerMode_Game) && (this.gameObject.name == "PlayerInfo_0 (0)"));
            }
        }

        /// <summary>
        /// Same test as IsSelfSeat.
        /// </summary>
        public bool IsMainSeat
        {
            get
            {
                return ((this.mMode == EnPlayerMode.enPlayerMode_Game) && (this.gameObject.name == "PlayerInfo_0 (0)"));
            }
        }

        /// <summary>
        /// Reads and writes the fold flag with no side effects; PlayerFold exposes the same flag.
        /// </summary>
        public bool IsPlayerFold
        {
            get
            {
                return this.isPlayerFold;
            }
            set
            {
                this.isPlayerFold = value;
            }
        }

        public bool PlayerFold
        {
            get
            {
                return this.isPlayerFold;
            }
            set
            {
                this.isPlayerFold = value;
            }
        }

        /// <summary>
        /// Playing flag as set by SetPlaying or SetIsPlaying and cleared by ClearData, LeaveSeat
        /// and StandUp. Unlike IsInGame, it does not look at whether the seat object is active.
        /// </summary>
        public bool IsPlaying()
        {
            return this.mIsPlaying;
        }

        public bool GetIsPlaying()
        {
            return this.mIsPlaying;
        }

        /// <summary>
        /// Member id from SetPlayer. It is empty while the seat is empty and after ClearData.
        /// </summary>
        public string GetID()
        {
            return this.mID;
        }

        public string GetPlayerID()
        {
            return this.mID;
        }

        /// <summary>
        /// Member name from SetPlayer. It is empty while the seat is empty and after ClearData.
        /// </summary>
        public string GetName()
        {
            return this.mName;
        }

        public string GetPlayerName()
        {
            return this.mName;
        }

        /// <summary>
        /// Resets the member data: id, name, turn total and playing flag. Bet state, chair, room id
        /// and fold flag are kept, and no panel is touched.
        /// </summary>
        private void ClearData()
        {
            this.mID = string.Empty;
            this.mName = string.Empty;
            this.mTurnAllChip = 0;
            this.mIsPlaying = false;
        }

        /// <summary>
        /// Same as ClearData.
        /// </summary>
        private void ClearInfo()
        {
            this.mID = string.Empty;
            this.mName = string.Empty;
            this.mTurnAllChip = 0;
            this.mIsPlaying = false;
        }

        /// <summary>
        /// Running total that Bet and AddBet have added up since the last reset or SetTurnChip.
        /// </summary>
        public long GetTurnChip()
        {
            return this.mTurnAllChip;
        }

        public long GetTurnAllChip()
        {
            return this.mTurnAllChip;
        }

        /// <summary>
        /// Bet state stored by Bet as the integer value of enTPBetState. It is 0 after
        /// ClearBetState or ResetBetState.
        /// </summary>
        public int GetBetState()
        {
            return this.mBetState;
        }

        public int GetCurBetState()
        {
            return this.mBetState;
        }

        /// <summary>
        /// Overwrites the stored bet state without touching the panels. Only Bet and AddBet also
        /// show the state.
        /// </summary>
        public void SetBetState(int state)
        {
            this.mBetState = state;
        }

        public void UpdateBetState(int state)
        {
            this.mBetState = state;
        }

        /// <summary>
        /// Sets the bet state to 0 without refreshing any panel; ResetBetState does the same.
        /// </summary>
        public void ClearBetState()
        {
            this.mBetState = 0;
        }

        public void ResetBetState()
        {
            this.mBetState = 0;
        }

        /// <summary>
        /// Hook that runs at the start of ResetPlayer and ResetAll.
        /// </summary>
        public void ResetState()
        {
        }

        public void ClearStatus()
        {
        }

        public void ClearRound()
        {
        }

        public void ClearView()
        {
        }

        /// <summary>
        /// Clears the seat's card display and stops its move coroutine, leaving id, name, chips and
        /// flags as they are. The watch panel is reset here only when it is a different object from
        /// the game panel. ClearPokerView then resets both assigned panels once more. SetPlayer and
        /// SetMember call this after storing the chair and room, before any member data is set.
        /// </summary>
        public void ResetPlayer()
        {
            this.ResetState();
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
            if ((this.mUIGame4PlayerPokerWatch != this.mUIGame4PlayerPokerGame) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
            // Only a stored coroutine handle is stopped, and the field keeps the handle
            // afterwards.
            if (this.mPlayerMoveCor != null)
            {
                base.StopCoroutine(this.mPlayerMoveCor);
            }
            this.ClearPokerView();
        }

        /// <summary>
        /// Same steps as ResetPlayer.
        /// </summary>
        public void ResetAll()
        {
            this.ResetState();
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
            if ((this.mUIGame4PlayerPokerWatch != this.mUIGame4PlayerPokerGame) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
            if (this.mPlayerMoveCor != null)
            {
                base.StopCoroutine(this.mPlayerMoveCor);
            }
            this.ClearPokerView();
        }

        /// <summary>
        /// Fills the seat for a member, or shows it empty, with no id, name or turn total, when
        /// member is null. The chair and room ids are stored before ResetPlayer, so the sit-down
        /// button later sends this chair.
        /// mIsPlaying is not changed here; SetPlaying does that.
        /// </summary>
        public void SetPlayer(ClientProto.RoomMember member, int chairId, string roomId)
        {
            this.mChairID = chairId;
            this.mRoomID = roomId;
            // ResetPlayer runs before the new data is written, so the previous occupant's cards
            // are cleared before the panel is shown again.
            this.ResetPlayer();
            if (member != null)
            {
                this.mID = member.id;
                this.mName = member.name;
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                // In game mode only the game panel is shown and filled. A mode other than game or
                // watch leaves both panel objects in whatever active state they already had.
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mUIGame4PlayerPokerWatch != null)
                    {
                        this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        this.mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        this.mUIGame4PlayerPokerGame.SetSelfStatus(member);
                        // The fold flag clears here only when a game panel exists; in watch mode
                        // it keeps its old value.
                        this.IsPlayerFold = false;
                    }
                }
                else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        this.mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (this.mUIGame4PlayerPokerWatch != null)
                    {
                        this.mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        this.mUIGame4PlayerPokerWatch.SetSelfStatus(member);
                    }
                }
            }
            else
            {
                // The empty-seat path clears id, name and turn total, but leaves the playing flag
                // and bet state as they were.
                this.mID = string.Empty;
                this.mName = string.Empty;
                this.mTurnAllChip = 0;
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                // In game mode an empty seat offers the invite prompt; in watch mode it offers the
                // sit-down prompt instead.
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (this.mSitdownRootObj != null)
                    {
                        this.mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (this.mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (this.mSitdownRootObj != null)
                    {
                        this.ShowSitdownButton();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as SetPlayer, with roomMember, chair and room in place of member, chairId and
        /// roomId.
        /// </summary>
        public void SetMember(ClientProto.RoomMember roomMember, int chair, string room)
        {
            this.mChairID = chair;
            this.mRoomID = room;
            this.ResetPlayer();
            if (roomMember != null)
            {
                this.mID = roomMember.id;
                this.mName = roomMember.name;
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mUIGame4PlayerPokerWatch != null)
                    {
                        this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        this.mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        this.mUIGame4PlayerPokerGame.SetSelfStatus(roomMember);
                        this.IsPlayerFold = false;
                    }
                }
                else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        this.mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (this.mUIGame4PlayerPokerWatch != null)
                    {
                        this.mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        this.mUIGame4PlayerPokerWatch.SetSelfStatus(roomMember);
                    }
                }
            }
            else
            {
                this.mID = string.Empty;
                this.mName = string.Empty;
                this.mTurnAllChip = 0;
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (this.mSitdownRootObj != null)
                    {
                        this.mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (this.mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (this.mSitdownRootObj != null)
                    {
                        this.ShowSitdownButton();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the seat back into an empty one. It clears the playing flag, hides the poker root,
        /// shows the invite or sit-down prompt for the mode, clears member data, resets the card
        /// arrays and finally hides the watch panel. turnChip is only written to the log. Chair,
        /// room id, bet state and fold flag keep their values, and the game panel object stays
        /// active.
        /// </summary>
        public void LeaveSeat(long turnChip)
        {
            this.mIsPlaying = false;
            if (this.mPokerRootObj != null)
            {
                this.mPokerRootObj.gameObject.SetActive(false);
            }
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.ShowSitdownButton();
                }
            }
            this.ClearPokerView();
            this.ClearData();
            // The chip value goes only to the error log channel and changes no field.
            UnityEngine.Debug.LogError("iTurnJetton:" + turnChip);
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
            // The game panel gets its own reset here only when it is a different object from the
            // watch panel.
            if (this.mUIGame4PlayerPokerGame != this.mUIGame4PlayerPokerWatch)
            {
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same steps as LeaveSeat; chip is only logged.
        /// </summary>
        public void StandUp(long chip)
        {
            this.mIsPlaying = false;
            if (this.mPokerRootObj != null)
            {
                this.mPokerRootObj.gameObject.SetActive(false);
            }
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.ShowSitdownButton();
                }
            }
            this.ClearPokerView();
            this.ClearData();
            UnityEngine.Debug.LogError("iTurnJetton:" + chip);
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
            if (this.mUIGame4PlayerPokerGame != this.mUIGame4PlayerPokerWatch)
            {
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows or hides the waiting status on the panel for the current mode. Game mode uses only
        /// the game panel and watch mode only the watch panel; a missing panel or any other mode
        /// makes this a no-op. Most display methods below use the same routing.
        /// </summary>
        public void SetOperating(bool show)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowWaitStatus(show);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowWaitStatus(show);
            }
        }

        /// <summary>
        /// Same as SetOperating.
        /// </summary>
        public void ShowOperating(bool visible)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowWaitStatus(visible);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowWaitStatus(visible);
            }
        }

        /// <summary>
        /// Sets the turn total to 0 without updating any panel, unlike Bet, which refreshes the
        /// amount shown. ClearTurnChip does the same.
        /// </summary>
        public void ResetTurnChip()
        {
            this.mTurnAllChip = 0;
        }

        public void ClearTurnChip()
        {
            this.mTurnAllChip = 0;
        }

        /// <summary>
        /// Replaces the turn total instead of adding to it, and writes the value to the error log.
        /// The panel does not show the new total until the next Bet.
        /// </summary>
        public void SetTurnChip(long chip)
        {
            UnityEngine.Debug.LogError("SetTurnChip：" + chip);
            this.mTurnAllChip = chip;
        }

        /// <summary>
        /// Same as SetTurnChip.
        /// </summary>
        public void UpdateTurnChip(long value)
        {
            UnityEngine.Debug.LogError("SetTurnChip：" + value);
            this.mTurnAllChip = value;
        }

        /// <summary>
        /// With show true, calls ShowZhuangJia(true, target, instant) on the mode's panel and
        /// returns that panel's tween, so the caller can chain it or wait for it. With show false,
        /// it calls ShowZhuangJia with false on both assigned panels whatever the mode, and returns
        /// null. Null is also returned when the mode's panel is missing, so callers must check the
        /// result before using it.
        /// </summary>
        public DG.Tweening.Tween MoveCard(bool show, UnityEngine.Transform target, bool instant = false)
        {
            if (show)
            {
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        return this.mUIGame4PlayerPokerGame.ShowZhuangJia(true, target, instant);
                    }
                }
                else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
                {
                    return this.mUIGame4PlayerPokerWatch.ShowZhuangJia(true, target, instant);
                }
            }
            else
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowZhuangJia(false, null, false);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.ShowZhuangJia(false, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Same as MoveCard, with play, destination and immediately as its arguments.
        /// </summary>
        public DG.Tweening.Tween PlayCardMove(bool play, UnityEngine.Transform destination, bool immediately = false)
        {
            if (play)
            {
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        return this.mUIGame4PlayerPokerGame.ShowZhuangJia(true, destination, immediately);
                    }
                }
                else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
                {
                    return this.mUIGame4PlayerPokerWatch.ShowZhuangJia(true, destination, immediately);
                }
            }
            else
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowZhuangJia(false, null, false);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.ShowZhuangJia(false, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Passes the two card values as a two-element array to AddHandTop on the mode's panel,
        /// with false and 0 as the remaining arguments. For example, SetCardInfo(12, 30) sends {12,
        /// 30}.
        /// </summary>
        public void SetCardInfo(int first, int second)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.AddHandTop(new[] { first, second }, false, 0f);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.AddHandTop(new[] { first, second }, false, 0f);
            }
        }

        /// <summary>
        /// Same as SetCardInfo.
        /// </summary>
        public void SetCardValue(int value1, int value2)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.AddHandTop(new[] { value1, value2 }, false, 0f);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.AddHandTop(new[] { value1, value2 }, false, 0f);
            }
        }

        /// <summary>
        /// Adds chip to the turn total and stores betType as the bet state. It then has the mode's
        /// panel show that state together with the new total. For example, after ResetTurnChip,
        /// Bet(x, 100) followed by Bet(y, 250) shows 100 and then 350. The total and state change
        /// even when no panel is shown for the mode.
        /// </summary>
        public void Bet(TexaspokerProto.enTPBetState betType, long chip, bool isAllIn = false)
        {
            this.mTurnAllChip += chip;
            this.mBetState = (int)betType;
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowBetState(betType, this.mTurnAllChip);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowBetState(betType, this.mTurnAllChip);
            }
        }

        /// <summary> -下注 </summary>
        public void AddBet(TexaspokerProto.enTPBetState betType, long chip, bool isAllIn = false)
        {
            // Same steps as Bet: the running total grows by chip before the panel shows it.
            this.mTurnAllChip += chip;
            this.mBetState = (int)betType;
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowBetState(betType, this.mTurnAllChip);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowBetState(betType, this.mTurnAllChip);
            }
        }

        /// <summary>
        /// ClearChip and RemoveChip call this with force true when the turn total is non-zero.
        /// </summary>
        public void FlyChip(ChipActionType chipType, bool force = false)
        {
        }

        public void MoveChip(ChipActionType chipType, bool force = false)
        {
        }

        /// <summary> -清理筹码 </summary>
        public void ClearChip(ChipActionType chipType)
        {
            // Only a non-zero turn total triggers FlyChip. The total itself is not reset here, so
            // a caller that wants it cleared must also call ResetTurnChip or ClearTurnChip.
            if (this.mTurnAllChip != 0)
            {
                this.FlyChip(chipType, true);
            }
        }

        /// <summary>
        /// Same as ClearChip.
        /// </summary>
        public void RemoveChip(ChipActionType chipType)
        {
            if (this.mTurnAllChip != 0)
            {
                this.FlyChip(chipType, true);
            }
        }

        public void UpdateChips(long first, long second, long third)
        {
        }

        public void SetChips(long first, long second, long third)
        {
        }

        /// <summary>
        /// Starts the dealing animation of the mode's panel through GetSendCardAnimation; nothing
        /// happens when that lookup returns null.
        /// </summary>
        public void PlaySendCard()
        {
            UIGame4SendCardAnimation animation = this.GetSendCardAnimation();
            if (animation != null)
            {
                animation.ShowStartOutCards();
            }
        }

        /// <summary>
        /// Same as PlaySendCard.
        /// </summary>
        public void StartSendCard()
        {
            UIGame4SendCardAnimation sendCard = this.GetSendCardAnimation();
            if (sendCard != null)
            {
                sendCard.ShowStartOutCards();
            }
        }

        /// <summary>
        /// Resets the dealing animation of the mode's panel with ResetAni; nothing happens when no
        /// animation is found.
        /// </summary>
        public void StopSendCard()
        {
            UIGame4SendCardAnimation animation = this.GetSendCardAnimation();
            if (animation != null)
            {
                animation.ResetAni();
            }
        }

        /// <summary>
        /// Same as StopSendCard.
        /// </summary>
        public void HideSendCard()
        {
            UIGame4SendCardAnimation sendCard = this.GetSendCardAnimation();
            if (sendCard != null)
            {
                sendCard.ResetAni();
            }
        }

        /// <summary>
        /// True when the two panel fields refer to different objects, including when only one of
        /// them is assigned. False when both refer to the same object or both are unassigned.
        /// ResetPlayer, LeaveSeat and ShowTip make the same comparison.
        /// </summary>
        public bool HasWatchPanel()
        {
            if (this.mUIGame4PlayerPokerWatch != this.mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as HasWatchPanel.
        /// </summary>
        public bool HasSeparateWatch()
        {
            if (this.mUIGame4PlayerPokerWatch != this.mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the fold flag without changing the panel display, and only when the mode's panel is
        /// assigned. GiveUp also shows the fold status.
        /// </summary>
        public void Fold()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.IsPlayerFold = true;
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.IsPlayerFold = true;
            }
        }

        /// <summary>
        /// Same as Fold.
        /// </summary>
        public void SetFold()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.IsPlayerFold = true;
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.IsPlayerFold = true;
            }
        }

        /// <summary>
        /// Shows the fold status on the mode's panel and then sets the fold flag. With no panel for
        /// the mode, both the display and the flag stay unchanged.
        /// </summary>
        public void GiveUp()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowFoldStatus();
                    this.IsPlayerFold = true;
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowFoldStatus();
                this.IsPlayerFold = true;
            }
        }

        /// <summary>
        /// Same as GiveUp.
        /// </summary>
        public void Abandon()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowFoldStatus();
                    this.IsPlayerFold = true;
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowFoldStatus();
                this.IsPlayerFold = true;
            }
        }

        /// <summary>
        /// Hands the pot comparison result to the mode's panel for display.
        /// </summary>
        public void ShowPotResult(TexaspokerProto.PotCmpRes result)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowPotResult(result);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowPotResult(result);
            }
        }

        /// <summary>
        /// Same as ShowPotResult.
        /// </summary>
        public void PlayPotResult(TexaspokerProto.PotCmpRes result)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowPotResult(result);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowPotResult(result);
            }
        }

        /// <summary>
        /// Passes the compared player and the card array to ShowCardWinner on the mode's panel.
        /// </summary>
        public void ShowCompare(TexaspokerProto.CmpPlayer player, int[] cards)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowCardWinner(player, cards);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowCardWinner(player, cards);
            }
        }

        /// <summary>
        /// Same as ShowCompare.
        /// </summary>
        public void PlayCompare(TexaspokerProto.CmpPlayer player, int[] cards)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowCardWinner(player, cards);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowCardWinner(player, cards);
            }
        }

        /// <summary>
        /// Forwards to the talk renderer's bubble, whatever the mode and whichever panel is shown.
        /// </summary>
        public void ShowChat(bool show, string text, UnityEngine.Sprite[] sprites)
        {
            this.mTalk.ShowBubbleUpTalk(show, text, sprites);
        }

        /// <summary>
        /// Same as ShowChat.
        /// </summary>
        public void ShowTalk(bool show, string text, UnityEngine.Sprite[] sprites)
        {
            this.mTalk.ShowBubbleUpTalk(show, text, sprites);
        }

        /// <summary>
        /// Coroutine that waits one second of scaled game time and then ends.
        /// </summary>
        private IEnumerator WaitOneSecond()
        {
            yield return new UnityEngine.WaitForSeconds(1f);
        }

        /// <summary>
        /// Same as WaitOneSecond.
        /// </summary>
        private IEnumerator DelayOneSecond()
        {
            yield return new UnityEngine.WaitForSeconds(1f);
        }

        /// <summary> -玩家是否是否处于准备状态 </summary>
        public bool IsReady()
        {
            // Ready means the seat object's own active flag is on and the playing flag is set.
            // activeSelf ignores parent objects, so a seat under an inactive parent still counts
            // as ready.
            bool flag = false;
            if (base.gameObject.activeSelf && this.mIsPlaying)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Same test as IsReady.
        /// </summary>
        public bool IsInGame()
        {
            bool inGame = false;
            if (base.gameObject.activeSelf && this.mIsPlaying)
            {
                inGame = true;
            }
            return inGame;
        }

        /// <summary> -返回玩家的.当前桌面上玩家下注总数 </summary>
        public long GetTableChip()
        {
            // Reads the balance held by the mode's panel, not mTurnAllChip. Without a panel for
            // the mode the result is 0.
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetLocalBalance();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetLocalBalance();
            }
            return 0;
        }

        /// <summary>
        /// Same as GetTableChip.
        /// </summary>
        public long GetDeskChip()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetLocalBalance();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetLocalBalance();
            }
            return 0;
        }

        /// <summary>
        /// Returns the transform from GetZhuangJiaTransform on the mode's panel, or null when that
        /// panel is missing or the mode is neither game nor watch.
        /// </summary>
        public UnityEngine.Transform GetChipTarget()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetZhuangJiaTransform();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetZhuangJiaTransform();
            }
            return null;
        }

        /// <summary>
        /// Same as GetChipTarget.
        /// </summary>
        public UnityEngine.Transform GetChipTransform()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetZhuangJiaTransform();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetZhuangJiaTransform();
            }
            return null;
        }

        /// <summary>
        /// Chooses the panel by which one is active, not by mode: the game panel if it is assigned
        /// and active, otherwise the watch panel if that is active. Only the game panel receives
        /// the self-seat flag; the watch panel is always passed false.
        /// </summary>
        internal void SetButtonStyle(int style)
        {
            if (this.mUIGame4PlayerPokerGame != null && this.mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerGame.SetOperateStyle(this.IsSelfSeat, style);
            }
            else if (this.mUIGame4PlayerPokerWatch != null && this.mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerWatch.SetOperateStyle(false, style);
            }
        }

        /// <summary> -计算玩家在初始化的时候按钮样式 </summary>
        internal void RefreshButtonStyle(int style)
        {
            // Same as SetButtonStyle.
            if (this.mUIGame4PlayerPokerGame != null && this.mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerGame.SetOperateStyle(this.IsSelfSeat, style);
            }
            else if (this.mUIGame4PlayerPokerWatch != null && this.mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerWatch.SetOperateStyle(false, style);
            }
        }

        /// <summary>
        /// 牌手牌特效
        /// </summary>
        public void ShowHandEffect(long cardType, bool showEffect = false)
        {
            // Passes cardType and the current playing flag to ShowOutcardBg on the mode's panel,
            // so the result depends on SetPlaying having been called first.
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowOutcardBg(cardType, this.mIsPlaying);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowOutcardBg(cardType, this.mIsPlaying);
            }
        }

        /// <summary>
        /// Same as ShowHandEffect.
        /// </summary>
        public void PlayHandEffect(long cardType, bool showEffect = false)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowOutcardBg(cardType, this.mIsPlaying);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowOutcardBg(cardType, this.mIsPlaying);
            }
        }

        public void CalculateCells()
        {
        }

        public void CalculateCellOrder()
        {
        }

        /// <summary>
        /// 是否playing玩家
        /// </summary>
        public bool IsPlayingPlayer()
        {
            // Returns false for every seat, whatever mIsPlaying holds; IsPlaying reads the stored
            // flag.
            return false;
        }

        public bool HasPlayingPlayer()
        {
            return false;
        }

        /// <summary>
        /// 获取当前发牌动画
        /// </summary>
        public UIGame4SendCardAnimation GetSendCardAnimation()
        {
            // Returns the dealing animation of the mode's panel, or null when that panel is
            // missing. The send-card methods above depend on that null to do nothing.
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
            return null;
        }

        /// <summary>
        /// Same as GetSendCardAnimation.
        /// </summary>
        public UIGame4SendCardAnimation GetCardAnimation()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
            return null;
        }

        /// <summary>
        /// Plays the open-card animation on the mode's panel.
        /// </summary>
        public void ShowPoker()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.PlayOpenCardAnimation();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.PlayOpenCardAnimation();
            }
        }

        /// <summary>
        /// Same as ShowPoker.
        /// </summary>
        public void OpenPoker()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.PlayOpenCardAnimation();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.PlayOpenCardAnimation();
            }
        }

        /// <summary>
        /// Hides the result display on the mode's panel.
        /// </summary>
        public void PlayPokerEnd()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.HidePlayerResult();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.HidePlayerResult();
            }
        }

        /// <summary>
        /// Same as PlayPokerEnd.
        /// </summary>
        public void PlayPokerFinish()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.HidePlayerResult();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.HidePlayerResult();
            }
        }

        /// <summary>
        /// Resets the card arrays of both assigned panels whatever the mode. When both fields hold
        /// the same panel, that panel is reset twice.
        /// </summary>
        public void ClearPokerView()
        {
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
        }

        /// <summary>
        /// Same as ClearPokerView.
        /// </summary>
        public void ResetPokerView()
        {
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
        }

        /// <summary>
        /// Redraws the hand cards on both assigned panels whatever the mode.
        /// </summary>
        public void RefreshPoker()
        {
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ShowHandCard();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ShowHandCard();
            }
        }

        /// <summary>
        /// Same as RefreshPoker.
        /// </summary>
        public void UpdatePoker()
        {
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ShowHandCard();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ShowHandCard();
            }
        }

        /// <summary>
        /// Plays the local-player highlight only on an active game panel of the self seat. Watch
        /// mode and other seats do nothing.
        /// </summary>
        public void ShowSelfOperate()
        {
            if ((this.mUIGame4PlayerPokerGame != null) && this.mUIGame4PlayerPokerGame.gameObject.activeSelf && this.IsSelfSeat)
            {
                this.mUIGame4PlayerPokerGame.ShowLocalActiveEffect();
            }
        }

        /// <summary>
        /// Same as ShowSelfOperate.
        /// </summary>
        public void ShowOwnOperate()
        {
            if ((this.mUIGame4PlayerPokerGame != null) && this.mUIGame4PlayerPokerGame.gameObject.activeSelf && this.IsSelfSeat)
            {
                this.mUIGame4PlayerPokerGame.ShowLocalActiveEffect();
            }
        }

        /// <summary>
        /// Sends score to SetChips on the mode's panel, with true as the second argument.
        /// </summary>
        public void SetScore(long score)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetChips(score, true);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.SetChips(score, true);
            }
        }

        /// <summary>
        /// Same as SetScore.
        /// </summary>
        public void UpdateScore(long score)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetChips(score, true);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.SetChips(score, true);
            }
        }

        /// <summary>
        /// Shown only in game mode, and only when the two panel fields differ as in HasWatchPanel.
        /// The duration, -1 by default, is passed unchanged to ShowCardTypeAndFee.
        /// </summary>
        public void ShowTip(string message, float duration = -1f)
        {
            if ((this.mUIGame4PlayerPokerGame != this.mUIGame4PlayerPokerWatch) && (this.mMode == EnPlayerMode.enPlayerMode_Game))
            {
                this.mUIGame4PlayerPokerGame.ShowCardTypeAndFee(message, duration);
            }
        }

        /// <summary>
        /// Same as ShowTip.
        /// </summary>
        public void ShowMessage(string message, float duration = -1f)
        {
            if ((this.mUIGame4PlayerPokerGame != this.mUIGame4PlayerPokerWatch) && (this.mMode == EnPlayerMode.enPlayerMode_Game))
            {
                this.mUIGame4PlayerPokerGame.ShowCardTypeAndFee(message, duration);
            }
        }

        /// <summary>
        /// Clears member data before switching mode, then sets the object's active state. A change
        /// of active state also runs OnEnable or OnDisable, which add or remove the button
        /// handlers. Chair, room and panel visibility are not changed here; only a later SetPlayer
        /// shows the seat for the new mode.
        /// </summary>
        public void SetMode(EnPlayerMode mode, bool active)
        {
            this.ClearData();
            this.mMode = mode;
            base.gameObject.SetActive(active);
        }

        /// <summary>
        /// Same as SetMode.
        /// </summary>
        public void InitMode(EnPlayerMode mode, bool active)
        {
            this.ClearData();
            this.mMode = mode;
            base.gameObject.SetActive(active);
        }

        /// <summary>
        /// Sets the playing flag only. The flag feeds IsReady, the layout that SetPosition applies
        /// and ShowHandEffect, but no panel is refreshed here.
        /// </summary>
        public void SetPlaying(bool playing)
        {
            this.mIsPlaying = playing;
        }

        /// <summary>
        /// Same as SetPlaying.
        /// </summary>
        public void SetIsPlaying(bool playing)
        {
            this.mIsPlaying = playing;
        }

        /// <summary> -展示该玩家的坐下按钮 </summary>
        public void ShowSitdownButton()
        {
            // Shows the sit-down root and leaves the sit-down button enabled. SetPlayer, LeaveSeat
            // and SwitchSitdown reach this only after their own check of the same root.
            if (this.mSitdownRootObj != null)
            {
                this.mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < (RootForPointGame.GetPointRoot().GetLetBet() * 2))
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Same as ShowSitdownButton.
        /// </summary>
        public void ShowSitdown()
        {
            if (this.mSitdownRootObj != null)
            {
                this.mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < (RootForPointGame.GetPointRoot().GetLetBet() * 2))
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary> -控制台更改玩家邀请按钮显示隐藏 </summary>
        public void SwitchSitdown(bool showSitdown)
        {
            // Swaps prompts only from the opposite visible state. true turns an active invite
            // prompt into the sit-down prompt, and false turns an active sit-down prompt into the
            // invite prompt. If the prompt to replace is hidden, as on a filled seat, nothing
            // changes.
            if (showSitdown)
            {
                if ((null != this.mInviteRootObj) && this.mInviteRootObj.gameObject.activeSelf)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                    if (this.mSitdownRootObj != null)
                    {
                        this.ShowSitdownButton();
                    }
                }
            }
            else if ((null != this.mSitdownRootObj) && this.mSitdownRootObj.gameObject.activeSelf)
            {
                this.mSitdownRootObj.gameObject.SetActive(false);
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Same as SwitchSitdown.
        /// </summary>
        public void ToggleSitdown(bool showSitdown)
        {
            if (showSitdown)
            {
                if ((null != this.mInviteRootObj) && this.mInviteRootObj.gameObject.activeSelf)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                    if (this.mSitdownRootObj != null)
                    {
                        this.ShowSitdownButton();
                    }
                }
            }
            else if ((null != this.mSitdownRootObj) && this.mSitdownRootObj.gameObject.activeSelf)
            {
                this.mSitdownRootObj.gameObject.SetActive(false);
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Builds the seat for a history view. The game panel is forced on and the watch panel off
        /// whatever the mode. A set member fills the game panel through InitPlayerInfo with the
        /// self flag. An unset member shows the invite prompt and clears the game panel's cards.
        /// </summary>
        public void SetHistoryMember(TexaspokerProto.hisMemberInfo memberInfo, bool isSelf, bool showCards = true)
        {
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            // bIsSet decides whether the history record stands for an occupied seat or an empty
            // one.
            if (memberInfo.bIsSet)
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                this.mUIGame4PlayerPokerGame.InitPlayerInfo(memberInfo, isSelf);
            }
            else
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
        }

        /// <summary>
        /// Same as SetHistoryMember.
        /// </summary>
        public void ShowHistoryMember(TexaspokerProto.hisMemberInfo memberInfo, bool isSelf, bool showCards = true)
        {
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (memberInfo.bIsSet)
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                this.mUIGame4PlayerPokerGame.InitPlayerInfo(memberInfo, isSelf);
            }
            else
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                this.mUIGame4PlayerPokerGame.ResetPokerArray();
            }
        }

        /// <summary>
        /// Plays the click sound and logs. It is not the handler that OnEnable registers on the
        /// invite button.
        /// </summary>
        private void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PointGameSoundKey.DOMINO_CLICK));
            UnityEngine.Debug.Log("邀请好友");
        }

        /// <summary>
        /// 邀请按钮点击
        /// </summary>
        private void OnInviteButtonClick()
        {
            // Plays the click sound and logs the request; nothing is sent from here.
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PointGameSoundKey.DOMINO_CLICK));
            UnityEngine.Debug.Log("邀请好友");
        }


        /// <summary>
        /// 坐下按钮点击
        /// </summary>
        private void OnSitdownButtonClick()
        {
            // The room's limits come from the enter-room data kept by the lobby. Its
            // fixRoomPrivate string is JSON that is parsed into FixRoomTexasInfo to read minGold
            // and maxGold.
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetEnterRoomData();
            ClientProto.FixRoomTexasInfo roomInfo = UnityEngine.JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(roomEnter.roomInfo.fixRoomPrivate);
            // A balance below minGold only shows the not-enough tip and returns, before any sound,
            // window or seat-number change. For example, with minGold 2000 a balance of 1999 stops
            // here and 2000 goes on.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < roomInfo.minGold)
            {
                RootForPointGame.GetPointRoot().OpenTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(PointGame.PointGameTextKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            UnityEngine.Debug.Log("坐下:" + this.mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PointGameSoundKey.DOMINO_CLICK));
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin;

            // The take-coin window receives the balance, the room's gold range, the game id, the
            // room id and chair stored by SetPlayer, and the sit-down open type.
            UnityEngine.GameObject pageObj = UIManager.ShowWindow(UIManager.GetTakeCoinWindow(), false);

            if (pageObj != null)
            {
                UITakeCoinPage page = pageObj.GetComponent<UITakeCoinPage>();
                if (page != null)
                {
                    page.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, roomEnter.gameid, this.mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, this.mChairID, true, 0L);
                }
            }
            // The seat number is parsed from the object name's second space-separated part with
            // the parentheses removed, so "PlayerInfo_3 (3)" gives 3. TryParse writes the root's
            // mCurSitNum directly, whether or not the window opened, and a part that is not a
            // number stores 0.
            if (int.TryParse(this.gameObject.name.Split(new char[1] { ' ' })[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetPointRoot().mCurSitNum))
            {
                UnityEngine.MonoBehaviour.print("cur Click is " + RootForPointGame.GetPointRoot().mCurSitNum);
            }
        }

        /// <summary>
        /// Same steps as OnSitdownButtonClick; OnEnable registers OnSitdownButtonClick on the
        /// button, not this method.
        /// </summary>
        private void OnSitdownClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetEnterRoomData();
            ClientProto.FixRoomTexasInfo fixInfo = UnityEngine.JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < fixInfo.minGold)
            {
                RootForPointGame.GetPointRoot().OpenTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(PointGame.PointGameTextKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            UnityEngine.Debug.Log("坐下:" + this.mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PointGameSoundKey.DOMINO_CLICK));
            long myCoin = LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin;
            UnityEngine.GameObject takeCoinObj = UIManager.ShowWindow(UIManager.GetTakeCoinWindow(), false);
            if (takeCoinObj != null)
            {
                UITakeCoinPage takeCoinPage = takeCoinObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.OpenTakeCoinPage(myCoin, fixInfo.minGold, fixInfo.maxGold, enterBody.gameid, this.mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, this.mChairID, true, 0L);
                }
            }
            // Takes the second space-separated part of the object name, such as "(0)" for
            // "PlayerInfo_0 (0)", which becomes 0 once the parentheses are removed.
            string seatName = this.gameObject.name.Split(new char[1] { ' ' })[1];
            if (int.TryParse(seatName.Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetPointRoot().mCurSitNum))
            {
                UnityEngine.MonoBehaviour.print("cur Click is " + RootForPointGame.GetPointRoot().mCurSitNum);
            }
        }
    }

}
