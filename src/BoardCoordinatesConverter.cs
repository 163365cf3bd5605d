/// <summary>
/// Converts between chess notation ("e2") and board coordinates: X = file (a = 0), Y = 8 - rank.
/// </summary>
public static class BoardCoordinatesConverter
{
    public static uint[] ConvertToXYFormat(string position)
    {
        return new uint[] { (uint)(position[0] - 'a'), (uint)(8 - (position[1] - '0')) };
    }

    public static string ConvertToChessNotation(uint x, uint y)
    {
        return ((char)('a' + x)).ToString() + (8 - (int)y);
    }

    public static bool ValidatePositionInChessNotation(string position)
    {
        return position != null && position.Length == 2
            && position[0] >= 'a' && position[0] <= 'h' && position[1] >= '1' && position[1] <= '8';
    }
}
