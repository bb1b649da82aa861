using System;

// The account the server sends at login.
[Serializable]
public class AccountBaseInfo
{
    public string id;
    public long coin;
    public bool openShowAndBank;
    public string bankUrl;
    public bool bankRequireRule;
    public bool verticalMode;
}
