using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's orientation switch: a click on its picture turns the view between landscape and
/// portrait and tells the listeners the new view.
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
    public enum VM
    {
        Horizontal,
        Vertical,
    }

    [SerializeField] Button m_PicsBtn;

    private VM _view = VM.Horizontal;

    private Action<VM> _onPicsClick;

    public void AddPicsClickEvent(Action<VM> handler)
    {
        _onPicsClick += handler;
    }

    void Start()
    {
        m_PicsBtn.onClick.AddListener(OnPicsClick);
    }

    void OnPicsClick()
    {
        _view = _view == VM.Horizontal ? VM.Vertical : VM.Horizontal;
        if (_onPicsClick != null)
        {
            _onPicsClick(_view);
        }
    }
}

/// <summary>
/// The lobby's quick-seat choices, shared with the games' quick-seat pages.
/// </summary>
public class UIQuickSeatPage : MonoBehaviour
{
    public static int sTableLimitIndex;
    public static int sPlayerLimitIndex;
    public static int sSpeedLimitIndex;
}
