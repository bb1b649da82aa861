/// <summary>
/// Enumeration with a single member, enFunc_SevenPage, valued 0.
/// </summary>
public enum ConfigPage
{
    enFunc_SevenPage,
}
