/*
 * Shows a jackpot winners list for one of two games, picked with two game buttons and narrowed
 * with four tab buttons. Show or a game button marks the game, shows a wait circle and asks the
 * lobby for the win list. The reply comes back through global event 15 into
 * HandleQueryJackpotWinList, which stores it in mShowData, reloads the four win-type labels for
 * the current game and fills the rows for tab 0. Later tab clicks redraw the rows from the stored
 * reply without a new request. Awake adds event 15 and the button listeners, and OnDestroy removes
 * the event listener; the back button is added on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.EventSystems;

public class UIJackpotPage : MonoBehaviour {

    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private GameObject mWaitCircle;

    /// <summary>
    /// Tab entries, each with a Button and children named Image and Text; Awake wires entries 0 to
    /// 3, and tab i shows the label mWinTypeStrs[i] and the group whose jackPotType is i + 1.
    /// </summary>
    [SerializeField]
    private Transform[] mTapBar;

    /// <summary>
    /// Row templates, each with children date, name, prize, win and roomId; their count caps how
    /// many winners are shown at once.
    /// </summary>
    [SerializeField]
    private Transform[] mContent;

    [SerializeField]
    private Button mTexasItemButton;

    [SerializeField]
    private Button mDuominoButton;

    Color mBarTextChooseColor = new Color(1,1,1,1);
    /// <summary>
    /// The unselected blue is written as 0 to 255 channel values divided by 255, because Color
    /// takes values from 0 to 1.
    /// </summary>
    Color mBarTextNotChooseColor = new Color(95f/255,142f/255,222f/255,1);

    private enum ENCurGame
    {
        DEFAULT,
        TEXAS,
        DOMINO,
    }

    /// <summary>
    /// Starts as DEFAULT, the enum's zero value, which LocalWinNameList handles with the card-game
    /// labels; it is set before each query so the labels built when the reply arrives match the
    /// requested game.
    /// </summary>
    private ENCurGame mENCurGame;

    private string[] mWinTypeStrs;
    /// <summary>
    /// Last reply received; null means none since the last Show, and HighLightTapBar then ignores
    /// tab clicks.
    /// </summary>
    private SC_CMD_QUERY_JACKPOT_WINLIST mShowData;

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackBnClk);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackBnClk);
    }

    private void Awake()
    {
        mTexasItemButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_TITLE);
        mDuominoButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME5.KEY_TITLE);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventLis(15, HandleQueryJackpotWinList);
        mTapBar[0].GetComponent<Button>().onClick.AddListener(OnBnClk1);
        mTapBar[1].GetComponent<Button>().onClick.AddListener(OnBnClk2);
        mTapBar[2].GetComponent<Button>().onClick.AddListener(OnBnClk3);
        mTapBar[3].GetComponent<Button>().onClick.AddListener(OnBnClk4);
        mTexasItemButton.onClick.AddListener(OnTexasBnClk);
        mDuominoButton.onClick.AddListener(OnDuominoBnClk);

        // LocalWinNameList has to run first because UpdateTapBarStr reads mWinTypeStrs; mENCurGame
        // is still DEFAULT here, so card-game labels are used.
        LocalWinNameList();
        UpdateTapBarStr();
        OnTexasItemButtonClk(mTexasItemButton.gameObject);
    }

    private void Start()
    {
    }

    void OnDestroy()
    {
        mBackButton = null;
        // Stops the global notifier from calling HandleQueryJackpotWinList on this page once it is
        // destroyed.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventLis(15, HandleQueryJackpotWinList);
    }

    public void Show()
    {
        // Clears the old reply and hides all rows, so no list from an earlier visit shows while
        // the new request is pending.
        initUI();
        // "4" asks for the card game's list, and "5" asks for the domino list; the labels and
        // the mark follow the card game again.
        mENCurGame = ENCurGame.TEXAS;
        OnTexasItemButtonClk(mTexasItemButton.gameObject);
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("4");
    }

    private void initUI()
    {
        Debug.LogError("initUI");
        mShowData = null;
        // forceShow is needed because mShowData was just set to null; without it the early return
        // would leave the old tab highlighted.
        HighLightTapBar(0, true);
        for (int i = 0; i < mContent.Length; i++)
        {
            mContent[i].gameObject.SetActive(false);
        }

        mWaitCircle.gameObject.SetActive(true);
    }


    /// <summary>
    /// Unlike Show, this does not clear mShowData, so rows from the previous reply stay visible and
    /// tab clicks keep working on them until the new reply replaces them.
    /// </summary>
    private void TexasItemButtonClk(GameObject gameObject)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);
        OnTexasItemButtonClk(gameObject);
        mWaitCircle.gameObject.SetActive(true);

        mENCurGame = ENCurGame.TEXAS;
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("4");
    }

    private void DuominoButtonClk(GameObject gameObject)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);
        // Passing the domino button's object moves the mark to the domino button, because
        // OnTexasItemButtonClk marks the domino button for any object other than the card button.
        OnTexasItemButtonClk(gameObject);
        mWaitCircle.gameObject.SetActive(true);

        mENCurGame = ENCurGame.DOMINO;
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("5");
    }


    private void UpdateTapBarStr()
    {
        for (int i = 0; i < mTapBar.Length; i++)
        {
            mTapBar[i].Find("Text").GetComponent<Text>().text = mWinTypeStrs[i];
        }
    }

    /// <summary>
    /// 标签栏点击
    /// </summary>
    /// <param name="index"></param>
    private void HighLightTapBar(int index,bool forceShow=false)
    {
        // Highlights tab index and fills the rows from the group whose jackPotType is index + 1.
        // Without forceShow it returns early while no reply is stored. With forceShow and no data,
        // it only highlights the tab and the rows stay hidden.
        Debug.LogError("SelectBar：" + index + ":" + mShowData);
        if (!forceShow&&mShowData==null)
        {
            return;
        }

        for (int i = 0; i < mTapBar.Length; i++)
        {
            Transform tran = mTapBar[i];
            if (i == index)
            {
                tran.Find("Image").gameObject.SetActive(true);
                tran.Find("Text").GetComponent<UnityEngine.UI.Text>().color = mBarTextChooseColor;
                
            }
            else
            {
                tran.Find("Image").gameObject.SetActive(false);
                tran.Find("Text").GetComponent<UnityEngine.UI.Text>().color = mBarTextNotChooseColor;
            }
        }
        

        if (mShowData !=null)
        {
            //显示JackpotGroup
            int TotalCount = 0; //总数据数
            JackPotGroup jackPotGroup = null;

            if (mShowData.body != null && mShowData.body.jackpotGroupList != null)
            {
                for (int i = 0; i < mShowData.body.jackpotGroupList.Length; i++)
                {
                    // Tab index maps to type index + 1, for example tab 2 to type 3; if several
                    // groups match, the last one in the list is used.
                    if (mShowData.body.jackpotGroupList[i].jackPotType == index + 1)
                    {
                        jackPotGroup = mShowData.body.jackpotGroupList[i];
                        TotalCount = (mShowData.body.jackpotGroupList[i].itemList == null ? 0 : mShowData.body.jackpotGroupList[i].itemList.Length);
                    }
                }
            }
            int tmpNextInsertIndex = 0;

            string winType = mWinTypeStrs[index];

            if (jackPotGroup != null)
            {
                // itemList is read as a ring buffer whose nextSaveIndex is the next slot to write,
                // so the newest item sits one slot before it. For example, with 5 items and
                // nextSaveIndex 2 the rows show items 1, 0, 4, 3, 2; with nextSaveIndex 0 the
                // start wraps to item 4.
                tmpNextInsertIndex = jackPotGroup.nextSaveIndex - 1;
                if (tmpNextInsertIndex < 0)
                {
                    tmpNextInsertIndex = TotalCount - 1;
                }
            }
            
            for (int i = 0; i < mContent.Length; i++)
            {
                // Rows past the item count are hidden; when there are more items than rows, only
                // the newest mContent.Length are shown.
                if (TotalCount > i)
                {
                    JackPotItem jpi = jackPotGroup.itemList[tmpNextInsertIndex];
                    mContent[i].Find("date").GetComponent<Text>().text = jpi.date;
                    mContent[i].Find("name").GetComponent<Text>().text = jpi.name;
                    // The prize column shows the selected tab's label rather than a field of the
                    // item.
                    mContent[i].Find("prize").GetComponent<Text>().text = winType;
                    mContent[i].Find("win").GetComponent<Text>().text = jpi.win.ToString();
                    mContent[i].Find("roomId").GetComponent<Text>().text = jpi.roomId.ToString();
                    mContent[i].gameObject.SetActive(true);

                    tmpNextInsertIndex--;
                    if (tmpNextInsertIndex < 0)
                    {
                        tmpNextInsertIndex = TotalCount - 1;
                    }
                }
                else
                {
                    mContent[i].gameObject.SetActive(false);
                }
                
            }
        }
    }

    public void HandleQueryJackpotWinList(int vEventID, object vEventArgs)
    {
        Debug.LogError("HandleQueryJackpotWinList");
        // The event argument has to be a DRelQueryJackpotWinList, or the cast throws
        // InvalidCastException.
        mShowData = ((DRelQueryJackpotWinList)vEventArgs).info;
        mWaitCircle.gameObject.SetActive(false);
        // Labels are rebuilt here because mENCurGame may have changed since the last reply; the
        // view then always returns to tab 0.
        LocalWinNameList();
        UpdateTapBarStr();
        HighLightTapBar(0);
    }

    void OnTexasItemButtonClk(GameObject gameObject)
    {
        // Only the card-game button gets the card mark; any other object, including null, moves
        // the mark to the domino button.
        if (gameObject == mTexasItemButton.gameObject)
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(true);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(false);
        }
        else
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(false);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(true);
        }
    }


    private void LocalWinNameList()
    {
        // Builds four labels indexed by tab, from the highest win type down; DEFAULT uses the same
        // card-game labels as TEXAS.
        mWinTypeStrs = new string[4];
        switch (mENCurGame)
        {
            case ENCurGame.TEXAS:
                {
                    mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                    mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                    mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_4KIND);
                    mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                }
                break;
            case ENCurGame.DOMINO:
                {
                    mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME5.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME5.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME5.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME5.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                }
                break;
            default:
                {
                    mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                    mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                    mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_4KIND);
                    mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetString(KEY_GAME4_CARDTYPE.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                }
                break;
        }
    }

    #region 按钮事件

    void OnBackBnClk()
    {
        Debug.Log("关闭 Jackpot");
        LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.ClosePanel);
        // Returns through UIManager, which is given the jackpot page's leave key.
        UIManager.goBackMenu(UIManager.LEAVE_PANEL_UIJACKPOT);
    }

    private void OnTexasBnClk()
    {
        TexasItemButtonClk(mTexasItemButton.gameObject);
    }

    private void OnDuominoBnClk()
    {
        DuominoButtonClk(mDuominoButton.gameObject);
    }

    private void OnBnClk1()
    {
        // Each of the four tab handlers passes its zero-based tab index, from 0 here to 3 in
        // OnBnClk4.
        HighLightTapBar(0);
    }

    private void OnBnClk2()
    {
        HighLightTapBar(1);
    }

    private void OnBnClk3()
    {
        HighLightTapBar(2);
    }

    private void OnBnClk4()
    {
        HighLightTapBar(3);
    }


    #endregion
}
