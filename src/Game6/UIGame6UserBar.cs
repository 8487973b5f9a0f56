/*
 * Runs the player's action bar for a card table. It connects bet, fold, save, chip-exchange,
 * coin-out, refresh and full-function buttons to requests sent through the UIGame6Root singleton,
 * then plays a sound or shows a no-chips tip depending on the result. Each time their state
 * changes, the bet and fold listeners are cleared and rebuilt, and the bet action is copied onto
 * every card button. The coin buttons slide along X with DOTween, and running tweens are tracked
 * by GameObject name so a later move or StopAllTween can cancel them. A timestamp checked in
 * Update shows bet and fold one second after the cards are dealt, and OnDestroy detaches listeners
 * and clears references.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// Must sit on a GameObject whose serialized button, root and sprite fields are all assigned,
    /// since every method dereferences them without null checks.
    /// </summary>
    public class UIGame6UserBar : MonoBehaviour
    {
        /// <summary>
        /// 下注按钮（牌上）
        /// </summary>
        [SerializeField]
        private Button[] mCardAsBetButton;

        /// <summary>
        /// 中间按钮当做下注
        /// </summary>
        [SerializeField]
        private Button mCrditAsCoinButton;

        /// <summary>
        /// 左上角logo当做下注按钮
        /// </summary>
        [SerializeField]
        private Button mLogoAsBetButton;

        /// <summary>
        /// Full HOuse开按钮
        /// </summary>
        [SerializeField]
        private Button mFullHouseBtn;

        /// <summary>
        /// 下注按钮
        /// </summary>
        [SerializeField]
        private Button mBetButton;

        /// <summary>
        /// 弃牌按钮
        /// </summary>
        [SerializeField]
        private Button mFoldButton;

        /// <summary>
        /// 筹码兑换按钮
        /// </summary>
        [SerializeField]
        private Button mConvertButton;

        /// <summary>
        /// 筹码投币按钮
        /// </summary>
        [SerializeField]
        private Button mCoinInButton;

        /// <summary>
        /// 筹码出币按钮
        /// </summary>
        [SerializeField]
        private Button mCoinOutButton;

        /// <summary>
        /// 刷新按钮按钮
        /// </summary>
        [SerializeField]
        private Button mCashRefreshButton;

        [SerializeField]
        private Animator mBetAni;

        [SerializeField]
        private Animator mFoldAni;

        [SerializeField]
        private GameObject mCoinBtnRoot;

        [SerializeField]
        private GameObject mBetFoldRoot;

        [SerializeField]
        private GameObject mFullCahRoot;

        [SerializeField]
        private Sprite mFULBtnSprite;

        [SerializeField]
        private Sprite mGrayBtnSprite;

        [SerializeField]
        private Text mCashText;

        /// <summary>
        /// Running move tweens keyed by the moved GameObject's name, created on first use by
        /// DoButtonLocalMovexX. Two targets with the same name would share one entry.
        /// </summary>
        private Dictionary<string, Tween> mButtonFlyDic;

        /// <summary>
        /// Local X the coin buttons are parked at (negated to -600) when they are not the focused
        /// group.
        /// </summary>
        private int mOffsetCount = 600;
        private Color fulTextColor = new Color(0, 0, 0, 1);

        #region 销毁Animator
        private void DestoryAnimator()
        {
            mBetAni = null;
            mFoldAni = null;
        }
        #endregion

        #region 添加回调方法
        private event OnCompleteDo onCompletDo;
        #endregion

        void Start()
        {
            AddButtonListener();
        }

        #region 全局回调存储
        #region 下注回调
        /// <summary>
        /// SendBet reports whether the bet was accepted. The bet sound plays only on success, and a
        /// false result shows the no-chips tip instead.
        /// </summary>
        private void HandleBetEvent()
        {
            if (UIGame6Root.GetInstance().SendBet(5))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_GAME_BET));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(Core.Data.KEY_GAME6_INFO_NOCHIPS));
            }
        }
        #endregion

        #region 弃牌回调
        /// <summary>
        /// Same pattern as HandleBetEvent, but a rejected fold also shows the no-chips tip.
        /// </summary>
        private void HandleFlodEvent()
        {
            if (UIGame6Root.GetInstance().SendFold(1))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_GAME_FOLD));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(Core.Data.KEY_GAME6_INFO_NOCHIPS));
            }
        }
        #endregion

        #region 兑换筹码回调
        /// <summary>
        /// Shared by the convert, coin-in and credit buttons. The sound plays before SendCoin(1)
        /// and does not depend on its outcome.
        /// </summary>
        private void HandleConvertEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CHIPS_REDEEM));
            UIGame6Root.GetInstance().SendCoin(1);
        }
        #endregion

        #region 开Full回调
        private void HandleFullHouseOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CLICK));
            UIGame6Root.GetInstance().SendFull();
        }
        #endregion

        #region 存储回调
        private void HandleSaveEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CLICK));
            UIGame6Root.GetInstance().SendSave();
        }
        #endregion
        #endregion

        #region 下注或弃牌按钮状态切换
        /// <summary>
        /// 下注或弃牌按钮状态切换
        /// </summary>
        public void ShowBetFoldButton(bool isFocus, bool aniType, bool isEnableBet = true, bool isEnableFold = true)
        {
            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);

            // These flags persist and are read later by Update, ShowBFButton and ENAfterClick.
            IsShowBet = isEnableBet;
            IsShowFold = isEnableFold;

            if (isFocus)
            {
                var tempColor = mBetButton.GetComponent<Image>().color;
                var tempColor2 = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(tempColor2.r, tempColor2.g, tempColor2.b, 0.5f);

                tempColor = mFoldButton.GetComponent<Image>().color;
                tempColor2 = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(tempColor2.r, tempColor2.g, tempColor2.b, 0.5f);
            }
            else
            {
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }

                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }


                var tempColor = mBetButton.GetComponent<Image>().color;
                var tempColor2 = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, isEnableBet ? 1f : 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(tempColor2.r, tempColor2.g, tempColor2.b, isEnableBet ? 1f : 0.5f);

                tempColor = mFoldButton.GetComponent<Image>().color;
                tempColor2 = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, isEnableFold ? 1f : 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(tempColor2.r, tempColor2.g, tempColor2.b, isEnableFold ? 1f : 0.5f);

            }
        }
        #endregion

        #region 下注按钮行为切换
        /// <summary>
        /// Replaces the bet button's action with either betting or saving and applies the same
        /// action to the card buttons. Any listener ShowBetFoldButton just added is dropped here.
        /// </summary>
        private void ChangeBetButtonEvent(bool isBetEvent)
        {
            mBetButton.onClick.RemoveAllListeners();

            if (isBetEvent)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }

        }
        #endregion
        /// <summary>
        /// 初始化界面
        /// </summary>
        public void Init(UIGame6Root.OpState gameState, bool fastInit = true)
        {
            // Cancels any button tween and the pending dim coroutine before visibility changes, so
            // no move lands on a state being reset.
            StopAllTween();

            // Watchers lose every action control. Players see them again.
            mBetButton.gameObject.SetActive(!(UIGame6Root.OpState.Watcher == gameState));
            mFoldButton.gameObject.SetActive(!(UIGame6Root.OpState.Watcher == gameState));
            mCoinBtnRoot.SetActive(!(UIGame6Root.OpState.Watcher == gameState));
            mFullCahRoot.SetActive(!(UIGame6Root.OpState.Watcher == gameState));

            // The cash text is toggled only on a fast init, so a non-fast init keeps its current
            // visibility.
            if (fastInit)
            {
                mCashText.gameObject.SetActive(!(UIGame6Root.OpState.Watcher == gameState));
            }

            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(Core.Data.KEY_GAME6_BUTTON_BET);
        }

        #region 显示保存按钮
        /// <summary>
        /// The order matters: ShowBetFoldButton wires the bet handler with fold disabled, then
        /// ChangeBetButtonEvent(false) swaps it for the save handler. In the reverse order the bet
        /// handler would win.
        /// </summary>
        public void ShowSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(Core.Data.KEY_GAME6_BUTTON_SAVE);
            ShowBetFoldButton(false, false, true, false);
            ChangeBetButtonEvent(false);
        }
        #endregion

        /// <summary>
        /// Sentinel pairing with WillShowBetTime: Update reveals the buttons only while IsShowBet
        /// is true.
        /// </summary>
        private bool IsShowBet = true;
        private bool IsShowFold = true;
        private bool IsShowSave;
        private Coroutine ShowBetBtnCor;
        void Update()
        {
            // WillShowBetTime of -1 means nothing is pending. Example: with a stamp of 10.2 s, the
            // first frame at real time 11.2 s or later clears the stamp and enables bet and fold.
            // If IsShowBet is false, the stamp stays pending until it turns true.
            if (WillShowBetTime != -1)
            {
                if (IsShowBet && Time.realtimeSinceStartup >= (WillShowBetTime + 1))
                {
                    WillShowBetTime = -1;
                    ShowBetFoldButton(false, true, true, true);
                }
            }
        }

        #region 游戏开始
        public void SetGameStart()
        {
        }
        #endregion

        #region 隐藏下注弃牌按钮
        /// <summary>
        /// Passing false for both flags also sets IsShowBet false, which holds back a pending
        /// reveal in Update.
        /// </summary>
        public void HideBFButton()
        {
            ShowBetFoldButton(false, false, false, false);
        }
        #endregion

        /// <summary>
        /// Restarts the dim-then-restore cycle. Stopping the previous coroutine first keeps an
        /// earlier one from restoring the buttons partway through a newer wait.
        /// </summary>
        private void AfterClick()
        {
            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        #region 兑换区出币回调
        private void HandleCoinOutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CLICK));
            UIGame6Root.GetInstance().SendCoin(2);
        }
        #endregion

        #region 显示投退币按钮
        /// <summary>
        /// state 0 hides all three coin buttons and snaps them to X 0. In state 1 convert sits at 0
        /// and coin in/out are moved to -600. State 2 is the reverse. State 3 is like 2 but then
        /// hides coin-out. Any other nonzero state shows all three snapped to 0.
        /// </summary>
        public void ShowCoinButton(bool isFocus, bool aniType, int state)
        {
            mConvertButton.gameObject.SetActive(state != 0);
            mCoinInButton.gameObject.SetActive(state != 0);
            mCoinOutButton.gameObject.SetActive(state != 0);
            if (state == 1)//兑换焦点
            {
                DoButtonLocalMovexX(0, aniType, 0, mConvertButton.gameObject);
                // The move runs before SetActive(false) in state 3, so coin-out is still active
                // and still gets a tween.
                DoButtonLocalMovexX(-mOffsetCount, aniType, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (state == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, aniType, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, aniType, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (state == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, aniType, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, aniType, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                DoButtonLocalMovexX(0, false, 0,
                    mConvertButton.gameObject,
                    mCoinInButton.gameObject,
                    mCoinOutButton.gameObject);
            }
        }

        #endregion

        #region 显示下注和弃牌按钮
        /// <summary>
        /// Keeps the current IsShowFold, so a fold disabled by ShowSaveButton stays disabled.
        /// ChangeBetButtonEvent(true) then restores the bet action that a save may have replaced.
        /// </summary>
        public void ShowBFButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(Core.Data.KEY_GAME6_BUTTON_BET);
            ShowBetFoldButton(false, true, true, IsShowFold);
            ChangeBetButtonEvent(true);
        }
        #endregion

        #region 隐藏下注按钮
        public void HideBetButton()
        {
        }
        #endregion


        /// <summary>
        /// 添加按钮点击事件
        /// </summary>
        private void AddButtonListener()
        {
            // Bet and fold buttons are not wired here because ShowBetFoldButton owns their
            // listeners.
            mConvertButton.onClick.AddListener(HandleConvertEvent);
            mCoinInButton.onClick.AddListener(HandleConvertEvent);
            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);
            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);
            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);
            // The delegate is bound to the instance returned by GetInstance() when Start runs.
            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().SendRefresh);
        }

        #region 停止所有动画
        /// <summary>
        /// 停止所有位移动画
        /// </summary>
        private void StopAllTween(bool isComplete = true)
        {
            // With isComplete true, Kill jumps each tween to its end and fires OnComplete, which
            // removes its own dictionary entry. Iterating a ToList copy keeps that removal from
            // breaking the loop, and Clear drops whatever remains.
            if (mButtonFlyDic != null && mButtonFlyDic.Count > 0)
            {
                var tweens = mButtonFlyDic.Values.ToList();
                for (int i = 0; i < tweens.Count; i++)
                {
                    tweens[i].Kill(isComplete);
                }
                mButtonFlyDic.Clear();
            }

            // Also cancels ENAfterClick, so buttons dimmed by it stay dimmed until the next
            // ShowBetFoldButton call.
            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }
        #endregion

        #region 销毁方法

        void OnDestroy()
        {
            // Listeners are removed before references are cleared because RemoveButtonListener
            // dereferences the buttons.
            RemoveButtonListener();
            DestoryGameObject();
        }
        #endregion

        #region 释放物体引用

        private void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }
        #endregion

        #region 移除按钮事件
        private void RemoveButtonListener()
        {
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;
            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;
            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;
            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;
            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;
            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;
            // Must run before mCardAsBetButton is cleared, since ChangeCardAsBetBtnClick loops
            // over that array.
            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;
            mLogoAsBetButton = null;
            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
        }
        #endregion

        #region 位移方法
        /// <summary>
        /// 物体沿Ｘ方向Tween动画
        /// </summary>
        private void DoButtonLocalMovexX(float targetOffset, bool aniType, float delayTime, params GameObject[] targetGo)
        {
            mButtonFlyDic = mButtonFlyDic != null ? mButtonFlyDic : new Dictionary<string, Tween>();

            Tween tempTween = null;
            if (aniType)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    if (!targetGo[i].activeSelf) continue;
                    // The index copy gives the OnComplete closure a fixed slot, because the loop
                    // variable i keeps changing.
                    var index = i;

                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        // Kill here does not complete the old tween, so its OnComplete never runs.
                        // The entry is then overwritten below.
                        mButtonFlyDic[targetGo[i].name].Kill();
                        mButtonFlyDic[targetGo[i].name] = null;
                    }

                    tempTween = targetGo[i].transform.DOLocalMoveX(targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(delayTime).OnComplete(() =>
                    {
                        mButtonFlyDic.Remove(targetGo[index].name);
                        tempTween = null;
                        // Forces the exact end X once the tween finishes. The two-argument Vector3
                        // also resets local Z to 0.
                        targetGo[index].transform.localPosition = new Vector3(targetOffset, targetGo[index].transform.localPosition.y);
                    });

                    // Plays the tween six times faster than its configured duration. For example,
                    // a duration of 0.6 s finishes in 0.1 s.
                    tempTween.timeScale = 6f;

                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        mButtonFlyDic[targetGo[i].name] = tempTween;
                    }
                    else
                    {
                        mButtonFlyDic.Add(targetGo[index].name, tempTween);
                    }
                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // A move still running would snap the button back to its old target.
                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        mButtonFlyDic[targetGo[i].name].Kill();
                        mButtonFlyDic.Remove(targetGo[i].name);
                    }
                    targetGo[i].transform.localPosition = new Vector3(targetOffset, targetGo[i].transform.localPosition.y);
                }
            }

        }
        #endregion

        /// <summary>
        /// Clears every card button's listeners and then, unless clickAction is null, adds that one
        /// action to each. A null therefore leaves the cards without a click action.
        /// </summary>
        private void ChangeCardAsBetBtnClick(UnityEngine.Events.UnityAction clickAction)
        {
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }

            if (clickAction != null)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(clickAction);
                }
            }
        }

        /// <summary>
        /// 牌发完显示下注弃牌按钮
        /// </summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            // Forces the bet flag on so Update reveals the buttons one real second after this
            // call, even if they were hidden before.
            IsShowBet = true;
            WillShowBetTime = Time.realtimeSinceStartup;
        }
        /// <summary>
        /// Real-time stamp set by ShowBetFoldButtonAfterSendCard. -1 means no reveal is pending.
        /// </summary>
        private float WillShowBetTime = -1;

        /// <summary>
        /// 全部功能按钮显示
        /// </summary>
        public void ShowFulButton(bool isFul)
        {
            // Greying out removes the handler, and enabling adds it once.
            if (!isFul)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                // Removing before adding keeps repeated calls with true from registering the
                // handler twice.
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }

            // The coin-out button is only shown when the full-function state is on.
            mCoinOutButton.gameObject.SetActive(isFul);
        }

        private System.Collections.IEnumerator ENAfterClick()
        {
            // Dims and disarms bet and fold for one second, then re-arms them with the flags as
            // they stand then. Unlike the real-time check in Update, WaitForSeconds follows
            // Time.timeScale.
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);
            yield return new WaitForSeconds(1);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }

        private delegate void OnCompleteDo();
    }
}
