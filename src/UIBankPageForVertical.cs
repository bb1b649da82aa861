// The bank page that asks for the rules: the room and the coin, as the bank page shows them.
public class UIBankPageForVertical : UIBankPage
{
    public void OpenBankPage(bool inGame, bool fromLobby, string roomId, bool vertical)
    {
        OpenBankPage(inGame, fromLobby, roomId);
    }
}
