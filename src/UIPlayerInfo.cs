/*
 * Shows the owning account's name, coin count and head icon. It fills them in at Start from
 * LoginManager, then refreshes them on the global head-icon and chips-change events it listens to
 * while enabled. Pressing the head button plays a sound and opens the profile window.
 */
using DG.Tweening;
using ProtoBuf;
using ClientProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPlayerInfo : MonoBehaviour {
	[SerializeField]
	private Button mHeadButton;

	[SerializeField]
	private Image mHeadImage;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Text mChipsText;

    /// <summary>
    /// When this is 6, coins are divided by 100 with integer division before formatting, so 12345
    /// coins are shown as FormatNumber(123).
    /// </summary>
    [SerializeField]
    private int CurId;

    void OnUpdateIconRes(int id, object param)
    {
        int headIndex = 0;

        AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetOwnerAccount();

        if (accountBaseInfo != null)
        {
            string iconIndex = accountBaseInfo.icon;

			// A null or empty icon string gives head index 0. Any other text goes through
			// int.Parse, which throws on text that is not a number.
			if (iconIndex == null || (iconIndex != null && iconIndex.Length == 0)) 
			{
				headIndex = 0;
			} 
			else 
			{
				headIndex = int.Parse (iconIndex);
			}
        }

        // This runs even without an account, loading the sprite for index 0. The name is only set
        // when an account exists, and this handler never touches the chips text.
        Sprite playerHeadSprite = UIManager.GetHeadIcon(headIndex);

        if (playerHeadSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = playerHeadSprite;
        }

        if (accountBaseInfo != null)
        {
            mNameText.text = accountBaseInfo.name;
        }
    }

	void OnEnable()
	{
        // Listeners are added here and removed in OnDisable, so a disabled panel receives no
        // updates and re-enabling does not add them twice.
        GlobalEventNotify.GetInstance().AddEventLis((int)EGlobalEventNotifyType.updateHeadIcon, OnUpdateIconRes);
        GlobalEventNotify.GetInstance().AddEventLis((int)EGlobalEventNotifyType.ChipsChange, OnChipsChange);

        mHeadButton.onClick.AddListener(OpenUserInfoPanel);
	}

	void Start()
	{
		AccountBaseInfo accountBaseInfo =  LoginManager.GetInstance ().GetOwnerAccount ();

		if (accountBaseInfo != null) 
		{
			string nameString = accountBaseInfo.name;

			mNameText.text = nameString;

            long chips = accountBaseInfo.coin;
            // Same coin scaling as in OnChipsChange, so both paths show the same figure.
            if (CurId == 6)
                chips /= 100;
            mChipsText.text = TextUtility.FormatNumber(chips);

			int  headIndex = 0;

			string iconIndex = accountBaseInfo.icon;

			if (iconIndex == null || (iconIndex != null && iconIndex.Length == 0)) 
			{
				headIndex = 0;
			} 
			else 
			{
				headIndex = int.Parse (iconIndex);
			}

			Sprite playerHeadSprite = UIManager.GetHeadIcon(headIndex);
			if (playerHeadSprite != null) 
			{
				mHeadImage.sprite = playerHeadSprite;
			}
		}
	}

    void OnChipsChange(int id, object param)
    {
        AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetOwnerAccount();

        if (accountBaseInfo != null)
        {
            long chips = accountBaseInfo.coin;
            if (CurId == 6)
                chips /= 100;
            mChipsText.text = TextUtility.FormatNumber(chips);
        }
    }
	void OnDisable()
	{
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventLis((int)EGlobalEventNotifyType.updateHeadIcon, OnUpdateIconRes);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventLis((int)EGlobalEventNotifyType.ChipsChange, OnChipsChange);
        }

        mHeadButton.onClick.RemoveListener(OpenUserInfoPanel);
	}

	void OnDestroy()
	{
        mHeadButton = null;
        mHeadImage = null;
        mNameText = null;
        mChipsText = null;
	}

	void OpenUserInfoPanel()
	{
		Debug.Log ("弹出用户详情");
        SoundManager.GetInstance().PlayAudioSource(SoundId.sound_profile_open);
		// ShowInit is called only when a window comes back and it carries a UIProfilePage
		// component.
		GameObject go = UIManager.ShowWindow(UIManager.UIProfilePage, false);
		if (go != null) 
		{
            UIProfilePage uIProfilePage = go.GetComponent<UIProfilePage>();
            if (uIProfilePage != null)
            {
                uIProfilePage.ShowInit();
            }
		}
	}
}
