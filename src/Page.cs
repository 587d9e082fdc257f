/// <summary>
/// The notes of one page: one row per sound, a step per column.
/// </summary>
public class Page
{

    public const int steps = 16;

    public bool[,] notes;

    public Page(int rows)
    {
        notes = new bool[rows, steps];
    }
}
