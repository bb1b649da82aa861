/// <summary>
/// Message box layouts: OK, OK with cancel, and an OK variant named NO_CLOSE.
/// </summary>
public enum MessageBoxType
{
    enMessageBoxType_OK,
    enMessageBoxType_OK_CANCEL,
    enMessageBoxType_OK_NO_CLOSE,
}
