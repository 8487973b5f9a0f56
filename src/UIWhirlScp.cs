using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's orientation switch: a click on its picture turns the view between landscape and
/// portrait and tells the listeners the new view.
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    /// <summary>
    /// The way a hand faces the table: For180 in the landscape layout, For90 in the portrait one.
    /// </summary>
    public enum t_EnForward
    {
        For180,
        For90,
    }

    [SerializeField] Button m_PicsBtn;

    private Direction _view = Direction.Horizontal;

    private Action<Direction> _onPicsClick;

    public void AddPicsClickEvent(Action<Direction> handler)
    {
        _onPicsClick += handler;
    }

    void Start()
    {
        m_PicsBtn.onClick.AddListener(OnPicsClick);
    }

    void OnPicsClick()
    {
        _view = _view == Direction.Horizontal ? Direction.Vertical : Direction.Horizontal;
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
