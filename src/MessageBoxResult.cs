/// <summary>
/// Results a message box reports: OK or cancel.
/// </summary>
public enum MessageBoxResult
{
    enMessageBoxResult_OK,
    enMessageBoxResult_CANCEL,
}
