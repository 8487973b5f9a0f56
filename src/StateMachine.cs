using UnityEngine;

/// <summary>
/// The client's state machine: the current state by name ("CStateLogin", "CStateHome", "CStateGame").
/// A change asked for with ChangeState takes effect at the next Update unless it is asked for at once.
/// </summary>
public static class StateMachine
{
    private static string _nextState;

    public static string curState { get; private set; }

    public static void Init()
    {
        curState = "CStateLogin";
        _nextState = null;
    }

    public static void Update()
    {
        if (_nextState != null)
        {
            Debug.Log("State " + curState + " -> " + _nextState);
            curState = _nextState;
            _nextState = null;
        }
    }

    public static void ChangeState(string state, bool now)
    {
        _nextState = state;
        if (now)
        {
            Update();
        }
    }
}
