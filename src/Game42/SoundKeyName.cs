/*
 * Enum whose member names are the keys Game42LocManager looks up.
 */
namespace Game42
{
    public enum SoundKeyName
    {
        PLAYER_LAST5S,
    }
}
