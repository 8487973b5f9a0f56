/*
 * Drives one seat of a card-table screen. Two poker view components sit under this object, one for
 * game mode and one for watch mode, and most public methods check mMode and forward the call to
 * the matching view, skipping it when that view reference is null. The seat also keeps its own
 * state: chair and room IDs, the occupant's ID and name, a running chip total for the current
 * betting turn, the last bet state as an int, and a playing flag. SetMode or SwitchMode clears
 * occupant data and picks the mode before SetData or SetPlayerData fills the seat, and
 * SetTurnFinish or FinishTurn empties it again. The invite and sit-down panels swap by mode and
 * occupancy, and a sit-down click checks the account coin against the room minimum before opening
 * the take-coin window.
 */
using ClientProto;
using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame4Player : MonoBehaviour
{
    /// <summary>
    /// View used while mMode is the game mode. Several methods compare it by reference with
    /// mUIGame4PlayerPokerWatch, and IsLocalPlayer treats differing references as a local seat.
    /// </summary>
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerGame;
    /// <summary>
    /// View used while mMode is the watch mode. When it is the same component as the game view, the
    /// reset paths call ResetPokerArray on it only once.
    /// </summary>
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;
    /// <summary>
    /// Container for the seat's poker visuals. It is shown while someone occupies the seat and
    /// hidden when the seat is empty or the turn finishes.
    /// </summary>
    [SerializeField]
    private GameObject mPokerRootObj;
    /// <summary>
    /// Invite panel. It is shown for an empty seat in game mode and hidden in watch mode or when
    /// the seat is occupied.
    /// </summary>
    [SerializeField]
    private GameObject mInviteRootObj;
    /// <summary>
    /// Sit-down panel. It is shown for an empty seat in watch mode through ShowSitdownRootObj,
    /// which also sets its child marker.
    /// </summary>
    [SerializeField]
    private GameObject mSitdownRootObj;
    [SerializeField]
    private Button mInviteButton;
    [SerializeField]
    private Button mSitdownButton;
    [SerializeField]
    private UIGame4Talk mTalk;
    /// <summary>
    /// Chip bubble used for bet and turn-end chip animations and reset by Init. The methods that
    /// use it do not null-check it, so it has to be assigned in the inspector.
    /// </summary>
    [SerializeField]
    private UIGame4PlayerChip mPlayerStartUpChip;
    /// <summary>
    /// Selects which view receives forwarded calls. Until SetMode or SwitchMode runs, it holds
    /// EnPlayerMode's default value. A value that is neither the game nor the watch member turns
    /// every mode-dispatching method into a no-op.
    /// </summary>
    private EnPlayerMode mMode;
    /// <summary>
    /// -1 marks a seat that has not yet been given a chair by SetData or SetPlayerData. It is not
    /// reset when the occupant is cleared.
    /// </summary>
    private int mChairID = -1;
    /// <summary>
    /// Occupant ID read back by GetID, GetUID and GetPlayerID. SetInitData and ClearData empty it,
    /// and it is only overwritten when SetData receives a non-null member.
    /// </summary>
    private string mID = string.Empty;
    private string mName = string.Empty;

    /// <summary>
    /// Passed to the take-coin window on sit-down, together with the chair ID, to identify where
    /// the request applies.
    /// </summary>
    private string mRoomID;
    /// <summary>
    /// Sum of the costs added through AddPlayerChips or AddTurnChips during this turn, passed to
    /// the view for the bet label. SetTurnChip and SetTurnAllChips set it directly, and the clear
    /// methods zero it.
    /// </summary>
    private long mTurnAllChip = 0;
    /// <summary>
    /// Holds an enTPBetState cast to int by the add-chip methods. ResetBetState and
    /// ResetPlayerLetPushState write 0 back.
    /// </summary>
    private int mBetState = 0;
    /// <summary>
    /// True while the seat takes part in the current hand. It is forwarded to ShowOutcardBg with
    /// the cool time, and IsPlayingState combines it with activeSelf.
    /// </summary>
    private bool mIsPlaying = false;

    /// <summary>
    /// Reveals hand cards with the view's default arguments and no delay parameter, the same as
    /// ShowBestCardsImmediately. When mMode matches neither member, nothing is shown.
    /// </summary>
    public void AddBestCardsImmediately()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard();
            }
        }
    }

    /// <summary>
    /// Forwards one step of the best-hand reveal to the current mode's view, passing the chair and
    /// card value through unchanged.
    /// </summary>
    public void ShowBestCardProcess(int chair, int cardValue)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowBestCardProcess(chair, cardValue);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBestCardProcess(chair, cardValue);
            }
        }
    }

    /// <summary>
    /// Overwrites the bet state without touching the running chip total. AddPlayerChips, by
    /// contrast, sets both.
    /// </summary>
    public void SetBetState(int value)
    {
        mBetState = value;
    }

    /// <summary>
    /// Removes the click handlers that OnEnable added. Without this, enable and disable cycles,
    /// such as those caused by SetMode, would stack listeners on the buttons.
    /// </summary>
    private void OnDisable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(OnInviteButtonClickEvent);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(OnSitdownButtonClickEvent);
        }
    }

    /// <summary>
    /// Hands a pot comparison result to the current mode's view. GetPairCardsTime does the same.
    /// </summary>
    public void TurnShowWinningFlushWalk(PotCmpRes res)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPotResult(res);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPotResult(res);
            }
        }
    }

    /// <summary>
    /// Looks up the card-dealing animation through GetUIGame4SendCardAnimation and starts it. A
    /// missing view or an unrecognised mode yields null, and the call is skipped.
    /// </summary>
    public void StartOutCards()
    {
        UIGame4SendCardAnimation anim = GetUIGame4SendCardAnimation();
        if (anim != null)
        {
            anim.ShowStartOutCards();
        }

    }

    /// <summary>
    /// Plays the lobby click sound and logs. OnInviteButtonClickEvent has the same body and is the
    /// handler OnEnable attaches to the invite button.
    /// </summary>
    private void OnInviteButtonClicked()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
        Debug.Log("邀请好友");
    }

    private void OnInviteButtonClickEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
        Debug.Log("邀请好友");
    }

    /// <summary>
    /// Ends the seat's turn in a fixed sequence. It hides the poker container, restores the
    /// empty-seat panel for the mode, hides result overlays and clears occupant data. It then plays
    /// the chip bubble for any remaining chips, and finally resets the card arrays and hides the
    /// watch view.
    /// </summary>
    public void SetTurnFinish(long chip)
    {
        // Cleared here first; SetInitData below clears it again together with the other occupant
        // fields.
        mIsPlaying = false;

        if (mPokerRootObj != null)
        {
            mPokerRootObj.gameObject.SetActive(false);
        }

        // Game mode offers the invite panel and watch mode offers the sit-down panel. With any
        // other mode, both panels keep their current state.
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }

            if (mSitdownRootObj != null)
            {
                ShowSitdownRootObj();
            }
        }

        // Hides result overlays on both views regardless of mode, so neither keeps showing the
        // last result.
        HideWinningFlushWalk();
        // Empties the ID, name, turn total and playing flag. The chair and room IDs and the bet
        // state survive, so the seat keeps its position for the next occupant.
        SetInitData();


        Debug.LogError("iTurnJetton:" + chip);
        // Only a positive amount plays the animation. For example, 0 or a negative value skips it,
        // while 200 plays the FOLD-type bubble with 200 and the last argument true.
        if (chip > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(ChipActionType.FOLD, chip, true);
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetPokerArray();
        }

        // Reference comparison: when both fields point at one component, it was already reset just
        // above, so it is not reset twice.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ResetPokerArray();
        }


        // The watch view is hidden after the reset regardless of mode; the game view keeps its
        // active state.
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Runs the same sequence as SetTurnFinish but clears occupant data through ClearData, which
    /// empties the same fields as SetInitData.
    /// </summary>
    public void FinishTurn(long chip)
    {
        mIsPlaying = false;

        if (mPokerRootObj != null)
        {
            mPokerRootObj.gameObject.SetActive(false);
        }

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }

            if (mSitdownRootObj != null)
            {
                ShowSitdownRootObj();
            }
        }

        HideWinningFlushWalk();
        ClearData();

        Debug.LogError("iTurnJetton:" + chip);
        if (chip > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(ChipActionType.FOLD, chip, true);
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetPokerArray();
        }

        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ResetPokerArray();
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    public string GetID()
    {
        return mID;
    }

    /// <summary>
    /// Re-initialises the chip bubble, removing any chips shown for this seat. ClearBubbleUpChip
    /// does the same.
    /// </summary>
    public void ClearPlayerStartUpChip()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// Reveals the current mode's hand cards after the given delay. Unlike
    /// ShowBestCardsImmediately, it calls the view without a null check. ShowBestCardsWithDelay is
    /// identical.
    /// </summary>
    public void ShowBestCards(float delay = 0)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowHandCard(delay);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowHandCard(delay);
        }
    }

    /// <summary>
    /// 玩家进入
    /// </summary>
    public void SetData(RoomMember data, int chairID, string roomid)
    {
        // Chair and room are stored even for a null member, so an empty seat still knows which
        // chair a sit-down request refers to.
        mChairID = chairID;
        mRoomID = roomid;
        // Clears the chip bubble, resets each distinct card array and hides results before the new
        // occupant is drawn, so nothing from the previous occupant stays visible.
        RefreshUI();

        // A non-null member makes this an occupied seat. A null member makes it an empty seat that
        // shows the invite or sit-down panel depending on mode.
        if (data != null)
        {
            mID = data.id;
            mName = data.name;

            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }

            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }

            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }

            // Only the view of the current mode is activated and given the member's status; the
            // other view is hidden.
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetSelfStatus(data);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.SetSelfStatus(data);
                }
            }

        }
        else
        {
            // For an empty seat, mID and mName keep whatever they held before, since only the
            // occupied branch assigns them.
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            // With an empty seat, the game view is activated and the watch view hidden in both
            // modes.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    ShowSitdownRootObj();
                }
            }
        }
    }

    /// <summary>
    /// Returns false for every call; CheckAllinPush does the same.
    /// </summary>
    public bool CheckAllinAllshow()
    {
        return false;
    }

    public void ResetBetState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// Reads the balance from the current mode's view rather than from a stored field. The fallback
    /// below returns 0 when the view is missing or the mode matches neither member.
    /// </summary>
    public long GetChips()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetLocalBalance();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetLocalBalance();
            }
        }
        return 0;
    }

    public void HideBestCards()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideBestCards();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideBestCards();
            }
        }
    }

    /// <summary>
    /// Calls the view's Clear. ClearAllinState does exactly the same.
    /// </summary>
    public void ClearPokerNumAndAllin()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.Clear();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Clear();
            }
        }
    }

    public void ClearAllinState()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.Clear();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Clear();
            }
        }
    }

    public bool CheckAllinPush()
    {
        return false;
    }

    /// <summary>
    /// Returns the dealing animation of the current mode's view, or null when that view is missing
    /// or the mode matches neither member. StartOutCards and AllInShowCard check for that null.
    /// </summary>
    public UIGame4SendCardAnimation GetUIGame4SendCardAnimation()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetSendCardAnimation();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
        }

        return null;
    }

    /// <summary>
    /// Hides results on both views regardless of mode. HideWinningFlushWalk is identical.
    /// </summary>
    public void HideAllCards()
    {

        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.HidePlayerResult();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.HidePlayerResult();
        }

    }

    public void HideWinningFlushWalk()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.HidePlayerResult();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.HidePlayerResult();
        }
    }

    /// <summary>
    /// Returns the view's local balance, the same value as GetChips, not mTurnAllChip. GetTurnChip
    /// and GetChipsAll return the running turn total.
    /// </summary>
    public long GetTurnChips()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetLocalBalance();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetLocalBalance();
            }
        }

        return 0;
    }

    /// <summary>
    /// Resets the seat visuals without touching data fields. It clears the chip bubble, resets each
    /// distinct card array once and hides results. ResetPlayerView is identical.
    /// </summary>
    public void RefreshUI()
    {
        ClearPlayerStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetPokerArray();
        }
        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            mUIGame4PlayerPokerWatch.ResetPokerArray();
        }
        HideWinningFlushWalk();
    }

    public void SetBetStateValue(int value)
    {
        mBetState = value;
    }

    // 坐下
    private void OnSitdownButtonClicked()
    {
        // Same flow as OnSitdownButtonClickEvent, which is the handler OnEnable attaches to the
        // sit-down button.
        ClientProto.SC_CMD_ROOM_ENTER_body data = LMMonoSingleton<LobbyManager>.GetInstance().GetEnterRoomData();
        ClientProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(data.roomInfo.fixRoomPrivate);

        if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < fixRoomTexasInfo.minGold)
        {
            UIGame4Root.GetInstance().OpenTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocalizationTextData.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }


        Debug.Log("坐下:" + mChairID);
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);

        long totalcoin = LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin;

        GameObject obj = UIManager.ShowWindow(UIManager.GetTakeCoinWindow(), false);
        if (obj != null)
        {
            UITakeCoinPage page = obj.GetComponent<UITakeCoinPage>();
            if (page != null)
            {
                page.OpenTakeCoinPage(totalcoin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, data.gameid, mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID, true, 0);
            }
        }
    }

    /// <summary>
    /// Same as TurnShowWinningFlushWalk: passes the pot result to the current view.
    /// </summary>
    public void GetPairCardsTime(PotCmpRes data)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPotResult(data);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPotResult(data);
            }
        }
    }

    /// <summary>
    /// Shows the turn background with the given cool time, passing the current mIsPlaying along.
    /// SetIsPlaying or SetPlayIsTurn has to run first if the flag should change. NotifyActivePlayer
    /// is identical.
    /// </summary>
    public void NotifyActiveWhichPlayer(long iCoolTime)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowOutcardBg(iCoolTime, mIsPlaying);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowOutcardBg(iCoolTime, mIsPlaying);
            }
        }
    }

    public void NotifyActivePlayer(long iCoolTime)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowOutcardBg(iCoolTime, mIsPlaying);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowOutcardBg(iCoolTime, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// Uses activeSelf, the object's own flag, so a seat under an inactive parent can still report
    /// true. IsInPlaying gives the same result.
    /// </summary>
    public bool IsPlayingState()
    {
        bool res = false;
        if (this.gameObject.activeSelf)
        {

            if (mIsPlaying)
                res = true;
        }

        return res;
    }

    public bool IsInPlaying()
    {
        bool res = false;
        if (this.gameObject.activeSelf && mIsPlaying)
        {
            res = true;
        }

        return res;
    }


    /// <summary>
    /// Attaches the same two handlers as OnEnable; RemoveButtonListeners and OnDisable take them
    /// off.
    /// </summary>
    private void AddButtonListeners()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(OnInviteButtonClickEvent);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(OnSitdownButtonClickEvent);
        }
    }

    /// <summary>
    /// Running total accumulated this turn, not the balance. GetChipsAll is identical.
    /// </summary>
    public long GetTurnChip()
    {
        return mTurnAllChip;
    }

    private void Start()
    {

    }

    public string GetUID()
    {
        return mID;
    }


    /// <summary>
    /// Same as HideBestCards: hides best cards on the current mode's view only.
    /// </summary>
    public void HideWinningBestCards()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideBestCards();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideBestCards();
            }
        }
    }

    /// <summary>
    /// 切换模式
    /// </summary>
    public void SetMode(EnPlayerMode mode, bool isOpen)
    {
        // Clears occupant data before the mode changes. The bet state, chair and room are kept.
        SetInitData();
        mMode = mode;
        // Changing the active state here fires OnEnable or OnDisable, which adds or removes the
        // button listeners.
        gameObject.SetActive(isOpen);
    }

    public int GetBetState()
    {
        return mBetState;
    }

    /// <summary>
    /// Each enable adds one listener per button, and OnDisable removes it, so each enable and
    /// disable cycle leaves one registration.
    /// </summary>
    private void OnEnable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(OnInviteButtonClickEvent);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(OnSitdownButtonClickEvent);
        }
    }


    private void OnSitdownButtonClickEvent()
    {
        // Room settings arrive as a JSON string inside the enter-room data and are parsed with
        // JsonUtility into FixRoomTexasInfo on every click.
        ClientProto.SC_CMD_ROOM_ENTER_body data = LMMonoSingleton<LobbyManager>.GetInstance().GetEnterRoomData();
        ClientProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(data.roomInfo.fixRoomPrivate);

        // Example: a coin balance of 500 with minGold 1000 shows the localized tip and stops here.
        // A balance of 1000 or more continues.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < fixRoomTexasInfo.minGold)
        {
            UIGame4Root.GetInstance().OpenTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocalizationTextData.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);

        // The whole account coin is read again and passed on with the room's minimum and maximum
        // gold.
        long totalcoin = LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin;

        // If the window object or its UITakeCoinPage component is missing, the click ends after
        // the sound without further effect.
        GameObject obj = UIManager.ShowWindow(UIManager.GetTakeCoinWindow(), false);
        if (obj != null)
        {
            UITakeCoinPage page = obj.GetComponent<UITakeCoinPage>();
            if (page != null)
            {
                // Passes the game ID, room ID, the sit-down open type and this seat's chair,
                // followed by the constants true and 0.
                page.OpenTakeCoinPage(totalcoin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, data.gameid, mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID, true, 0);
            }
        }
    }


    /// <summary>
    /// 显示牌型动画
    /// </summary>
    public void ShowPokerPatternAnimation(CmpPlayer data, int[] bestPos)
    {
        // Passes the compared player and the positions of their best cards to the current view.
        // TurnShowPair is identical.
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCardWinner(data, bestPos);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCardWinner(data, bestPos);
            }
        }
    }

    /// <summary>
    /// 显示成牌
    /// </summary>
    public void ShowHandCards(int[] handcards, bool isShake)
    {
        // This check only logs. The cards are opened either way.
        if (IsLocalPlayer())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.OpenHandCards(handcards, isShake);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.OpenHandCards(handcards, isShake);
            }
        }
    }

    /// <summary>
    /// Identical to ShowHandCards, including the log for a local seat.
    /// </summary>
    public void ShowPlayerHandCards(int[] handcards, bool isShake)
    {
        if (IsLocalPlayer())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.OpenHandCards(handcards, isShake);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.OpenHandCards(handcards, isShake);
            }
        }
    }

    /// <summary>
    /// Replaces the turn total rather than adding to it. SetTurnChip is identical.
    /// </summary>
    public void SetTurnAllChips(long iTurnAllChip)
    {
        Debug.LogError("SetTurnChip：" + iTurnAllChip);
        mTurnAllChip = iTurnAllChip;
    }

    /// <summary>
    /// Same as ShowBestCards, with no null check on the view.
    /// </summary>
    public void ShowBestCardsWithDelay(float delay = 0)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowHandCard(delay);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowHandCard(delay);
        }
    }

    // 设置名字
    public void SetName(string userName, float coolTime)
    {
        // The name is written only on the game view, and only in game mode when the two views are
        // different components. The cool time is not used.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetNickName(userName);
            }
        }
    }

    /// <summary>
    /// Same condition as SetName, folded into one test.
    /// </summary>
    public void SetPlayerName(string userName, float coolTime)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetNickName(userName);
        }
    }

    /// <summary>
    /// Resets occupant fields only. Views, chair, room, mode and bet state are untouched. ClearData
    /// is identical.
    /// </summary>
    private void SetInitData()
    {
        mID = string.Empty;
        mName = string.Empty;

        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    private void ClearData()
    {
        mID = string.Empty;
        mName = string.Empty;

        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    /// <summary>
    /// Adds one bet to the turn total, stores the bet state and refreshes the bet label on the
    /// current view.
    /// </summary>
    public void AddPlayerChips(enTPBetState eStatus, long cost)
    {
        // The bubble animation plays only when neither view object is active itself. If either
        // view is active, no bubble is shown.
        bool shouldShowAnimation = true;

        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            shouldShowAnimation = false;
        }

        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            shouldShowAnimation = false;
        }

        // Example: with both views inactive, a cost of 100 plays the bubble with 100. A cost of 0
        // never animates but still updates the state and label.
        if (shouldShowAnimation && cost > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(ChipActionType.FOLD, cost, false);
        }

        Debug.LogError("AddTurnChip：" + cost);
        // There is no cap or sign check. A total of 100 plus a cost of 300 gives 400, and a
        // negative cost lowers the total.
        mTurnAllChip += cost;
        mBetState = (int)eStatus;

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                // The view receives the cumulative total, not the single cost. After the example
                // above it would receive 400, not 300.
                mUIGame4PlayerPokerGame.ShowBetState(eStatus, mTurnAllChip);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBetState(eStatus, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// Same logic as AddPlayerChips: optional bubble, accumulate, store state, refresh label.
    /// </summary>
    public void AddTurnChips(enTPBetState eStatus, long cost)
    {
        bool shouldShowAnimation = true;

        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            shouldShowAnimation = false;
        }

        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            shouldShowAnimation = false;
        }

        if (shouldShowAnimation && cost > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(ChipActionType.FOLD, cost, false);
        }

        Debug.LogError("AddTurnChip：" + cost);
        mTurnAllChip += cost;
        mBetState = (int)eStatus;

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowBetState(eStatus, mTurnAllChip);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBetState(eStatus, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// 显示坐下按钮
    /// </summary>
    public void ShowSitdownRootObj()
    {
        // The button is enabled in both branches; only the child named "jiantou" differs.
        // Transform.Find looks that name up among direct children, so the child has to exist
        // there.
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);

            // The threshold is twice GetLetBet. With a value of 50, a balance below 100 hides the
            // child, and 100 or more shows it.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < UIGame4Root.GetInstance().GetLetBet() * 2)
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Sets the displayed chip count on the current view. It does not change mTurnAllChip.
    /// SetPlayerChips is identical.
    /// </summary>
    public void SetTurnChips(long iTurnAllChip)
    {
        Debug.LogError("SetChips:" + GetChairID() + ":" + iTurnAllChip);
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChips(iTurnAllChip, false);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChips(iTurnAllChip, false);
            }
        }
    }

    /// <summary>
    /// Same as ClearPlayerStartUpChip.
    /// </summary>
    public void ClearBubbleUpChip()
    {
       mPlayerStartUpChip.Init();
    }


    /// <summary>
    /// Forwards the total bet, rate and result to the current view's win or lose display.
    /// ShowWinOrLose is identical.
    /// </summary>
    public void ShowSpecialWinningFlushWalk(long TotalBetValue, long Rate, long Result)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinorLose(TotalBetValue, Rate, Result);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinorLose(TotalBetValue, Rate, Result);
            }
        }
    }

    public void ShowWinOrLose(long TotalBetValue, long Rate, long Result)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinorLose(TotalBetValue, Rate, Result);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinorLose(TotalBetValue, Rate, Result);
            }
        }
    }

    //显示玩家操作信息
    public void ShowPlayerAct(hisMemberInfo player, bool bFirst)
    {
        // This display always uses the game view, whatever mMode holds, and mMode is not changed.
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }

        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        // bIsSet decides whether the entry occupies this seat. An unset entry shows the invite
        // panel even in watch mode.
        if (player.bIsSet)
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }

            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }

            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.InitPlayerInfo(player, bFirst);
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }

            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }

            // Clears the card array so no earlier hand stays on the now-empty seat.
            mUIGame4PlayerPokerGame.ResetPokerArray();
        }

    }

    /// <summary>
    /// Same as ShowSitdownRootObj.
    /// </summary>
    public void SetSitdown()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);

            if (LMMonoSingleton<LoginManager>.GetInstance().GetOwnerAccount().coin < UIGame4Root.GetInstance().GetLetBet() * 2)
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }
        }

    }

    // 清除本轮下注数据
    public void ClearTurnChip()
    {
        Debug.LogError("clearTurnChip");
        // Only the turn total is cleared. The bet state stays, so GetBetState still returns the
        // last action.
        mTurnAllChip = 0;
    }

    /// <summary>
    /// Decided purely by reference comparison of the two views. Distinct components count as local;
    /// equal references, including both being null, do not. CheckPlayShowTrueAll uses the same
    /// test.
    /// </summary>
    public bool IsLocalPlayer()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    public void TurnShowPair(CmpPlayer player, int[] bestPos)
    {

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCardWinner(player, bestPos);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCardWinner(player, bestPos);
            }
        }
    }

    /// <summary>
    /// Hides the result on the current mode's view only, unlike HideWinningFlushWalk, which hides
    /// both views. CheckWinningFlush is identical.
    /// </summary>
    public void CheckWinningFlushWalk()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePlayerResult();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePlayerResult();
            }
        }
    }

    public void CheckWinningFlush()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePlayerResult();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePlayerResult();
            }
        }
    }

    /// <summary>
    /// Forwards straight to the talk component without a null check. ShowTalk is identical.
    /// </summary>
    public void ShowBubbleUpTalk(bool bShow, string msg, Sprite[] emoji)
    {
        mTalk.ShowBubbleUpTalk(bShow, msg, emoji);
    }

    public void ShowTalk(bool bShow, string msg, Sprite[] emoji)
    {
        mTalk.ShowBubbleUpTalk(bShow, msg, emoji);
    }

    /// <summary>
    /// Resets only the current mode's card array. ClearPokers is identical.
    /// </summary>
    public void ClearPokerNum()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetPokerArray();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
        }
    }

    public void ClearPokers()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetPokerArray();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetPokerArray();
            }
        }
    }

    /// <summary>
    /// SetPlayIsTurn writes the same flag.
    /// </summary>
    public void SetIsPlaying(bool value)
    {
        mIsPlaying = value;
    }

    /// <summary>
    /// Same steps and branches as SetData.
    /// </summary>
    public void SetPlayerData(RoomMember data, int chairID, string roomid)
    {
        mChairID = chairID;
        mRoomID = roomid;
        RefreshUI();

        if (data != null)
        {
            mID = data.id;
            mName = data.name;

            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }

            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }

            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetSelfStatus(data);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.SetSelfStatus(data);
                }
            }
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    ShowSitdownRootObj();
                }
            }
        }
    }

    /// <summary>
    /// Same as ResetBetState: writes 0 to the bet state.
    /// </summary>
    public void ResetPlayerLetPushState()
    {
        mBetState = 0;
    }

    public string GetPlayerID()
    {
        return mID;
    }

    public int GetChairID()
    {
        return mChairID;
    }

    public int GetChair()
    {
        return mChairID;
    }

    /// <summary>
    /// Closes the chip bubble only when its Y scale is exactly 1.0, so a bubble still scaling is
    /// left alone. It then plays the view's active effect. CloseBubbleUp is identical.
    /// </summary>
    public void DismissBubbleUp()
    {
       if (mPlayerStartUpChip.transform.localScale.y==1.0f)
        {
            mPlayerStartUpChip.CloseUpAnimation();
        }
       
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowLocalActiveEffect();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowLocalActiveEffect();
            }
        }
    }

    /// <summary>
    /// Swaps panels only when the panel being replaced is currently active. True turns a visible
    /// invite panel into the sit-down panel; false does the reverse. Otherwise nothing changes.
    /// SwitchInviteSitDownButton is identical.
    /// </summary>
    public void EnableInviteSitDownButton(bool value)
    {
        if (value)
        {
            if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
            {
                mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null)
                {
                    ShowSitdownRootObj();
                }
            }
        }
        else
        {

            if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
            {
                mSitdownRootObj.gameObject.SetActive(false);
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Same as GetTurnChip.
    /// </summary>
    public long GetChipsAll()
    {
        return mTurnAllChip;
    }

    public void ShowBestCardsImmediately()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard();
            }
        }
    }

    /// <summary>
    /// Toggles the turn background without a cool time. SetOutcardBg is identical.
    /// </summary>
    public void ShowOutcardBg(bool value)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowOutcardBg(value);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowOutcardBg(value);
            }
        }
    }

    public void SetOutcardBg(bool value)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowOutcardBg(value);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowOutcardBg(value);
            }
        }
    }

    public bool GetIsPlaying()
    {
        return mIsPlaying;
    }

    public bool IsPlaying()
    {
        return mIsPlaying;
    }

    /// <summary>
    /// Returns the current view's head transform, or null when that view is missing or the mode
    /// matches neither member. GetPokerTransform returns the same transform.
    /// </summary>
    public Transform GetPlayerTransform()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetHeadTransform();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetHeadTransform();
            }
        }
        return null;
    }

    public Transform GetPokerTransform()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetHeadTransform();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetHeadTransform();
            }
        }
        return null;
    }

    /// <summary>
    /// With bAnim true, returns the tween from the current view's ShowZhuangJia. With bAnim false,
    /// switches it off on both views and returns null. Null is also returned when the view is
    /// missing, so callers must accept a null tween. ShowEffectAnimation is identical.
    /// </summary>
    public Tween ShowDragAnimation(bool bAnim, Transform tran, bool bFirstPlayer = false)
    {
        if (bAnim)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ShowZhuangJia(true, tran, bFirstPlayer);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ShowZhuangJia(true, tran, bFirstPlayer);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowZhuangJia(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowZhuangJia(false, null, false);
            }
        }
        return null;
    }

    public Tween ShowEffectAnimation(bool bAnim, Transform tran, bool bFirstPlayer = false)
    {
        if (bAnim)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ShowZhuangJia(true, tran, bFirstPlayer);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ShowZhuangJia(true, tran, bFirstPlayer);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowZhuangJia(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowZhuangJia(false, null, false);
            }
        }
        return null;
    }

    public void SetPlayIsTurn(bool isTurn)
    {
        mIsPlaying = isTurn;
    }

    public int GetBetOp()
    {
        return mBetState;
    }

    public string GetPlayerName()
    {
        return mName;
    }

    /// <summary>
    /// Same as ShowPlayerAct.
    /// </summary>
    public void ShowPlayerHistory(hisMemberInfo player, bool bFirst)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }

        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        if (player.bIsSet)
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }

            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }

            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.InitPlayerInfo(player, bFirst);
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }

            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }

            mUIGame4PlayerPokerGame.ResetPokerArray();
        }
    }

    public void ClearTurnChips()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    /// <summary>
    /// Same as SetMode, clearing through ClearData.
    /// </summary>
    public void SwitchMode(EnPlayerMode mode, bool isOpen)
    {
        ClearData();
        mMode = mode;
        gameObject.SetActive(isOpen);
    }

    public void CloseBubbleUp()
    {
        if (mPlayerStartUpChip.transform.localScale.y == 1.0f)
        {
            mPlayerStartUpChip.CloseUpAnimation();
        }

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowLocalActiveEffect();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowLocalActiveEffect();
            }
        }
    }

    /// <summary>
    /// Same as ShowBestCardProcess.
    /// </summary>
    public void ShowBestCardStep(int chair, int cardValue)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowBestCardProcess(chair, cardValue);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBestCardProcess(chair, cardValue);
            }
        }
    }

    public void SwitchInviteSitDownButton(bool value)
    {
        if (value)
        {
            if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
            {
                mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null)
                {
                    ShowSitdownRootObj();
                }
            }
        }
        else
        {

            if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
            {
                mSitdownRootObj.gameObject.SetActive(false);
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Drops the serialized view, panel and button references, after which the null-guarded methods
    /// do nothing. The talk and chip-bubble references are kept.
    /// </summary>
    private void ClearInitData()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// Removes the handlers that AddButtonListeners or OnEnable attach.
    /// </summary>
    private void RemoveButtonListeners()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(OnInviteButtonClickEvent);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(OnSitdownButtonClickEvent);
        }
    }

    /// <summary>
    /// Same as StartOutCards.
    /// </summary>
    public void AllInShowCard()
    {
        UIGame4SendCardAnimation anim = GetUIGame4SendCardAnimation();
        if (anim != null)
        {
            anim.ShowStartOutCards();
        }
    }

    /// <summary>
    /// Same as GetUIGame4SendCardAnimation.
    /// </summary>
    public UIGame4SendCardAnimation GetCurrentSendAnim()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetSendCardAnimation();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
        }
        return null;
    }



    /// <summary>
    /// Same as RefreshUI.
    /// </summary>
    public void ResetPlayerView()
    {
        ClearBubbleUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetPokerArray();
        }
        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            mUIGame4PlayerPokerWatch.ResetPokerArray();
        }
        HideWinningFlushWalk();
    }

    private void Prepare()
    {

    }

    /// <summary>
    /// Same as SetTurnAllChips.
    /// </summary>
    public void SetTurnChip(long iTurnAllChip)
    {
        Debug.LogError("SetTurnChip：" + iTurnAllChip);
        mTurnAllChip = iTurnAllChip;
    }

    /// <summary>
    /// 显示顶牌
    /// </summary>
    public void HandCardTop(int[] cards, bool isShake = false, float delay = 0)
    {
        // Logs when the seat is not local, but still adds the top cards.
        if (!IsLocalPlayer())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.AddHandTop(cards, isShake, delay);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.AddHandTop(cards, isShake, delay);
        }
    }

    /// <summary>
    /// Identical to HandCardTop.
    /// </summary>
    public void ShowHandCardTop(int[] cards, bool isShake = false, float delay = 0)
    {
        if (!IsLocalPlayer())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.AddHandTop(cards, isShake, delay);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.AddHandTop(cards, isShake, delay);
        }
    }

    /// <summary>
    /// Same as SetTurnChips.
    /// </summary>
    public void SetPlayerChips(long value)
    {
        Debug.LogError("SetChips:" + GetChair() + ":" + value);
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChips(value, false);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChips(value, false);
            }
        }
    }

    /// <summary>
    /// Same test as IsLocalPlayer.
    /// </summary>
    public bool CheckPlayShowTrueAll()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Releases the same set of serialized references as ClearInitData when the object is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }
}
