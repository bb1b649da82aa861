/*
 * The two modes a seat's player can be in: in the game or watching.
 */
namespace PointGame
{
    public enum enPlayerMode
    {
        enPlayerMode_Game,
        enPlayerMode_Watch,
    }
}
