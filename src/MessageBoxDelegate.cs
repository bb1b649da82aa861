/// <summary>
/// Callback that receives which message box button was chosen.
/// </summary>
public delegate void MessageBoxDelegate(MessageBoxResult result);
