/*
 * Collects a non-negative whole number digit by digit from a keypad and hands it to a subscriber.
 * Init wires the buttons; digit presses append to mNowNum, delete drops its last digit, and the
 * display is redrawn from that value after every change. OK hides the pad and passes mNowNum to
 * onInputOk; the caller resets it with ClearNowNum before showing the pad again.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientProto;

public class UITakeCoinInputNumPage : MonoBehaviour
{

    public delegate void Delegate(long outValue);

    public Delegate onInputOk;

    [SerializeField]
    private Button mCloseBtn;

    [SerializeField]
    private Button mOkBtn;

    [SerializeField]
    private Button mDeleteBtn;

    [SerializeField]
    private Button[] mNumberButton;

    [SerializeField]
    private Text mNumText;

    /// <summary>
    /// Running value; the text field only mirrors it.
    /// </summary>
    private long mNowNum = 0;


    #region 按键监听

    private void OnCloseBtnClicked()
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.ClosePanel);

        gameObject.SetActive(false);

    }

    private void OnNumberButtonClicked(GameObject go, PointerEventData eventData)
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);

        // The limit is on the displayed text's length, not on a digit count, and it keeps the
        // value within the range of long.
        if (mNumText.text.Length < 18)
        {
            // Each keypad button's GameObject name must be its digit; a name that is not an
            // integer makes int.Parse throw.
            int number = int.Parse(go.name);

            // Appends the digit: 12 followed by a press on 3 gives 123.
            mNowNum = mNowNum * 10 + number;

            UpdateShowText();
        }

    }

    private void UpdateShowText()
    {
        // Zero shows as an empty field rather than "0".
        if (mNowNum == 0)
        {
            mNumText.text = string.Empty;
        }
        else
        {
            mNumText.text = TextUtility.FormatNumber(mNowNum);
        }
    }


    private void OnDeleteBtnClicked()
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);
        // Integer division drops the last digit: 123 becomes 12, and 0 stays 0.
        mNowNum = mNowNum / 10;
        UpdateShowText();
    }


    private void OnOkBtnClicked()
    {
        SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.Btn_Common_Click);

        // The pad hides before the callback runs, so the callback sees it closed.
        gameObject.SetActive(false);

        if (onInputOk != null)
        {
            onInputOk(mNowNum);
        }



    }
    #endregion
    #region monobehavior

    private void Start()
    {
    }

    private void Update()
    {
    }

    #endregion
    #region public methods

    /// <summary>
    /// Must run once before use; each call subscribes the handlers again.
    /// </summary>
    public void Init()
    {

        for (int index = 0; index < mNumberButton.Length; index++)
        {
            EventTriggerListener.Get(mNumberButton[index].gameObject).onClick += OnNumberButtonClicked;
        }

        mCloseBtn.onClick.AddListener(OnCloseBtnClicked);

        mOkBtn.onClick.AddListener(OnOkBtnClicked);

        mDeleteBtn.onClick.AddListener(OnDeleteBtnClicked);

        mNumText.text = string.Empty;

    }

    public void ClearNowNum()
    {
        mNowNum = 0;
        UpdateShowText();
    }

    #endregion
}
