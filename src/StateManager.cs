/// <summary>
/// Keeps only the last name passed to ChangeState, starting from an empty string.
/// </summary>
public static class StateManager
{
    static string mCurStateName = string.Empty;

    public static string GetCurStateName()
    {
        return mCurStateName;
    }

    public static void ChangeState(string stateName, bool flag)
    {
        mCurStateName = stateName;
    }
}
