/// <summary>
/// The shape of the board: which cells hold a slot.
/// </summary>
public class Field
{
    public int width;
    public int height;

    /// <summary>
    /// Indexed [x, y], y counting up from the bottom row; true where a slot exists.
    /// </summary>
    public bool[,] slots;

    public Field(int width, int height)
    {
        this.width = width;
        this.height = height;
        slots = new bool[width, height];
    }
}
