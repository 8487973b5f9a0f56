/*
 * Runs the Game17 slot table's widgets, each a MonoBehaviour that the scene wires through
 * serialized fields and that hands clicks to UIGame17Root.GetInstance(). The reels move through a
 * small state machine driven by Update and Time.time: Roll starts it, the reels show their symbols
 * after one second, and half a second later the root is told through OnReelsSettled. The other
 * widgets keep little state of their own; the jackpot panel remembers how many dragons are turned
 * so clicks send the next sequence index, and the player panel keeps the server's raw balance
 * until asked to show it. Sprites are loaded by name from Resources under Game17/.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// The five reels of three rows. A roll scrolls for a while (or until stopped), then shows the
    /// result (ScrollEnd); finishing moves to Settlement, where the win is settled by the root.
    /// </summary>
    internal class UIGame17ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// Settlement is both the resting state and the start value, so a fresh reel set accepts
        /// Roll and ignores StopScroll and FinishScroll until then.
        /// </summary>
        internal enum ScrollState
        {
            Scrolling,
            ScrollEnd,
            Settlement,
        }

        [SerializeField] Image[] mSymbols;

        private ScrollState _state = ScrollState.Settlement;
        /// <summary>
        /// Empty until the first Roll, so ShowResult before any roll changes no sprite.
        /// </summary>
        private int[] _result = new int[0];
        /// <summary>
        /// Deadline in Time.time seconds; Update compares it with the current state, so its meaning
        /// depends on that state.
        /// </summary>
        private float _stopAt;

        internal ScrollState GetState()
        {
            return _state;
        }

        /// <summary>Rolls towards the given symbols; the reels stop by themselves after 1 s.</summary>
        internal void Roll(int[] symbols)
        {
            // The caller's array is kept by reference, not copied.
            _result = symbols;
            _state = ScrollState.Scrolling;
            // For example, Roll at Time.time 10 stops the reels at about 11, then settles at about
            // 11.5, each step on the first frame past its deadline.
            _stopAt = Time.time + 1f;
        }

        /// <summary>Stops at once and goes back to rest.</summary>
        internal void ResetState()
        {
            // Leaves the sprites and the kept result as they are and skips OnReelsSettled, so the
            // root is not asked to settle.
            _state = ScrollState.Settlement;
        }

        /// <summary>Stops the scroll at once, showing the result.</summary>
        internal void StopScroll()
        {
            // Only a turning reel can be stopped, so a second call, or the Update timer firing
            // after a manual stop, does nothing.
            if (_state != ScrollState.Scrolling)
            {
                return;
            }
            // Slots beyond the shorter of the two arrays keep their old sprites; each symbol id
            // names a sprite Game17/symbol_<id>.
            for (int i = 0; i < mSymbols.Length && i < _result.Length; i++)
            {
                mSymbols[i].sprite = Resources.Load<Sprite>("Game17/symbol_" + _result[i]);
            }
            _state = ScrollState.ScrollEnd;
            // Restarts the timer for the half-second pause during which the result stays on screen
            // before settling.
            _stopAt = Time.time + 0.5f;
        }

        /// <summary>Ends the shown result: the root settles the win.</summary>
        internal void FinishScroll()
        {
            // Guards against settling twice; only the ScrollEnd state set by StopScroll leads
            // here.
            if (_state != ScrollState.ScrollEnd)
            {
                return;
            }
            // Set before the callback, so the root sees these reels at rest and may Roll them
            // again from inside OnReelsSettled.
            _state = ScrollState.Settlement;
            if (UIGame17Root.GetInstance() != null)
            {
                UIGame17Root.GetInstance().OnReelsSettled(this);
            }
        }

        /// <summary>At rest, the reels show the last result.</summary>
        internal void ShowResult()
        {
            for (int i = 0; i < mSymbols.Length && i < _result.Length; i++)
            {
                mSymbols[i].sprite = Resources.Load<Sprite>("Game17/symbol_" + _result[i]);
            }
        }

        /// <summary>
        /// Each frame checks at most one transition; the else keeps a stop and its settlement from
        /// happening in the same frame.
        /// </summary>
        void Update()
        {
            if (_state == ScrollState.Scrolling && Time.time >= _stopAt)
            {
                StopScroll();
            }
            else if (_state == ScrollState.ScrollEnd && Time.time >= _stopAt)
            {
                FinishScroll();
            }
        }
    }

    /// <summary>
    /// The spin button: a click spins, or hurries the reels while they turn; held (LongStatus) it
    /// keeps spinning.
    /// </summary>
    internal class UIGame17SpinButton : MonoBehaviour
    {
        internal enum ButtonStatus
        {
            ShortStatus,
            LongStatus,
        }

        [SerializeField] Button mButton;

        /// <summary>
        /// Set only by SetStatus; OnClick below does not read it.
        /// </summary>
        private ButtonStatus _status = ButtonStatus.ShortStatus;

        void Start()
        {
            mButton.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            UIGame17Root root = UIGame17Root.GetInstance();
            // The root's IsCDTims result picks between the two root handlers, so this button holds
            // no logic of its own.
            if (root.IsCDTims())
            {
                root.ProcessWhirlButton();
            }
            else
            {
                root.ProcessButtonClickLongStatus();
            }
        }

        internal ButtonStatus GetStatus()
        {
            return _status;
        }

        internal void SetStatus(ButtonStatus status)
        {
            _status = status;
        }
    }

    /// <summary>
    /// The four jackpot pools and the dragons turned over for the jackpot.
    /// </summary>
    internal class UIGame17JackpotScp : MonoBehaviour
    {
        [SerializeField] Text[] mPoolTexts;
        [SerializeField] Image[] mDragonImages;
        [SerializeField] Button[] mDragonButtons;
        [SerializeField] GameObject mAwardRoot;

        /// <summary>
        /// Pool amounts in order grand, major, minor, mini, matching mPoolTexts by index.
        /// </summary>
        private long[] _pools = new long[4];
        /// <summary>
        /// Sequence index the next dragon click sends; ShowDragon advances it and ResetDragons sets
        /// it back to 0.
        /// </summary>
        private int _turned;

        /// <summary>A dragon button turns over the dragon at its position, as the next in turn.</summary>
        void Start()
        {
            for (int i = 0; i < mDragonButtons.Length; i++)
            {
                // Copied per iteration so each button's lambda keeps its own position.
                int posX = i;
                // _turned is read when the click happens, not when the listener is added; after
                // ShowDragon(2, 0, d), a click on button 4 sends (1, 4).
                mDragonButtons[i].onClick.AddListener(() => UIGame17Root.GetInstance().SendTurnOverDragon(_turned, posX));
            }
        }

        internal void SetPools(long grand, long major, long minor, long mini)
        {
            _pools = new long[] { grand, major, minor, mini };
            RefreshPools();
        }

        internal void RefreshPools()
        {
            // Texts beyond the four pools are left as they are.
            for (int i = 0; i < mPoolTexts.Length && i < _pools.Length; i++)
            {
                mPoolTexts[i].text = TextUtility.FormatNumber(_pools[i]);
            }
        }

        internal void ResetDragons()
        {
            _turned = 0;
            mAwardRoot.SetActive(false);
            for (int i = 0; i < mDragonImages.Length; i++)
            {
                mDragonImages[i].gameObject.SetActive(false);
            }
        }

        internal void ShowDragon(int posX, int dragonSeqIndex, int dragon)
        {
            // The next turn follows the server's sequence index rather than a count of clicks.
            _turned = dragonSeqIndex + 1;
            // posX indexes mDragonImages directly, so it must lie within that array.
            mDragonImages[posX].gameObject.SetActive(true);
            mDragonImages[posX].sprite = Resources.Load<Sprite>("Game17/dragon_" + dragon);
        }

        internal void ShowAward(int jackPotDragon)
        {
            mAwardRoot.SetActive(true);
        }
    }

    /// <summary>
    /// The button bar: sound, auto (with its count) and the player's or the watcher's buttons.
    /// </summary>
    internal class UIGame17GameButtonScp : MonoBehaviour
    {
        [SerializeField] Button mAutoButton;
        [SerializeField] Text mAutoTimesText;
        [SerializeField] GameObject mSoundOnRoot;
        [SerializeField] GameObject mPlayRoot;

        void Start()
        {
            // The auto button only asks the root; the shown count changes only through
            // SetAutoTimes.
            mAutoButton.onClick.AddListener(() => UIGame17Root.GetInstance().SendSetAutoTimes());
        }

        internal void SetSoundOn(bool soundOn)
        {
            mSoundOnRoot.SetActive(soundOn);
        }

        internal void SetAutoEnable(bool enable)
        {
            mAutoButton.interactable = enable;
        }

        internal void SetAutoTimes(bool isAuto, int autoTimes, bool anim)
        {
            // An empty text hides the count while auto play is off.
            mAutoTimesText.text = isAuto ? autoTimes.ToString() : string.Empty;
        }

        /// <summary>After a manual spin the auto button waits for the next bet.</summary>
        internal void DisableAuto()
        {
            mAutoButton.interactable = false;
        }

        internal void EnableAuto()
        {
            mAutoButton.interactable = true;
        }

        internal void ShowPlayRoot()
        {
            mPlayRoot.SetActive(true);
        }

        internal void HidePlayRoot()
        {
            mPlayRoot.SetActive(false);
        }

        internal void SetAutoVisible(bool isMyPlay)
        {
            // Watchers get no auto button at all, not just a disabled one.
            mAutoButton.gameObject.SetActive(isMyPlay);
        }
    }

    /// <summary>
    /// The player's balance: the server's value is kept, and shown by ShowBalance in the win's units.
    /// </summary>
    internal class UIGame17PlayerInfoScp : MonoBehaviour
    {
        [SerializeField] Text mBalanceText;
        [SerializeField] Text mGambleText;
        [SerializeField] GameObject mPlayerRoot;

        /// <summary>
        /// The server's unscaled balance; SetJetton does not redraw, so callers follow it with
        /// ShowBalance or RefreshBalance.
        /// </summary>
        private long _jetton;

        internal void ClearBalance()
        {
            _jetton = 0;
            mBalanceText.text = string.Empty;
        }

        internal void RefreshBalance(bool anim)
        {
            ShowBalance(anim);
        }

        internal void SetJetton(long jetton)
        {
            _jetton = jetton;
        }

        internal void ShowBalance(bool anim)
        {
            // The raw value is divided by the root's amount scale and passed through
            // Game17Config.ToDisplayAmount before formatting, so the text is in display units.
            mBalanceText.text = TextUtility.FormatNumber(Game17Config.ToDisplayAmount(_jetton / UIGame17Root.GetInstance().GetAmountScale()));
        }

        internal void ShowGambleAmount(long gambleAmount)
        {
            mGambleText.text = TextUtility.FormatNumber(Game17Config.ToDisplayAmount(gambleAmount / UIGame17Root.GetInstance().GetAmountScale()));
        }

        internal bool HasJetton(long cost)
        {
            // Compares against the unscaled value, so cost must be given in the server's units,
            // not display units.
            return _jetton >= cost;
        }

        internal void SetPlayerVisible(bool isMyPlay)
        {
            mPlayerRoot.SetActive(isMyPlay);
        }
    }

    /// <summary>
    /// The slot's texts: bet and lines, total bet, pay lines, free games and the win.
    /// </summary>
    internal class UIGame17GameTextScp : MonoBehaviour
    {
        [SerializeField] Text mBetText;
        [SerializeField] Text mTotalBetText;
        [SerializeField] Text mPayLinesText;
        [SerializeField] Text mSelectTimesText;
        [SerializeField] Text mFreeTimesText;
        [SerializeField] Text mWinText;

        internal void ClearWin()
        {
            mWinText.text = string.Empty;
        }

        internal void SetBet(float bet, int lines)
        {
            // The bet is written with float's default formatting, so 0.5 and 20 give "0.5 x 20",
            // with the decimal separator of the current culture.
            mBetText.text = bet + " x " + lines;
        }

        internal void SetTotalBet(long totalBet)
        {
            mTotalBetText.text = TextUtility.FormatNumber(totalBet);
        }

        internal void SetPayLines(int payLines)
        {
            mPayLinesText.text = payLines.ToString();
        }

        internal void SetSelectTimes(int remainSelectTimes)
        {
            mSelectTimesText.text = remainSelectTimes.ToString();
        }

        internal void SetFreeTimes(int cur, int total)
        {
            // For example, 3 and 10 show "3/10".
            mFreeTimesText.text = cur + "/" + total;
        }

        internal void SetWin(long win)
        {
            mWinText.text = TextUtility.FormatNumber(win);
        }
    }

    /// <summary>
    /// The gamble: the card colours so far, the card shown and the payouts of a colour or a suit.
    /// </summary>
    internal class UIGame17GambleScp : MonoBehaviour
    {
        [SerializeField] Image[] mHistoryImages;
        [SerializeField] Image mCardImage;
        [SerializeField] Text mAmountText;
        [SerializeField] Text mSuitText;
        [SerializeField] Text mColorText;
        [SerializeField] GameObject mSelectRoot;
        [SerializeField] Button mGambleButton;

        void Start()
        {
            mGambleButton.onClick.AddListener(() => UIGame17Root.GetInstance().SendGambleSelect());
        }

        internal void HideCard()
        {
            mCardImage.gameObject.SetActive(false);
        }

        internal void SetHistory(int[] cardColorHistory)
        {
            for (int i = 0; i < mHistoryImages.Length; i++)
            {
                // A null or shorter history hides the remaining slots; three colours with five
                // slots show the first three and hide the other two.
                bool shown = cardColorHistory != null && i < cardColorHistory.Length;
                mHistoryImages[i].gameObject.SetActive(shown);
                if (shown)
                {
                    // History cards and the shown card share the Game17/card_<id> sprites.
                    mHistoryImages[i].sprite = Resources.Load<Sprite>("Game17/card_" + cardColorHistory[i]);
                }
            }
        }

        internal void ShowCard(int haveShowCard)
        {
            mCardImage.gameObject.SetActive(true);
            mCardImage.sprite = Resources.Load<Sprite>("Game17/card_" + haveShowCard);
        }

        internal void SetAmount(long amount)
        {
            mAmountText.text = TextUtility.FormatNumber(amount);
        }

        internal void SetSuitPayout(long suitPayout)
        {
            mSuitText.text = TextUtility.FormatNumber(suitPayout);
        }

        internal void SetColorPayout(long colorPayout)
        {
            mColorText.text = TextUtility.FormatNumber(colorPayout);
        }

        /// <summary>
        /// Watchers see the gamble without the colour and suit choices.
        /// </summary>
        internal void SetSelectVisible(bool isMyPlay)
        {
            mSelectRoot.SetActive(isMyPlay);
        }
    }

    /// <summary>
    /// The dragon choice before the free games: one button per dragon.
    /// </summary>
    internal class UIGame17SelectDragonPage : MonoBehaviour
    {
        [SerializeField] Button[] mDragonButtons;

        internal void Hide()
        {
            gameObject.SetActive(false);
        }

        internal void Show(int selectWildName, Action<int> onSelect)
        {
            gameObject.SetActive(true);
            for (int i = 0; i < mDragonButtons.Length; i++)
            {
                int dragon = i;
                // Clearing first keeps repeated Show calls from stacking earlier callbacks, so a
                // click calls only the latest onSelect.
                mDragonButtons[i].onClick.RemoveAllListeners();
                // Each button reports its own index as the chosen dragon.
                mDragonButtons[i].onClick.AddListener(() => onSelect(dragon));
            }
        }
    }

    /// <summary>
    /// The win lines' frame animation.
    /// </summary>
    internal class UIGame17FrameAniScp : MonoBehaviour
    {
        internal void Hide()
        {
            // Hides the whole animation object; nothing in these widgets shows it again.
            gameObject.SetActive(false);
        }
    }
}
