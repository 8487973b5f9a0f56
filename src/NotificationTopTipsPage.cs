using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The top banner that shows a pushed notification's text.
/// </summary>
public class NotificationTopTipsPage : MonoBehaviour
{
    [SerializeField] Text mMessageText;

    public void SetShowMessage(string message)
    {
        mMessageText.text = message;
    }
}
