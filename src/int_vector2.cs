/// <summary>
/// A pair of integer coordinates.
/// </summary>
public class int_vector2
{
    public int X;
    public int Y;

    public int_vector2(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }
}
