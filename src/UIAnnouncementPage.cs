using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The announcement window: shows the fetched announcement text.
/// </summary>
public class UIAnnouncementPage : MonoBehaviour
{
    [SerializeField] Text mContentText;

    public void AddAnnounce(string text)
    {
        mContentText.text = text;
    }
}
