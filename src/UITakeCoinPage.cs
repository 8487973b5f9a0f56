/*
 * Lets the player choose how much money to take to a table, between a minimum and a maximum, then
 * sends the matching request to the server. OpenTakeCoinPage sets the limits, step and starting
 * amount. The add and subtract buttons, the scrollbar and the numeric pad (through OnSetTakeMoney)
 * then change mTakeMoney, and each change refreshes the scrollbar, the amount text and the buy
 * button. The buy button either opens a bank page, when the amount exceeds the player's money, or
 * sends a sit-down, enter-room or add-chips request chosen by mOpenType and closes the page.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientProto;

public class UITakeCoinPage : MonoBehaviour
{

    /// <summary>
    /// Values for mOpenType, selecting which request OnBuyBtnClicked sends.
    /// </summary>
    public const int OPENTYPE_ENTER_ROOM = 0;

    public const int OPENTYPE_SITDOWN = 1;

    public const int OPENTYPE_ADDCHIPS = 2;

    [SerializeField]
    private Text mAllMoneyText;

    [SerializeField]
    private Text mTakeMoneyText;

    [SerializeField]
    private Scrollbar mTakeScrollBar;

    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    [SerializeField]
    private Button mAddBtn;

    [SerializeField]
    private Button mSubBtn;

    [SerializeField]
    private Button mBuyBtn;

    [SerializeField]
    private Button mCloseBtn;

    [SerializeField]
    private Image mDragMark;


    [SerializeField]
    private Text mMinMaxText;

    [SerializeField]
    private Text mBuyBtnText;

    [SerializeField]
    private Sprite mBuySprite;

    [SerializeField]
    private Sprite mAddSprite;

    [SerializeField]
    private Sprite mGraySprite;

    [SerializeField]
    private Button mShowInputBtn;

    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    //坐下的ID
    private int mChairId = -1;

    /// <summary>
    /// 当前的GameId
    /// </summary>
    private string mGameId = string.Empty;

    private string mRoomId = string.Empty;

    private int mOpenType = -1;


    /// <summary>
    /// Money the player holds, as passed to OpenTakeCoinPage; an amount above it switches the buy
    /// button into bank mode.
    /// </summary>
    private long mAllMoney = 0;

    /// <summary>
    /// Lower bound for mTakeMoney; when adding chips it is raised to the chips already held if
    /// those are larger.
    /// </summary>
    private long mMinMoney = 0;

    /// <summary>
    /// Upper bound; OpenTakeCoinPage closes the page unless it exceeds mMinMoney, so the scrollbar
    /// ratio never divides by zero.
    /// </summary>
    private long mMaxMoney = 0;

    /// <summary>
    /// Amount one add or subtract press moves, and the grid the scrollbar snaps to.
    /// </summary>
    private long mStepMinMoney = 0;

    /// <summary>
    /// 携带的积分
    /// </summary>
    private long mTakeMoney = 0;

    //是否是兑换筹码
    private bool mIsBuyNow = false;


    /// <summary>
    /// Frame in which code last set the amount. Assigning mTakeScrollBar.value fires
    /// onValueChanged, and HandleScorllBarEvent ignores events from this frame so that echo does
    /// not re-snap the amount to the step grid.
    /// </summary>
    private int mAddSubFrameCount = -1;


    /// <summary>
    /// Stretches the drag mark to the given fraction of the scrollbar's width, keeping its height.
    /// </summary>
    public void UpdateDragMarkSize(float value)
    {
        mDragMark.GetComponent<RectTransform>().sizeDelta = new Vector2(value * mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, mDragMark.GetComponent<RectTransform>().sizeDelta.y);
    }



    private void OnBuyBtnClicked()
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);

        // Buy mode sends nothing; it opens the bank page only when logged in with CheckBankRule
        // false, and then only off the live app identifier or on the Windows player, otherwise the
        // click does nothing and the page stays open.
        if (mIsBuyNow)
        {
            if (LoginManager.GetInstance().IsLoggedIn() && !LoginManager.GetInstance().CheckBankRule())
            {
                if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    GameObject obj = UIManager.ShowWindow(COpenPage.NORMAL_PAGE_BANKPAGE_PREFAB_PATH, false);
                    if (obj != null)
                    {
                        // IsBankRequireRule picks the bank page component and the OpenBankPage
                        // overload to call.
                        if (LoginManager.IsBankRequireRule)
                        {
                            UIBankPageForVertical tempBank = obj.GetComponent<UIBankPageForVertical>();
                            if (tempBank != null)
                            {

                                tempBank.OpenBankPage(true, false, mRoomId, false);
                            }
                        }
                        else
                        {
                            UIBankPage tempBank = obj.GetComponent<UIBankPage>();
                            if (tempBank != null)
                            {

                                tempBank.OpenBankPage(true, false, mRoomId);
                            }
                        }
                    }
                }
            }

        }
        else
        {
            // Whichever game root exists reports whether the chosen chair is taken; if it is, a
            // tip is shown and the page closes without sending.
            if (UIGame4Root.GetInstance() != null && UIGame4Root.GetInstance().CheckChairOut(mChairId))
            {

                UIGame4Root.GetInstance().OpenTipPage(LocManager.GetInstance().GetString(global::LocalConstKey.KEY_SEAT_HAVE_PLAYER));
                UIManager.ClosePage(gameObject);

                return;
            }

            if (UIGame5Root.GetInstance() != null && UIGame5Root.GetInstance().CheckChairStatus(mChairId))
            {

                UIGame5Root.GetInstance().OpenTipPage(LocManager.GetInstance().GetString(global::LocalConstKey.KEY_SEAT_HAVE_PLAYER));
                UIManager.ClosePage(gameObject);

                return;
            }

            if (mOpenType == OPENTYPE_SITDOWN)
            {

                if (UIGame5Root.GetInstance() != null)
                {
                    UIGame5Root.GetInstance().ShowWaitingSitdown(true);
                }

                // The chair, room and chosen amount go to the server as a JSON sit-down command.
                CS_CMD_ROOM_SITDOWN mSendData = new CS_CMD_ROOM_SITDOWN();
                mSendData.cmd = (short)Cmd.CMD_Sent.CMD_ROOM_SITDOWN;
                mSendData.body = new CS_CMD_ROOM_SITDOWN_body();
                mSendData.body.chair = mChairId;
                mSendData.body.roomid = mRoomId;
                mSendData.body.takeInJetton = mTakeMoney;
                string msg = JsonUtility.ToJson(mSendData);
                NetClient.Send(mSendData.cmd, msg);
            }
            else if (mOpenType == OPENTYPE_ENTER_ROOM)
            {
                Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                LobbyManager.GetInstance().SendRoomEnter(mGameId, mRoomId, mTakeMoney);
            }
            else if (mOpenType == OPENTYPE_ADDCHIPS)
            {
                LobbyManager.GetInstance().SendAddChipsAsk(mGameId, mTakeMoney);
            }

            // Reached for every open type, including an unknown one that sends nothing.
            UIManager.ClosePage(gameObject);
        }
    }

    private void OnCloseBtnClicked()
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.ClosePanel);

        UIManager.ClosePage(gameObject);
    }

    private void OnShowInputNumBtnClick()
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);

        mInputNumPage.ClearNowNum();

        mInputNumPage.gameObject.SetActive(true);
    }



    /// <summary>
    /// Entry point for the numeric pad; clamps the typed value into the range, so 999999 with a
    /// maximum of 20000 becomes 20000 and 0 becomes the minimum.
    /// </summary>
    public void OnSetTakeMoney(long value)
    {
        mTakeMoney = value;

        if (mTakeMoney >= mMaxMoney)
        {
            mTakeMoney = mMaxMoney;
        }

        if (mTakeMoney <= mMinMoney)
        {
            mTakeMoney = mMinMoney;
        }

        // Marks this frame so the scrollbar update below is not fed back through
        // HandleScorllBarEvent.
        mAddSubFrameCount = Time.frameCount;
        ChangeScrollValue();
        ChangeTakeMoneyText();
        ChangeBuyBtnState();
    }

    /// <summary>
    /// Assigned to mScrollClickBar.onPointDown, so a press on that bar is passed to the scrollbar
    /// as a drag.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        mTakeScrollBar.OnDrag(eventData);
        Debug.LogError("eventDataDrag:" + eventData.delta + ":" + eventData.position + ":" + eventData.pressPosition + ":" + eventData.scrollDelta);
    }

    #region public methods

    /// <summary>
    /// Must run before the page is used: stores the request context, derives the limits and step,
    /// shows the starting amount and, when needSend is true, tells the server that the input page
    /// opened for this game and seat.
    /// </summary>
    public void OpenTakeCoinPage(long allMoney, long minMoney, long maxMoney, string gameId, string roomId, int openType, int chairId = -1, bool needSend = true, long jettonMoney = 0)
    {
        mRoomId = roomId;
        mGameId = gameId;
        mOpenType = openType;
        mChairId = chairId;

        mAllMoney = allMoney;
        mMinMoney = minMoney;
        // When adding chips, the minimum rises to jettonMoney, the chips already held, if that is
        // larger.
        if (openType == OPENTYPE_ADDCHIPS)
        {
            if (jettonMoney > mMinMoney)
            {
                mMinMoney = jettonMoney;
            }
        }

        // Logged in with CheckBankRule false, the maximum stays maxMoney, which lets the amount
        // exceed the player's money, except on the live app identifier or when adding chips; every
        // other case caps it at allMoney.
        if (!LoginManager.GetInstance().CheckBankRule() && LoginManager.GetInstance().IsLoggedIn())
        {
            mMaxMoney = maxMoney;

            if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || openType == OPENTYPE_ADDCHIPS)
            {
                mMaxMoney = allMoney < maxMoney ? allMoney : maxMoney;
            }
        }
        else
        {
            mMaxMoney = allMoney < maxMoney ? allMoney : maxMoney;
        }

        // The step is derived from the raw maxMoney, not the clamped limit. For example, maxMoney
        // 20000 gives a step of 100; a maximum below 200 steps by 1.
        mStepMinMoney = Math.Max(1, maxMoney / 200);

        // The notice shows the raw minMoney and maxMoney, not the adjusted limits.
        mMinMaxText.text = LocManager.GetInstance().GetString(LocalConstKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + CTools.GetCellMoneyString(minMoney, 2) + "/" + CTools.GetCellMoneyString(maxMoney, 2);


        // Starts at the smaller of allMoney and maxMoney, lifted to the raw minMoney: allMoney
        // 5000, minMoney 1000 and maxMoney 20000 start at 5000.
        mTakeMoney = allMoney > maxMoney ? maxMoney : allMoney;

        if (mTakeMoney < minMoney)
        {
            mTakeMoney = minMoney;
        }

        #region 装饰，添加筹码需要显示，扣掉

        // 添加筹码需要先显示总带入，然后显示扣掉的，这样就是实际带入了
        mAllMoneyText.text = TextUtility.FormatNumber(allMoney - jettonMoney);

        mAddSubFrameCount = Time.frameCount;
        // No range to choose from, so the page closes before the scrollbar ratio is computed.
        if (mMaxMoney <= mMinMoney)   //小于
        {
            UIManager.ClosePage(gameObject);
            return;
        }

        ChangeScrollValue();
        ChangeBuyBtnState();
        ChangeTakeMoneyText();

        #endregion 

        if (needSend)
        {
            CS_OPEN_INPUT_MONEY mCD = new CS_OPEN_INPUT_MONEY()
            {
                cmd = (short)Cmd.CMD_Sent.OPEN_INPUT_MONEY,

                gameid = gameId,

                sitNum = chairId,

            };

            string msg = JsonUtility.ToJson(mCD);
            NetClient.Send(mCD.cmd, msg);
        }

    }

    #endregion


    /// <summary>
    /// Buy mode is on exactly when the amount exceeds the money held. The button then shows the buy
    /// sprite and label only when logged in with CheckBankRule false; otherwise it shows the gray
    /// sprite with the add label.
    /// </summary>
    private void ChangeBuyBtnState()
    {
        //是否变成兑换筹码
        if (mTakeMoney > mAllMoney)
        {
            mIsBuyNow = true;
        }
        else
        {
            mIsBuyNow = false;
        }

        if (mIsBuyNow)
        {
            if (LoginManager.GetInstance().IsLoggedIn() && !LoginManager.GetInstance().CheckBankRule())
            {
                mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                mBuyBtnText.text = LocManager.GetInstance().GetString(LocalConstKey.KEY_TAKECOIN_BTN_BUY);
            }
            else
            {
                mBuyBtn.GetComponent<Image>().sprite = mGraySprite;
                mBuyBtnText.text = LocManager.GetInstance().GetString(LocalConstKey.KEY_TAKECOIN_BTN_ADD);
            }

        }
        else
        {
            mBuyBtn.GetComponent<Image>().sprite = mAddSprite;
            mBuyBtnText.text = LocManager.GetInstance().GetString(LocalConstKey.KEY_TAKECOIN_BTN_ADD);
        }
    }

    private void ChangeScrollValue()
    {
        mAddSubFrameCount = Time.frameCount;
        // Position of the amount within the range, 0 at the minimum and 1 at the maximum: 6000
        // between 1000 and 21000 gives 0.25.
        float nowValue = (float)(mTakeMoney - mMinMoney) / (mMaxMoney - mMinMoney);
        Debug.LogError("nowValue:" + nowValue);
        mTakeScrollBar.value = nowValue;

        UpdateDragMarkSize(nowValue);
    }



    private void ChangeTakeMoneyText()
    {
        mTakeMoneyText.text = TextUtility.FormatNumber(mTakeMoney);
    }
    #region monobehavior

    /// <summary>
    /// Wires every control; the numeric pad's OK result arrives through OnSetTakeMoney.
    /// </summary>
    void Start()
    {
        mAddBtn.onClick.AddListener(HandleAddEvent);

        mSubBtn.onClick.AddListener(HandleSubEvent);

        mCloseBtn.onClick.AddListener(OnCloseBtnClicked);

        mBuyBtn.onClick.AddListener(OnBuyBtnClicked);

        mTakeScrollBar.onValueChanged.AddListener(HandleScorllBarEvent);

        mScrollClickBar.onPointDown = OnDrag;

        mInputNumPage.Init();

        mInputNumPage.onInputOk = OnSetTakeMoney;

        mShowInputBtn.onClick.AddListener(OnShowInputNumBtnClick);

    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Update()
    {
    }

    private void OnDestroy()
    {
    }
    #endregion

    #region 相关监听


    void HandleAddEvent()
    {
        // Steps up by mStepMinMoney and clamps at the maximum.
        mTakeMoney += mStepMinMoney;

        if (mTakeMoney >= mMaxMoney)
        {
            mTakeMoney = mMaxMoney;
        }

        mAddSubFrameCount = Time.frameCount;
        ChangeScrollValue();
        ChangeTakeMoneyText();
        ChangeBuyBtnState();
    }

    void HandleSubEvent()
    {
        // Steps down by mStepMinMoney and clamps at the minimum.
        mTakeMoney -= mStepMinMoney;

        if (mTakeMoney <= mMinMoney)
        {
            mTakeMoney = mMinMoney;
        }

        mAddSubFrameCount = Time.frameCount;
        ChangeScrollValue();
        ChangeTakeMoneyText();
        ChangeBuyBtnState();
    }



    void HandleScorllBarEvent(float eventValue)
    {

        Debug.LogError("HandleScorllBarEvent:" + eventValue + ":" + mMaxMoney + ":" + mMinMoney + ":" + mStepMinMoney + ":" + mMinMoney + ":" + mAddSubFrameCount + ":" + Time.frameCount);
        // Applies only changes the user makes; events raised in the frame where code changed the
        // amount are ignored.
        if (mAddSubFrameCount != Time.frameCount)
        {
            long setMoney = 0;

            // The top end maps straight to the maximum, which the step grid might not reach.
            if (eventValue == 1)
            {
                setMoney = mMaxMoney;
            }
            else
            {
                // Snaps down to a whole number of steps above the minimum: with minimum 1000,
                // maximum 21000 and step 105, value 0.5 gives 10000 / 105 = 95 steps, so 95 * 105
                // + 1000 = 10975.
                setMoney = (long)(eventValue * (mMaxMoney - mMinMoney)) / mStepMinMoney * mStepMinMoney + mMinMoney;
            }

            mTakeMoney = setMoney;

            ChangeTakeMoneyText();
            ChangeBuyBtnState();
            // Only the drag mark is resized; the scrollbar keeps the raw value, not the snapped
            // one.
            UpdateDragMarkSize(eventValue);
        }
    }

    #endregion

}
