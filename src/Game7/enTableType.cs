/*
 * Game7 table types; UIGame7Root keeps the current one in CurTableType.
 */
namespace Game7
{
    public enum enTableType
    {
        T24,
        T36,
        T50
    }
}
