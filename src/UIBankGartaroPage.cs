// The live app's bank page: the room and the coin, as the bank page shows them.
public class UIBankGartaroPage : UIBankPage
{
}
