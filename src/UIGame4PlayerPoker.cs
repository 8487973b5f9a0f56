/*
 * Drives one seat's UI at a four-player poker table: name, avatar, chip count, dealer marker, turn
 * timer, hole and face-up cards, bet chip and hand result. The seat is filled either by
 * SetSelfStatus from a live RoomMember, or by InitPlayerInfo from a history record. SetSelfStatus
 * keeps that member for the id, chair and chip count used later; InitPlayerInfo does not set it.
 * ResetPokerArray returns the cards to hidden, white card backs between hands. OpenHandCards
 * stores the hole cards that ShowBestCardProcess later matches, and card-type or fee text can be
 * deferred until Update reaches its show time.
 */
using ClientProto;
using DG.Tweening;
using System;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4PlayerPoker : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnEnable()
	{
		if (this.mHeadButton != null)
		{
			// The listener is added on enable and removed on disable, so toggling the seat never
			// stacks handlers. Removing a fresh delegate works because delegates to the same
			// method and target compare equal.
			this.mHeadButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.handleButtonClicked));
		}
	}

	private void OnDisable()
	{
		if (this.mHeadButton != null)
		{
			this.mHeadButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.handleButtonClicked));
		}
	}

	private void OnDestroy()
	{
		this.mHeadImage = null;
		this.mZhangJiaImage = null;
		this.mChipsText = null;
		this.mTimeCutdown = null;
		this.mHandCardRoot = null;
		this.mOpenPokerArray = null;
		this.mUnOpenPokerArray = null;
		this.mOpenPokerMaskArray = null;
		this.mHeadButton = null;
		this.mPlayerResult = null;
		this.mAnimator = null;
		this.mTargetTransform = null;
		this.mPlayerChip = null;
		this.mGetChipsAnimation = null;
	}

	private void Update()
	{
		// A show time of -1 means nothing is pending. Once Time.time (scaled game time) passes the
		// stored moment, the deferred text is written and the sentinel is restored so it fires
		// only once.
		if (this.mCardTypeAndFeeShowTime > 0f && Time.time > this.mCardTypeAndFeeShowTime)
		{
			this.mCardTypeAndFeeShowTime = -1f;
			this.mCardTypeAndFee.text = this.mCardTypeAndFeeShowStr;
		}
		// Setting isTest from the inspector triggers a single run: it shows the face-up cards,
		// replays "chuxian" and logs two card transforms. The else branch keeps logging for 0.7 s
		// afterwards. testStartTime starts at -1, so without a run realtimeSinceStartup + 1
		// already exceeds 0.7 and nothing is logged.
		if (this.isTest)
		{
			this.isTest = false;
			this.SetChipTextAndDesign(this.testChips);
			this.testStartTime = Time.realtimeSinceStartup;
			for (int i = 0; i < this.mOpenPokerArray.Length; i++)
			{
				this.mOpenPokerArray[i].gameObject.SetActive(true);
			}
			Animator handAnimator = this.mHandCardRoot.GetComponent<Animator>();
			if (handAnimator != null)
			{
				handAnimator.Play("chuxian", 0, 0f);
			}
			this.LogPokerTransform("chuxian:", "Poker0");
			this.LogPokerTransform("chuxian2:", "Poker1");
		}
		else if (Time.realtimeSinceStartup - this.testStartTime < 0.7f)
		{
			this.LogPokerTransform("chuxian:", "Poker0");
			this.LogPokerTransform("chuxian2:", "Poker1");
		}
	}

	private void LogPokerTransform(string prefix, string pokerName)
	{
		// Find looks only at direct children of the hand root, so a child with exactly this name
		// must exist there.
		Transform poker = this.mHandCardRoot.transform.Find(pokerName);
		Debug.LogError(prefix + poker.localPosition.x + ":" + poker.localPosition.y + ":" + poker.localScale.x + ":" + poker.localScale.y + ":" + (Time.realtimeSinceStartup - this.testStartTime));
	}

	public void SetNickName(string name)
	{
		// The name is first laid out at size 24. preferredWidth is measured with that size and the
		// new text, and only names wider than 150 drop to size 20.
		this.mNickName.fontSize = 0x18;
		this.mNickName.text = name;
		if (this.mNickName.preferredWidth > 150f)
		{
			this.mNickName.fontSize = 0x14;
		}
	}

	private void SetHeadImage(bool empty)
	{
		if (empty)
		{
			this.mHeadImage.color = this.mColorHeadGray;
		}
		else
		{
			this.mHeadImage.color = this.mColorCardWhite;
		}
	}

	public void SetHeadGray(bool gray)
	{
		this.SetHeadImage(gray);
	}

	private void handleButtonClicked()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
		// The branch depends on whether the current user id equals this seat's member id. When
		// they match, the own profile page refreshes without a member. Otherwise every profile
		// page under the other page refreshes with this seat's member.
		if (RoyalFlushPokerRenretec.GetUserId().Equals(this.mRoomMember.id))
		{
			GameObject hisPage = RoyalFlushPokerRenretec.GetMyProFilePage();
			if (hisPage != null)
			{
				UIGame4ProfilePage page = hisPage.GetComponent<UIGame4ProfilePage>();
				if (page != null)
				{
					page.RefleshPage();
				}
			}
		}
		else
		{
			GameObject hisObj = RoyalFlushPokerRenretec.getHisProfilePage(RoyalFlushPokerRenretec.GetMyRoomId(), false);
			if (hisObj != null)
			{
				UIGame4ProfilePage[] pages = hisObj.GetComponentsInChildren<UIGame4ProfilePage>();
				if (pages != null)
				{
					foreach (UIGame4ProfilePage page in pages)
					{
						if (page != null)
						{
							page.RefleshPage(this.mRoomMember);
						}
					}
				}
			}
		}
	}

	public void SetSelfStatus(RoomMember member)
	{
		this.mRoomMember = member;
		this.SetNickName(member.name);
		this.SetChipTextAndDesign(member.jetton);
		int num = 0;
		// A null or empty icon falls back to head icon 0. Any other value goes through int.Parse,
		// which throws FormatException on non-numeric text.
		if (member.icon == null || (member.icon != null && member.icon.Length == 0))
		{
			num = 0;
		}
		else
		{
			num = int.Parse(member.icon);
		}
		this.mHeadImage.sprite = UIManager.GetHeadIcon(num);
		if (this.mZhangJiaImage != null)
		{
			bool isSetChair = UIGame4Root.GetInstance().IsSetChair(this.mRoomMember.chair);
		}
		// All three card arrays get the card back and are hidden, so nothing from a previous
		// occupant stays visible.
		Sprite pokerBack = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
		for (int k = 0; k < this.mOpenPokerArray.Length; k++)
		{
			this.mOpenPokerArray[k].sprite = pokerBack;
			this.mOpenPokerArray[k].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.mUnOpenPokerArray.Length; j++)
		{
			this.mUnOpenPokerArray[j].sprite = pokerBack;
			this.mUnOpenPokerArray[j].gameObject.SetActive(false);
		}
		for (int i = 0; i < this.mOpenPokerMaskArray.Length; i++)
		{
			this.mOpenPokerMaskArray[i].sprite = pokerBack;
			this.mOpenPokerMaskArray[i].gameObject.SetActive(false);
		}
		this.mTimeCutdown.gameObject.SetActive(false);
		// Cancels any deferred card-type or fee text so it cannot appear over the new occupant.
		this.mCardTypeAndFeeShowTime = -1f;
		if (this.mCardTypeAndFee != null)
		{
			this.mCardTypeAndFee.text = string.Empty;
		}
	}

	public string GetMemberId()
	{
		if (this.mRoomMember != null)
		{
			return this.mRoomMember.id;
		}
		return string.Empty;
	}

	public void ResetPokerArray()
	{
		if (this.mAnimator != null)
		{
			this.mAnimator.enabled = false;
		}
		// Unlike SetSelfStatus, this also restores white tint, because ShowFoldStatus,
		// SetHandCardsGray and ShowCardWinner gray cards during a hand.
		Sprite pokerBack = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
		for (int k = 0; k < this.mOpenPokerArray.Length; k++)
		{
			this.mOpenPokerArray[k].sprite = pokerBack;
			this.mOpenPokerArray[k].gameObject.SetActive(false);
			this.mOpenPokerArray[k].color = this.mColorCardWhite;
		}
		this.mCardTypeAndFeeShowTime = -1f;
		if (this.mCardTypeAndFee != null)
		{
			this.mCardTypeAndFee.text = string.Empty;
		}
		for (int j = 0; j < this.mUnOpenPokerArray.Length; j++)
		{
			this.mUnOpenPokerArray[j].sprite = pokerBack;
			this.mUnOpenPokerArray[j].gameObject.SetActive(false);
			this.mUnOpenPokerArray[j].color = this.mColorCardWhite;
			// Each unopened card needs a child named "SelectPoker". It is the highlight that
			// ShowCardWinner and ShowBestCardProcess switch on, and it is hidden here.
			Transform t = this.mUnOpenPokerArray[j].transform.Find("SelectPoker");
			t.gameObject.SetActive(false);
		}
		for (int i = 0; i < this.mOpenPokerMaskArray.Length; i++)
		{
			this.mOpenPokerMaskArray[i].sprite = pokerBack;
			this.mOpenPokerMaskArray[i].gameObject.SetActive(false);
		}
		if (this.mHandCardRoot != null)
		{
			Animator hcAni = this.mHandCardRoot.GetComponent<Animator>();
			hcAni.enabled = false;
		}
		this.mSendCardAnimation.ResetAni();
		this.SetHeadImage(false);
		this.ShowWaitStatus(false);
		// "touxiang" under the head image is the all-in mark shown by SetChips.
		this.mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
		if (this.mPlayerChip != null)
		{
			this.mPlayerChip.Init();
		}
	}

	public void ShowWaitStatus(bool show)
	{
		if (this.mWaitText == null)
		{
			return;
		}
		this.mWaitText.SetActive(show);
	}

	public void HideAllinIcon()
	{
		this.mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
	}

	public void SetChips(long chips, bool showAllin)
	{
		if (this.mRoomMember != null)
		{
			// The stored member is updated so GetLocalBalance returns the new count;
			// PlayerWinPoint later uses it as the starting value of the count-up.
			this.mRoomMember.jetton = chips;
		}
		if (this.mChipsText != null)
		{
			this.SetChipTextAndDesign(chips);
			// All-in text replaces the number only when it is requested and the count is exactly
			// 0. For example, SetChips(0, true) shows the all-in text and mark, while SetChips(0,
			// false) shows the formatted zero.
			if (showAllin && chips == 0L)
			{
				this.mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_USER_GOLD_ALLIN);
				this.SetTextBG();
				this.mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
			}
		}
	}

	public void SetChipTextAndDesign(long chipsValue)
	{
		string tempStr = TextUtility.FormatNumber(chipsValue);
		this.mChipsText.text = tempStr;
		this.SetTextBG();
	}

	private void SetTextBG()
	{
	}

	public void SetHandStatus(int totalTime, int leftTime)
	{
		if (this.mTimeCutdown != null)
		{
			this.mTimeCutdown.SetTime(totalTime, leftTime);
		}
	}

	public void StopHandStatus()
	{
		if (this.mTimeCutdown != null)
		{
			this.mTimeCutdown.StopTime();
		}
	}

	public Tween ShowZhuangJia(bool show, Transform cutTrans, bool fast = false)
	{
		if (show)
		{
			this.mZhangJiaImage.gameObject.SetActive(true);
			// Zero doubles as "not yet captured", so the marker's resting position is read the
			// first time it is shown and reused afterwards.
			if (this.mInitPos == Vector3.zero)
			{
				this.mInitPos = this.mZhangJiaImage.transform.position;
			}
			if (cutTrans != null)
			{
				// The marker jumps to cutTrans, or to its resting place if none is given, then
				// tweens back to the resting place. This takes 0.1 s when fast and 0.6 s
				// otherwise. The caller gets the tween to chain on, or null when hiding.
				this.mZhangJiaImage.transform.position = cutTrans.position;
			}
			else
			{
				this.mZhangJiaImage.transform.position = this.mInitPos;
			}
			if (fast)
			{
				return this.mZhangJiaImage.rectTransform.DOMove(this.mInitPos, 0.1f, false);
			}
			return this.mZhangJiaImage.rectTransform.DOMove(this.mInitPos, 0.6f, false);
		}
		else
		{
			this.mZhangJiaImage.gameObject.SetActive(false);
		}
		return null;
	}

	public void HideZhuangJia()
	{
		this.mZhangJiaImage.gameObject.SetActive(false);
	}

	public Transform GetZhuangJiaTransform()
	{
		// Returns null while the marker is hidden, so callers can tell whether a dealer marker is
		// on this seat.
		if (this.mZhangJiaImage.gameObject.activeSelf)
		{
			return this.mZhangJiaImage.transform;
		}
		return null;
	}

	public void InitPlayerInfo(hisMemberInfo member, bool isShowZhuang)
	{
		int[] cards = member.handCards;
		string iconKeyStr = member.icon;
		long balance = member.winJetton;
		int seat = member.iChairId;
		bool isRoomMemberSet = member.bIsSet;
		bool mIsReadyHand = member.bIsPlay;
		Debug.LogError("SetNickName;" + member.name);
		this.SetNickName(member.name);
		this.SetChipTextAndDesign(balance);
		// Only name and balance are applied for an unset record. Everything below needs bIsSet.
		if (isRoomMemberSet)
		{
			this.SetHeadImage(false);
			if (this.mPlayerChip != null)
			{
				this.mPlayerChip.Init();
			}
			// The fee line is cleared first, so a record with no fee leaves it empty instead of
			// showing the previous text.
			this.ShowCardTypeAndFee(string.Empty, -1f);
			if (member.feeJetton > 0L)
			{
				this.ShowCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_FEE).Replace("{MONEY}", member.feeJetton.ToString()), -1f);
			}
			this.mPlayerResult.ResetPlayerResult(balance > 0L);
			int iconKey = 0;
			if (iconKeyStr == null || (iconKeyStr != null && iconKeyStr.Length == 0))
			{
				iconKey = 0;
			}
			else
			{
				iconKey = int.Parse(iconKeyStr);
			}
			this.mHeadImage.sprite = UIManager.GetHeadIcon(iconKey);
			if (this.mZhangJiaImage != null)
			{
				if (isShowZhuang)
				{
					this.mZhangJiaImage.gameObject.SetActive(true);
				}
				else
				{
					this.mZhangJiaImage.gameObject.SetActive(false);
				}
			}
			this.mTimeCutdown.gameObject.SetActive(false);
			// betState 1 is treated as a fold: cards are hidden, the head is grayed and the fold
			// chip is shown. Otherwise a playing member shows its hand cards and a non-playing one
			// is hidden and grayed.
			if (member.betState == 1)
			{
				for (int l = 0; l < this.mUnOpenPokerArray.Length; l++)
				{
					this.mUnOpenPokerArray[l].gameObject.SetActive(false);
				}
				this.SetHeadImage(true);
				if (this.mPlayerChip != null)
				{
					this.mPlayerChip.ShowChipImage(ePlayerBetType.FOLD);
				}
			}
			else if (mIsReadyHand)
			{
				for (int k = 0; k < this.mUnOpenPokerArray.Length; k++)
				{
					// Only as many slots as there are cards are filled. With two slots and one
					// card, slot 0 shows it and slot 1 is hidden.
					if (k < cards.Length)
					{
						this.mUnOpenPokerArray[k].sprite = PokerFactoryTexas.getPokerSpriteByID(cards[k]);
						this.mUnOpenPokerArray[k].gameObject.SetActive(true);
					}
					else
					{
						this.mUnOpenPokerArray[k].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (int j = 0; j < this.mUnOpenPokerArray.Length; j++)
				{
					this.mUnOpenPokerArray[j].gameObject.SetActive(false);
				}
				this.SetHeadImage(true);
			}
		}
	}

	public void ShowCardTypeAndFee(string text, float delay = -1f)
	{
		// A positive delay stores the text for Update to show later. For example, with delay 1.5
		// at Time.time 10, it appears on the first frame after 11.5. Any other delay writes now
		// and cancels a pending text.
		if (delay > 0f)
		{
			this.mCardTypeAndFeeShowStr = text;
			this.mCardTypeAndFeeShowTime = Time.time + delay;
		}
		else
		{
			this.mCardTypeAndFee.text = text;
			this.mCardTypeAndFeeShowTime = -1f;
		}
	}

	public void ShowHandCard(float delay = 0f)
	{
		Debug.LogError("showHandCard");
		for (int i = 0; i < this.mUnOpenPokerArray.Length; i++)
		{
			this.mUnOpenPokerArray[i].gameObject.SetActive(true);
		}
		for (int j = 0; j < this.mOpenPokerMaskArray.Length; j++)
		{
			this.mOpenPokerMaskArray[j].gameObject.SetActive(false);
		}
	}

	public void SetOpenPokers(int[] cards, bool showHand = false, float delay = 0f)
	{
		this.SetHeadImage(false);
		for (int i = 0; i < this.mOpenPokerArray.Length; i++)
		{
			if (i < cards.Length)
			{
				this.mOpenPokerArray[i].sprite = PokerFactoryTexas.getPokerSpriteByID(cards[i]);
			}
		}
		if (this.mHandCardRoot != null && showHand)
		{
			this.ShowHandCard(delay);
		}
	}

	public void OpenHandCards(int[] cards, bool isSelf)
	{
		// Kept for ShowBestCardProcess, which looks up card values here by slot index.
		this.mHandCards = cards;
		for (int i = 0; i < this.mOpenPokerArray.Length; i++)
		{
			this.mOpenPokerArray[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.mUnOpenPokerArray.Length; j++)
		{
			// Every unopened slot is turned on, even past the end of cards; such slots keep
			// whatever sprite they last had.
			if (j < cards.Length)
			{
				this.mUnOpenPokerArray[j].sprite = PokerFactoryTexas.getPokerSpriteByID(cards[j]);
			}
			this.mUnOpenPokerArray[j].gameObject.SetActive(true);
		}
		this.PlayOpenCardAnimation();
		this.mCardTypeAndFeeShowTime = -1f;
		if (this.mCardTypeAndFee != null)
		{
			this.mCardTypeAndFee.text = string.Empty;
		}
	}

	public void PlayOpenCardAnimation()
	{
		if (this.mAnimator != null)
		{
			this.mAnimator.enabled = true;
			this.mAnimator.Play("kaipaifanpai", 0, 0f);
		}
	}

	public UIGame4SendCardAnimation GetSendCardAnimation()
	{
		return this.mSendCardAnimation;
	}

	public void ShowFoldStatus()
	{
		this.SetHeadImage(true);
		for (int i = 0; i < this.mOpenPokerArray.Length; i++)
		{
			this.mOpenPokerArray[i].color = this.mColorCardGray;
		}
	}

	public void SetHandCardsGray()
	{
		for (int i = 0; i < this.mUnOpenPokerArray.Length; i++)
		{
			this.mUnOpenPokerArray[i].color = this.mColorCardGray;
		}
	}

	public void ShowBetState(enTPBetState betState, long chips)
	{
		// Server bet states are folded into the chip types the chip widget knows. All-in, bet and
		// raise share the raise chip. Any state not listed keeps the big-blind default.
		ePlayerBetType betType = ePlayerBetType.BIG_BLIND;
		switch (betState)
		{
		case enTPBetState.enTPBetState_ALLIN:
		case enTPBetState.enTPBetState_BET:
		case enTPBetState.enTPBetState_RAISE:
			betType = ePlayerBetType.RIASE;
			break;
		case enTPBetState.enTPBetState_BIGBLIND:
			betType = ePlayerBetType.BIG_BLIND;
			break;
		case enTPBetState.enTPBetState_SMALLBLIND:
			betType = ePlayerBetType.MIN_BLIND;
			break;
		case enTPBetState.enTPBetState_CHECK:
			betType = ePlayerBetType.CHECK;
			break;
		case enTPBetState.enTPBetState_CALL:
			betType = ePlayerBetType.CALL;
			break;
		case enTPBetState.enTPBetState_FOLD:
			betType = ePlayerBetType.FOLD;
			break;
		case enTPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
			betType = ePlayerBetType.BIG_BLIND;
			break;
		}
		if (this.mPlayerChip != null)
		{
			this.mPlayerChip.ShowBetChip(betType, chips, false);
		}
	}

	public void ClearPlayerChip()
	{
		if (this.mPlayerChip != null)
		{
			this.mPlayerChip.ClearChip();
		}
	}

	public void ShowPotResult(PotCmpRes result)
	{
		if (this.mPlayerResult != null)
		{
			this.mPlayerResult.ShowResult(result.winNoticeType);
		}
	}

	public void HidePlayerResult()
	{
		if (this.mPlayerResult != null)
		{
			this.mPlayerResult.HideResult();
		}
	}

	public void ShowCardWinner(CmpPlayer player, int[] winCards)
	{
		int[] mHnadCards = player.cardList;
		for (int k = 0; k < this.mUnOpenPokerArray.Length; k++)
		{
			// m is used only as a found flag. A hole card is tinted white if it appears anywhere
			// in cardList and gray if it does not.
			int m = -1;
			for (int l = 0; l < mHnadCards.Length; l++)
			{
				if (mHnadCards[l] == player.holeCards[k])
				{
					m = k;
					break;
				}
			}
			if (m == -1)
			{
				this.mUnOpenPokerArray[k].color = this.mColorCardGray;
			}
			else
			{
				this.mUnOpenPokerArray[k].color = this.mColorCardWhite;
			}
		}
		for (int j = 0; j < this.mUnOpenPokerArray.Length; j++)
		{
			int isWin = -1;
			// A hole card whose value is in winCards gets its "SelectPoker" highlight. Highlights
			// are only turned on here and are cleared by ResetPokerArray.
			for (int i = 0; i < winCards.Length; i++)
			{
				if (winCards[i] == player.holeCards[j])
				{
					isWin = j;
					break;
				}
			}
			if (isWin >= 0)
			{
				Transform t = this.mUnOpenPokerArray[j].transform.Find("SelectPoker");
				t.gameObject.SetActive(true);
			}
		}
	}

	public void PlayerWinPoint(long beginChips, long addChips, long pumpFee)
	{
		if (this.mGetChipsAnimation != null)
		{
			this.mGetChipsAnimation.Play(beginChips, addChips, this);
		}
		// The fee text waits 1.5 s, so it appears after the chip count-up has started.
		this.ShowCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_FEE).Replace("{MONEY}", pumpFee.ToString()), 1.5f);
	}

	public void ResetPlayerStatusAndWaiting()
	{
	}

	public long GetLocalBalance()
	{
		if (this.mRoomMember != null)
		{
			return this.mRoomMember.jetton;
		}
		// Without a member set by SetSelfStatus, the balance reads as 0 and the error is logged.
		Debug.LogError("mRoomMember is NULL!!!!");
		return 0L;
	}

	/// <summary>
	/// Gray for folded or losing cards; white restores the normal tint.
	/// </summary>
	private Color mColorCardGray = new Color(0.49019608f, 0.49019608f, 0.49019608f, 1f);

	private Color mColorCardWhite = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Darker gray used for the head of a folded or non-playing member.
	/// </summary>
	private Color mColorHeadGray = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

	[SerializeField]
	private Image mHeadImage;

	[SerializeField]
	private Text mNickName;

	[SerializeField]
	private Text mCardTypeAndFee;

	[SerializeField]
	private Image mZhangJiaImage;

	[SerializeField]
	private GameObject mWaitText;

	[SerializeField]
	private Text mChipsText;

	[SerializeField]
	private UIGame4PlayerTimeCutdown mTimeCutdown;

	[SerializeField]
	private GameObject mHandCardRoot;

	[SerializeField]
	private Image[] mOpenPokerArray;

	[SerializeField]
	private Image[] mUnOpenPokerArray;

	[SerializeField]
	private Image[] mOpenPokerMaskArray;

	[SerializeField]
	private Button mHeadButton;

	[SerializeField]
	private UIGame4PlayerResult mPlayerResult;

	[SerializeField]
	private Animator mAnimator;

	[SerializeField]
	private Transform mTargetTransform;

	[SerializeField]
	private UIGame4PlayerChip mPlayerChip;

	[SerializeField]
	private UIGame4GetChipsAnimation mGetChipsAnimation;

	[SerializeField]
	private UIGame4SendCardAnimation mSendCardAnimation;

	private RoomMember mRoomMember;

	/// <summary>
	/// Text and show time of the deferred card-type or fee line; a time of -1 means none is
	/// pending.
	/// </summary>
	private string mCardTypeAndFeeShowStr = string.Empty;

	private float mCardTypeAndFeeShowTime = -1f;

	public bool isTest;

	public int testChips;

	public float testStartTime = -1f;

	/// <summary>
	/// Resting position of the dealer marker, captured by ShowZhuangJia.
	/// </summary>
	private Vector3 mInitPos = Vector3.zero;

	/// <summary>
	/// The hole cards last opened.
	/// </summary>
	private int[] mHandCards = new int[0];

	/// <summary>
	/// Clears the bet chip and the all-in mark.
	/// </summary>
	public void Clear()
	{
		this.HideAllinIcon();
		this.ClearPlayerChip();
	}

	/// <summary>
	/// The own hand, face up on top of the seat.
	/// </summary>
	public void AddHandTop(int[] cards, bool isShake, float delay)
	{
		this.SetOpenPokers(cards, false, delay);
		for (int i = 0; i < this.mOpenPokerArray.Length; i++)
		{
			// Exactly as many face-up slots as there are cards are shown, and the rest are hidden.
			// Sprites beyond cards.Length are left unchanged by SetOpenPokers.
			this.mOpenPokerArray[i].gameObject.SetActive(i < cards.Length);
		}
	}

	/// <summary>
	/// The turn's background: while the player is to act, the timer runs for coolTime seconds.
	/// </summary>
	public void ShowOutcardBg(long coolTime, bool isPlaying)
	{
		if (isPlaying)
		{
			// The long is cast to int and passed as both total and remaining time, so the timer
			// starts full.
			this.SetHandStatus((int)coolTime, (int)coolTime);
		}
		else
		{
			this.StopHandStatus();
		}
	}

	public void ShowOutcardBg(bool show)
	{
		// Passing true does nothing; only false stops the timer.
		if (!show)
		{
			this.StopHandStatus();
		}
	}

	public Transform GetHeadTransform()
	{
		return this.mHeadImage.transform;
	}

	/// <summary>
	/// The seat's player is active again: no waiting mark, head in full colour.
	/// </summary>
	public void ShowLocalActiveEffect()
	{
		this.ShowWaitStatus(false);
		this.SetHeadImage(false);
	}

	public void HideBestCards()
	{
		for (int i = 0; i < this.mUnOpenPokerArray.Length; i++)
		{
			this.mUnOpenPokerArray[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Marks a card of this seat's chair that belongs to the best hand.
	/// </summary>
	public void ShowBestCardProcess(int chair, int cardValue)
	{
		if (this.mRoomMember == null || this.mRoomMember.chair != chair)
		{
			return;
		}
		// The loop runs over the shorter of the slots and the stored hand. Every slot whose card
		// equals cardValue is highlighted.
		for (int i = 0; i < this.mUnOpenPokerArray.Length && i < this.mHandCards.Length; i++)
		{
			if (this.mHandCards[i] == cardValue)
			{
				this.mUnOpenPokerArray[i].transform.Find("SelectPoker").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The hand's result: the win or lose mark and, on a win, the chips counting up by the result
	/// less the fee (rate percent of it).
	/// </summary>
	public void ShowWinorLose(long totalBet, long rate, long result)
	{
		this.mPlayerResult.ResetPlayerResult(result > 0L);
		if (result > 0L)
		{
			// Integer arithmetic truncates the fee. With result 1000 and rate 5, the fee is 50 and
			// the count-up adds 950. With result 99 and rate 5, the fee is 495 / 100 = 4.
			long fee = result * rate / 100L;
			this.PlayerWinPoint(this.GetLocalBalance(), result - fee, fee);
		}
	}
}
