using System.Collections.Generic;

/// <summary>
/// A square of the board: X is the column (file a = 0), Y the row (Y = 8 - rank, so rank 8 is row 0).
/// </summary>
public class board_2D_position
{
    public uint X { get; private set; }
    public uint Y { get; private set; }

    public string PosInChessNotation
    {
        get { return BoardCoordinatesConverter.ConvertToChessNotation(this.X, this.Y); }
    }

    public board_2D_position(string position)
    {
        uint[] coordinates = BoardCoordinatesConverter.ConvertToXYFormat(position);
        this.X = coordinates[0];
        this.Y = coordinates[1];
    }

    public board_2D_position(uint x, uint y)
    {
        this.X = x;
        this.Y = y;
    }

    public static List<board_2D_position> FromStringList(List<string> positions)
    {
        return positions.ConvertAll(p => new board_2D_position(p));
    }
}
