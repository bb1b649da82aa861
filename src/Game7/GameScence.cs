/*
 * Scene statuses for Game7; STATUS_START is the only member.
 */
namespace Game7
{
    public enum GameScence
    {
        STATUS_START
    }
}
