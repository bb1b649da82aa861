// SevenPoker_GAME_IN .. SevenPoker_JIPPY_LOOP stay one contiguous run: UIGame6Root.PlayAllVoice steps through it.
public enum VoiceKey
{
    SevenPoker_BG,
    SevenPoker_CLICK,
    SevenPoker_GAME_IN,
    SevenPoker_GAME_OUT,
    SevenPoker_GAME_WIN,
    SevenPoker_GAME_WIN_BIG,
    SevenPoker_CHIPS_TAKEOUT,
    SevenPoker_FUL_GOLD,
    SevenPoker_CARDTYPE_ROYALFLUSH,
    SevenPoker_CARDTYPE_5OFKIND,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH,
    SevenPoker_CARDTYPE_4OFKIND,
    SevenPoker_JIPPY_LOOP,
    DOMINO_CLICK,
}
