using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A seat's chat bubble: a text, or an emoji when the message is "#" and the emoji's index.
/// </summary>
public class UIGame4Talk : MonoBehaviour
{
    [SerializeField] GameObject m_BubbleRoot;
    [SerializeField] Text m_TalkTxt;
    [SerializeField] Image m_EmojiImg;

    public void ShowBubbleUpTalk(bool isShow, string msg, Sprite[] emoji)
    {
        m_BubbleRoot.SetActive(isShow);
        if (!isShow)
        {
            return;
        }
        int index;
        bool isEmoji = msg.StartsWith("#") && int.TryParse(msg.Substring(1), out index) && index >= 0 && index < emoji.Length;
        m_EmojiImg.gameObject.SetActive(isEmoji);
        m_TalkTxt.gameObject.SetActive(!isEmoji);
        if (isEmoji)
        {
            m_EmojiImg.sprite = emoji[int.Parse(msg.Substring(1))];
        }
        else
        {
            m_TalkTxt.text = msg;
        }
    }
}

/// <summary>
/// A seat's bet chip: its picture by bet type and the amount; it pops up as a bubble.
/// </summary>
public class UIGame4PlayerChip : MonoBehaviour
{
    [SerializeField] Image mChipImage;
    [SerializeField] Sprite[] mBetSprites;
    [SerializeField] Text mChipText;

    public void Init()
    {
        DOTween.Kill(transform);
        mChipImage.gameObject.SetActive(false);
        mChipText.text = string.Empty;
        transform.localScale = Vector3.one;
    }

    public void ShowChipImage(ePlayerBetType type)
    {
        mChipImage.gameObject.SetActive(true);
        mChipImage.sprite = mBetSprites[(int)type];
    }

    public void ShowBetChip(ePlayerBetType type, long chips, bool anim)
    {
        ShowChipImage(type);
        mChipText.text = TextUtility.FormatNumber(chips);
    }

    public void ClearChip()
    {
        mChipImage.gameObject.SetActive(false);
        mChipText.text = string.Empty;
    }

    /// <summary>The chips pop up from the seat (or, with back, shrink back into it).</summary>
    public void ShowChipAnimation(ChipActionType type, long chips, bool back)
    {
        mChipImage.gameObject.SetActive(true);
        mChipText.text = TextUtility.FormatNumber(chips);
        transform.localScale = new Vector3(1, back ? 1 : 0, 1);
        transform.DOScaleY(back ? 0 : 1, 0.3f);
    }

    public void CloseUpAnimation()
    {
        transform.DOScaleY(0, 0.3f);
    }
}

/// <summary>
/// The cards dealt to a seat, flying in face down.
/// </summary>
public class UIGame4SendCardAnimation : MonoBehaviour
{
    [SerializeField] Image[] mCards;

    public void ShowStartOutCards()
    {
        for (int i = 0; i < mCards.Length; i++)
        {
            mCards[i].sprite = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
            mCards[i].gameObject.SetActive(true);
            mCards[i].transform.localScale = Vector3.zero;
            mCards[i].transform.DOScale(1f, 0.3f).SetDelay(0.1f * i);
        }
    }

    public void ResetAni()
    {
        for (int i = 0; i < mCards.Length; i++)
        {
            DOTween.Kill(mCards[i].transform);
            mCards[i].gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// A seat's turn timer: the ring empties and the seconds count down.
/// </summary>
public class UIGame4PlayerTimeCutdown : MonoBehaviour
{
    [SerializeField] Image mFillImage;
    [SerializeField] Text mTimeText;

    private float _total;
    private float _left;

    public void SetTime(int totalTime, int leftTime)
    {
        _total = totalTime;
        _left = leftTime;
        gameObject.SetActive(leftTime > 0);
        Refresh();
    }

    public void StopTime()
    {
        _left = 0;
        gameObject.SetActive(false);
    }

    void Update()
    {
        _left -= Time.deltaTime;
        if (_left <= 0)
        {
            StopTime();
            return;
        }
        Refresh();
    }

    private void Refresh()
    {
        mFillImage.fillAmount = _total > 0 ? _left / _total : 0;
        mTimeText.text = Mathf.CeilToInt(_left).ToString();
    }
}

/// <summary>
/// A seat's win or lose mark.
/// </summary>
public class UIGame4PlayerResult : MonoBehaviour
{
    [SerializeField] GameObject mWinRoot;
    [SerializeField] GameObject mLoseRoot;

    public void ResetPlayerResult(bool isWin)
    {
        mWinRoot.SetActive(isWin);
        mLoseRoot.SetActive(!isWin);
    }

    /// <summary>winNoticeType 1 won, else lost.</summary>
    public void ShowResult(int winNoticeType)
    {
        ResetPlayerResult(winNoticeType == 1);
    }

    public void HideResult()
    {
        mWinRoot.SetActive(false);
        mLoseRoot.SetActive(false);
    }
}

/// <summary>
/// A seat's chips counting up by what it won.
/// </summary>
public class UIGame4GetChipsAnimation : MonoBehaviour
{
    public void Play(long beginChips, long addChips, UIGame4PlayerPoker owner)
    {
        long chips = beginChips;
        DOTween.To(() => chips, v => owner.SetChipTextAndDesign(chips = v), beginChips + addChips, 1f)
            .OnComplete(() => owner.SetChips(beginChips + addChips, false));
    }
}

/// <summary>
/// A Texas player's profile: avatar, name and chips.
/// </summary>
public class UIGame4ProfilePage : UIProfilePage
{
    public void RefleshPage()
    {
        ShowInit();
    }

    public void RefleshPage(RoomMember member)
    {
        int icon;
        int.TryParse(member.icon, out icon);
        mHeadImage.sprite = UIManager.GetHeadIcon(icon);
        mNameText.text = member.name;
        mChipsText.text = TextUtility.FormatNumber(member.jetton);
    }
}

/// <summary>
/// The Texas table's own player and room, and its pages.
/// </summary>
public static class RoyalFlushPokerRenretec
{
    public static string GetUserId()
    {
        return LoginManager.GetInstance().GetOwnerAccount().id;
    }

    /// <summary>The id of the room entered.</summary>
    public static string GetMyRoomId()
    {
        return LobbyManager.GetInstance().GetEnterRoomData().roomInfo.roomid;
    }

    public static GameObject GetMyProFilePage()
    {
        return UIManager.ShowWindow("UIGame4ProfilePage", false);
    }

    public static GameObject getHisProfilePage(string roomId, bool async)
    {
        return UIManager.ShowWindow("UIGame4ProfilePage", false);
    }
}

/// <summary>
/// Card sprites of the Texas table.
/// </summary>
public static class PokerFactoryTexas
{
    public static Sprite getPokerSpriteByID(int id)
    {
        return Resources.Load<Sprite>("Poker/card_" + id);
    }
}
