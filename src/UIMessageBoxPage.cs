using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message box with a title, a text and OK (and Cancel) buttons; the answer goes to the callback.
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField] Text mTitleText;
    [SerializeField] Text mContentText;
    [SerializeField] Button mOkButton;
    [SerializeField] Button mCancelButton;

    public void ShowMessageBox(enMessageBoxType type, string title, string text, Action<MessageBoxResult> onResult)
    {
        mTitleText.text = title;
        mContentText.text = text;
        mCancelButton.gameObject.SetActive(type == enMessageBoxType.enMessageBoxType_OK_CACNEL);
        mOkButton.onClick.RemoveAllListeners();
        mCancelButton.onClick.RemoveAllListeners();
        mOkButton.onClick.AddListener(() => onResult(MessageBoxResult.OK));
        mCancelButton.onClick.AddListener(() => onResult(MessageBoxResult.Cancel));
    }
}
