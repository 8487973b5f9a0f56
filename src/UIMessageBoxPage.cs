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

    public void cdc(nm type, string title, string text, Action<nn> onResult)
    {
        mTitleText.text = title;
        mContentText.text = text;
        mCancelButton.gameObject.SetActive(type == nm.enMessageBoxType_OK_CACNEL);
        mOkButton.onClick.RemoveAllListeners();
        mCancelButton.onClick.RemoveAllListeners();
        mOkButton.onClick.AddListener(() => onResult(nn.OK));
        mCancelButton.onClick.AddListener(() => onResult(nn.Cancel));
    }
}
