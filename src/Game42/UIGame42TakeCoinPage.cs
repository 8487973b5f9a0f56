/*
 * Drives a buy-in dialog where the player picks how many chips to take to a table, between a
 * minimum and a maximum, using a scrollbar, plus/minus buttons or a number pad. OpenPage finds or
 * creates the window and OpenTakeCoinPage fills in the range, step and starting amount. Every
 * input path then writes mTakeMoney, syncs the scrollbar or text, and picks the confirm button's
 * look again. Confirming sends a sit-down, room-enter or add-chips request by open type and hides
 * the window, or opens a bank page when the amount exceeds the balance. mAddSubFrameCount keeps
 * scrollbar callbacks raised by code from overwriting the amount.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ClientProto;

namespace Game42
{
    public class UIGame42TakeCoinPage : MonoBehaviour
    {
        /// <summary>
        /// Cached instance used by the static OpenPage and ClosePage; ClosePage and OnDestroy clear
        /// it so a destroyed window is looked up again.
        /// </summary>
        private static UIGame42TakeCoinPage _ptr;
        /// <summary>
        /// Open-type values stored in mOpenType; they pick which request HandleRegulation sends.
        /// </summary>
        public const int OPENTYPE_ENTER_ROOM = 0;
        public const int OPENTYPE_SITDOWN = 1;
        public const int OPENTYPE_ADDCHIPS = 2;
        [SerializeField]
        Text mAllMoneyText;
        [SerializeField]
        Text mTakeMoneyText;
        [SerializeField]
        Scrollbar mTakeScrollBar;
        [SerializeField]
        ButtonPointerDown mScrollClickBar;
        [SerializeField]
        Button mAddBtn;
        [SerializeField]
        Button mSubBtn;
        [SerializeField]
        Button mBuyBtn;
        [SerializeField]
        Button mCloseBtn;
        [SerializeField]
        Image mDragMark;
        [SerializeField]
        Text mMinMaxText;
        [SerializeField]
        Text mBuyBtnText;
        [SerializeField]
        Sprite mBuySprite;
        [SerializeField]
        Sprite mAddSprite;
        [SerializeField]
        Sprite mGraySprite;
        [SerializeField]
        Button mShowInputBtn;
        [SerializeField]
        UITakeCoinInputNumPage mInputNumPage;
        int mOpenType;
        int mChairId = -1;
        string mGameId = string.Empty;
        string mRoomId = string.Empty;
        long mAllMoney;
        long mMinMoney;
        long mMaxMoney;
        /// <summary>
        /// Increment used by plus/minus and the grid that scrollbar amounts snap to, counted from
        /// mMinMoney.
        /// </summary>
        long mStepMinMoney;
        long mTakeMoney;
        /// <summary>
        /// Set by UpdateByOrAddBtn when the chosen amount exceeds mAllMoney; it turns the confirm
        /// button into a bank shortcut.
        /// </summary>
        bool mIsBuyNow = false;
        /// <summary>
        /// Frame in which code last moved the scrollbar; HandleScrollValueChange ignores value
        /// changes raised in that same frame.
        /// </summary>
        int mAddSubFrameCount = -1;

        void Start()
        {
            mAddBtn.onClick.AddListener(HandleAddEvent);
            mSubBtn.onClick.AddListener(HandleSubEvent);
            mCloseBtn.onClick.AddListener(HandleClose);
            mBuyBtn.onClick.AddListener(HandleRegulation);
            mTakeScrollBar.onValueChanged.AddListener(HandleScrollValueChange);
            // A press on the click area is forwarded to the scrollbar as a drag, so the handle
            // follows the pointer from the press.
            mScrollClickBar.onPointDown = HandleScrollDrag;
            mInputNumPage.Init();
            mInputNumPage.onInputOk = HandleInputOkBtn;
            mShowInputBtn.onClick.AddListener(HandleShowInputBtn);
        }


        /// <summary>
        /// Takes an amount from the number pad and clamps it into the range from mMinMoney to
        /// mMaxMoney without snapping it to the step, so a value of 0 becomes mMinMoney.
        /// </summary>
        public void HandleInputOkBtn(long value)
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
            mAddSubFrameCount = Time.frameCount;
            ResetScrollBarValue();
            UpdateTakeMoneyNum();
            UpdateByOrAddBtn();
        }

        public void HandleScrollDrag(PointerEventData eventDataDrag)
        {
            mTakeScrollBar.OnDrag(eventDataDrag);

            Debug.LogError("eventDataDrag:" + eventDataDrag.delta + ":" + eventDataDrag.position + ":" + eventDataDrag.pressPosition + ":" + eventDataDrag.scrollDelta);
        }

        /// <summary>
        /// Turns the scrollbar fraction into mMinMoney plus a whole number of steps. With min 1000,
        /// max 20000 and step 100, 0.5 gives 9500/100*100+1000 = 10500.
        /// </summary>
        void HandleScrollValueChange(float currentNum)
        {
            if (mAddSubFrameCount != Time.frameCount)
            {
                long takeMoney=0;
                // The end of the bar maps straight to mMaxMoney because snapping can fall short of
                // it: 0.999 gives 18981, floored to 18900, plus 1000 = 19900.
                if (currentNum == 1)
                {
                    takeMoney = mMaxMoney;
                }
                else
                {
                    takeMoney = (long)(currentNum * (mMaxMoney - mMinMoney)) / mStepMinMoney * mStepMinMoney + mMinMoney;
                }
                mTakeMoney = takeMoney;
                UpdateTakeMoneyNum();
                UpdateByOrAddBtn();
                UpdateDragMarkPos(currentNum);
            }
        }

        /// <summary>
        /// Stretches the drag mark's width to the given fraction of the scrollbar's width and keeps
        /// its height, so the mark fills up to the handle.
        /// </summary>
        public void UpdateDragMarkPos(float currentValue)
        {
            (mDragMark.GetComponent<RectTransform>()).sizeDelta = new Vector2(currentValue * (mTakeScrollBar.GetComponent<RectTransform>()).sizeDelta.x, (mDragMark.GetComponent<RectTransform>()).sizeDelta.y);
        }

        /// <summary>
        /// Inverse of HandleScrollValueChange: 10500 in the range 1000 to 20000 gives 9500/19000 =
        /// 0.5, computed in double so it isn't truncated to 0 or 1. The frame count is set first,
        /// so the onValueChanged call this triggers does nothing and the exact amount is kept.
        /// </summary>
        void ResetScrollBarValue()
        {
            mAddSubFrameCount = Time.frameCount;
            float currentValue = (float)((double)(mTakeMoney - mMinMoney) / (mMaxMoney - mMinMoney));
            Debug.LogError("nowValue:" + currentValue);
            mTakeScrollBar.value = currentValue;
            UpdateDragMarkPos(currentValue);
        }




        /// <summary>
        /// Adds one step and caps at mMaxMoney; near the top the result is mMaxMoney itself rather
        /// than a step multiple.
        /// </summary>
        void HandleAddEvent()
        {
            mTakeMoney += mStepMinMoney;
            if (mTakeMoney >= mMaxMoney)
            {
                mTakeMoney = mMaxMoney;
            }
            mAddSubFrameCount = Time.frameCount;
            ResetScrollBarValue();
            UpdateTakeMoneyNum();
            UpdateByOrAddBtn();
        }
        /// <summary>
        /// Mirror of HandleAddEvent with the floor at mMinMoney.
        /// </summary>
        void HandleSubEvent()
        {
            mTakeMoney -= mStepMinMoney;
            if(mTakeMoney <= mMinMoney)
            {
                mTakeMoney = mMinMoney;
            }
            mAddSubFrameCount = Time.frameCount;
            ResetScrollBarValue();
            UpdateTakeMoneyNum();
            UpdateByOrAddBtn();
        }

        void HandleRegulation()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            // When the amount is above the balance, the window stays open. A bank page is shown
            // only when logged in and CheckBankRule is false, and the app is not the live id
            // unless it runs as a Windows player.
            if (mIsBuyNow)
            {
				if ( LMMonoSingleton<LoginManager>.GetInstance ().IsLoggedIn() && !LMMonoSingleton<LoginManager>.GetInstance().CheckBankRule())
                {
                    if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        GameObject bankpage = UIManager.ShowWindow(UIManager.GetBankPageName(), false);
                        if (bankpage != null)
                        {
                            // IsBankRequireRule chooses between the vertical bank page, which
                            // takes an extra flag, and the plain one; both receive the room id.
                            if (LoginManager.IsBankRequireRule)
                            {
                                UIBankPageForVertical script = bankpage.GetComponent<UIBankPageForVertical>();
                                if (script != null)
                                {
                                    script.OpenBankPage(true,false,mRoomId,false);
                                }
                            }
                            else
                            {
                                UIBankPage script = bankpage.GetComponent<UIBankPage>();
                                if (script != null)
                                {
                                    script.OpenBankPage(true, false, mRoomId);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // If the target chair is already taken, a tip is shown and the window closes
                // without sending anything.
                if (UIGame42Root.Instance != null && UIGame42Root.Instance.IsChairHavePlayer(mChairId))
                {
                    string tip = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalConstKey.KEY_SEAT_HAVE_PLAYER);
                    GameManager.ShowMessage(tip, GameManager.enType_MessageType.enType_Tip, string.Empty);
                    UIManager.HideWindow(UIManager.PageUI42TakeCoinPage);
                    return;
                }
                if(mOpenType == OPENTYPE_SITDOWN)
                {//坐下
                    CS_CMD_ROOM_SITDOWN sendData = new CS_CMD_ROOM_SITDOWN();
                    sendData.cmd = (short)Cmd.CMD_Sent.CMD_ROOM_SITDOWN;
                    sendData.body = new CS_CMD_ROOM_SITDOWN_body();
                    sendData.body.chair = mChairId;
                    sendData.body.roomid = mRoomId;
                    sendData.body.takeInJetton = mTakeMoney;
                    // The sit-down request goes out as JSON under its command code, carrying
                    // chair, room and the chosen take-in amount.
                    string str = JsonUtility.ToJson(sendData);
                    NetClient.Send(sendData.cmd, str);
                }
                else if(mOpenType == OPENTYPE_ENTER_ROOM)
                {//进入房间
                    Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                    LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameId, mRoomId, mTakeMoney);
                }else if(mOpenType == OPENTYPE_ADDCHIPS)
                {
                    LMMonoSingleton<LobbyManager>.GetInstance().SendAddChipsAsk(mGameId, mTakeMoney);
                }
                UIManager.HideWindow(UIManager.PageUI42TakeCoinPage);
            }
        }

        void HandleClose()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.UICLOSE));
            UIManager.HideWindow(UIManager.PageUI42TakeCoinPage);
        }

        void OnDrage()
        {
        }

        /// <summary>
        /// Static entry point that shows the game window only when no instance is cached. It then
        /// forwards every argument to OpenTakeCoinPage, so a second call refills the window that is
        /// already open.
        /// </summary>
        public static void OpenPage(long allMoney,long minMoney,long maxMoney,string gameId,string roomId,int openType,int chairId=-1,bool needSend=true,long buyInMoney = 0)
        {
            if (_ptr == null)
            {
                GameObject takeCoinPage = UIManager.ShowGameWindow(UIManager.PageUI42TakeCoinPage, GameConst.GameName.Gaple.ToString());
                if (takeCoinPage != null)
                {
                    _ptr = takeCoinPage.GetComponent<UIGame42TakeCoinPage>();
                    if (_ptr == null)
                    {
                        return;
                    }
                }
            }

            _ptr.OpenTakeCoinPage(allMoney,minMoney,maxMoney,gameId,roomId,openType,chairId,needSend, buyInMoney);
        }

        /// <summary>
        /// Plays the close sound and hides the window only when an instance is cached, then forgets
        /// that instance.
        /// </summary>
        public static void ClosePage()
        {
            if (_ptr != null)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.UICLOSE));
                UIManager.HideWindow(UIManager.PageUI42TakeCoinPage);
                _ptr = null;
            }
        }

        void OnDestroy()
        {
            _ptr = null;
        }

        void HandleShowInputBtn()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            // The number pad is cleared before it is shown so each entry starts empty; its result
            // comes back through HandleInputOkBtn.
            mInputNumPage.ClearNowNum();
            mInputNumPage.gameObject.SetActive(true);
        }

        /// <summary>
        /// Sets up the range, step and starting amount that every input handler reads, so it runs
        /// before any of them.
        /// </summary>
        public void OpenTakeCoinPage(long allMoney, long minMoney, long maxMoney, string gameId, string roomId, int openType,int chairId =-1,bool needSend=true,long buyInMoney=0)
        {
            mRoomId = roomId;
            mGameId = gameId;
            mOpenType = openType;
            mChairId = chairId;
            mAllMoney = allMoney;
            mMinMoney = minMoney;
            // When adding chips, the floor is raised to buyInMoney if that is higher.
            if (openType == OPENTYPE_ADDCHIPS && buyInMoney > mMinMoney)
            {
                mMinMoney = buyInMoney;
            }
            // When logged in and CheckBankRule is false, the maximum may exceed the balance, which
            // lets the amount go past it and triggers the bank shortcut. The live app id and
            // add-chips still cap it. Otherwise it is capped: a balance of 5000 and a max of 20000
            // give 5000.
            if (!LMMonoSingleton<LoginManager>.GetInstance().CheckBankRule() && LMMonoSingleton<LoginManager>.GetInstance().IsLoggedIn())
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
            // The step is derived from the passed-in maximum, not the capped one. For example,
            // 20000/200=100; a maximum below 200 steps by 1.
            mStepMinMoney = Math.Max(1, maxMoney / 200);
            // The notice shows the passed-in limits, not the adjusted ones.
            mMinMaxText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalConstKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + CTools.GetCellMoneyString(minMoney, 2) + "/" + CTools.GetCellMoneyString(maxMoney, 2);
            // Starts at the balance, capped by the passed-in maximum and raised to the passed-in
            // minimum.
            mTakeMoney = allMoney > maxMoney ? maxMoney : allMoney;
            if (mTakeMoney < minMoney)
            {
                mTakeMoney = minMoney;
            }
            // The balance label subtracts buyInMoney, while mAllMoney keeps the full amount for
            // the over-balance check.
            mAllMoneyText.text = TextUtility.FormatNumber(allMoney - buyInMoney);
            mAddSubFrameCount = Time.frameCount;
            // An empty or inverted range closes the window and sends nothing, so
            // ResetScrollBarValue never gets a zero-width range here.
            if (mMaxMoney <= mMinMoney)
            {
                UIManager.HideWindow(UIManager.PageUI42TakeCoinPage);
            }
            else
            {
                ResetScrollBarValue();
                UpdateTakeMoneyNum();
                UpdateByOrAddBtn();
                // Tells the server which game and seat the dialog was opened for.
                if (needSend)
                {
                    CS_OPEN_INPUT_MONEY sendData = new CS_OPEN_INPUT_MONEY();
                    sendData.cmd = (short)Cmd.CMD_Sent.OPEN_INPUT_MONEY;
                    sendData.gameid = gameId;
                    sendData.sitNum = chairId;
                    string str = JsonUtility.ToJson(sendData);
                    NetClient.Send(sendData.cmd, str);
                }
            }
        }
        void UpdateTakeMoneyNum()
        {
            mTakeMoneyText.text = TextUtility.FormatNumber(mTakeMoney);
        }
        /// <summary>
        /// Picks the confirm button's look. Over the balance with bank access it shows the buy
        /// sprite and label, over the balance without it a gray add button, and otherwise the
        /// normal add button.
        /// </summary>
        void UpdateByOrAddBtn()
        {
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
                if ( LMMonoSingleton<LoginManager>.GetInstance ().IsLoggedIn() && !LMMonoSingleton<LoginManager>.GetInstance().CheckBankRule())
                {
                    mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                    mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalConstKey.KEY_TAKECOIN_BTN_BUY);
                }
                else
                {
                    mBuyBtn.GetComponent<Image>().sprite = mGraySprite;
                    mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalConstKey.KEY_TAKECOIN_BTN_ADD);
                }
            }
            else
            {
                mBuyBtn.GetComponent<Image>().sprite = mAddSprite;
                mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalConstKey.KEY_TAKECOIN_BTN_ADD);
            }
        }
    }
}
