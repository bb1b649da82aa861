/// <summary>
/// The twin layouts of a screen: landscape (horizontal) and portrait (vertical).
/// </summary>
public class UIWhirlScp
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }
}
