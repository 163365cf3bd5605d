/*
 * Creates the row and column labels around a board. Init builds letter labels on the top and
 * bottom, one per column, and number labels on the left and right, one per row. Each label is
 * placed at the board cell just outside the grid, plus an offset, and kept in a per-side array.
 * The lookup, removal and highlight methods reach these arrays through getArrayByLocation with
 * zero-based indexes, so Init must run first.
 */
using UnityEngine;

public class board_2d_symbols_service : MonoBehaviour
{
    //1. Настроить.
    private const int letterOffset = 96;
    [SerializeField]
    private GameObject numberPrefab;
    [SerializeField]
    private board_2D_service boardService;
    [SerializeField]
    private Vector2 numberPositionOffset;
    [SerializeField]
    private GameObject symbolsParent;
    [SerializeField]
    private bool inverted = false;
    
    //2. Интегрировать.
    // необходимо выполнить инициализацию в Start().
    public void Init()
    {
        // Left labels sit at column -1. With Height 8, label i=1 goes to row 7 and label 8 to row
        // 0.
        leftNums = createNumbers("left", new Vector2(numberPositionOffset.x, 0), i => new int_vector2(-1, boardService.Height - i));
        rightNums = createNumbers("right", new Vector2(-numberPositionOffset.x, 0), i => new int_vector2(boardService.Width, boardService.Height - i));
        // Top labels sit at row -1 and column i-1. Bottom labels sit at row Height.
        topNums = createNumbers("top", new Vector2(0, -numberPositionOffset.y), i => new int_vector2(i - 1, -1), true);
        bottomNums = createNumbers("bottom", new Vector2(0, numberPositionOffset.y), i => new int_vector2(i - 1, boardService.Height), true);
    }

    private GameObject[] leftNums = new GameObject[0];
    private GameObject[] rightNums = new GameObject[0];
    private GameObject[] topNums = new GameObject[0];
    private GameObject[] bottomNums = new GameObject[0];

    /// <summary>
    /// Maps a one-based label index to the board cell coordinate where the label is placed.
    /// </summary>
    private delegate int_vector2 IndexToCoordinateConverter(int index);

    private GameObject[] createNumbers(string namePrefix, Vector2 positionOffset, IndexToCoordinateConverter convert, bool letter = false)
    {
        // Letter labels count the columns, and number labels count the rows.
        int count = letter ? boardService.Width : boardService.Height;
        GameObject[] numberArray = new GameObject[count];

        for (int i = 1; i <= count; i++)
        {
            GameObject numberObject = Instantiate(numberPrefab) as GameObject;
            string symbol = indexToSymbol(i, letter);
            numberObject.name = namePrefix + "_" + symbol;
            // Passing true includes inactive children, so every TextMesh under the label gets the
            // symbol.
            TextMesh[] textRendererArray = numberObject.GetComponentsInChildren<TextMesh>(true);
            foreach (TextMesh textRenderer in textRendererArray)
            {
                textRenderer.text = symbol;
                
            }
            int_vector2 coordinate = convert(i);
            numberObject.transform.parent = symbolsParent.transform;
            // The cell coordinate plus the side's offset is applied as a local position under
            // symbolsParent.
            numberObject.transform.localPosition = boardService.GetCoordinates(coordinate.X, coordinate.Y) + positionOffset;
            numberArray[i - 1] = numberObject;
        }

        return numberArray;
    }

    /// <summary>
    /// Letters add 96 to the index, so index 1 gives 'a'. When inverted with Width 8, index 1 gives
    /// 8+1-1+96 = 'h'. Inverted numbers with Height 8 turn index 1 into "8".
    /// </summary>
    private string indexToSymbol(int index, bool letter)
    {
        if (letter)
        {
            if (inverted)
            {
                return ((char)(boardService.Width + 1 - index + letterOffset)).ToString();
            }
            else
            {
                return ((char)(index + letterOffset)).ToString();
            }
        }

        if (inverted)
        {
            return (boardService.Height + 1 - index).ToString();
        }

        return index.ToString();
    }

    public enum Location
    {
        Top, Right, Bottom, Left
    }

    //3. Применить потом.
    public GameObject GetSymbol(Location location, int index)
    {
        // The index is zero-based into the side's array. It is out of range if Init was not run or
        // the side was removed.
        return getArrayByLocation(location)[index];
    }

    //4. Применить потом.
    public void RemoveSymbols(Location location)
    {
        foreach (GameObject symbol in getArrayByLocation(location))
        {
            Destroy(symbol);
        }
        // The side's array is emptied, so the highlight loops no longer reach the removed labels.
        switch (location)
        {
            case Location.Bottom: bottomNums = new GameObject[0]; break;
            case Location.Left: leftNums = new GameObject[0]; break;
            case Location.Right: rightNums = new GameObject[0]; break;
            case Location.Top: topNums = new GameObject[0]; break;
        }
    }

    //5. Применить потом.
    public void HighlightSymbol(Location location, int index)
    {
        GameObject symbol = GetSymbol(location, index);
        // Each label needs a highlight_switcher component for the highlight and unhighlight calls.
        symbol.GetComponent<highlight_switcher>().highlight();
    }

    //6. Применить потом.
    public void HighlightSymbols(Location location)
    {
        GameObject[] symbolArray = getArrayByLocation(location);
        foreach (GameObject symbol in symbolArray)
        {
            symbol.GetComponent<highlight_switcher>().highlight();
        }
    }

    //7. Применить потом.
    public void RemoveHighlight(Location location, int index)
    {
        GameObject symbol = GetSymbol(location, index);
        symbol.GetComponent<highlight_switcher>().dehighligt();
    }

    //8. Применить потом.
    public void RemoveHighlights()
    {
        // Clears the highlight on all four sides, one side at a time.
        RemoveHighlights(Location.Bottom);
        RemoveHighlights(Location.Left);
        RemoveHighlights(Location.Right);
        RemoveHighlights(Location.Top);
    }

    //9. Применить потом.
    public void RemoveHighlights(Location location)
    {
        GameObject[] symbolArray = getArrayByLocation(location);
        foreach (GameObject symbol in symbolArray)
        {
            symbol.GetComponent<highlight_switcher>().dehighligt();
        }
    }

    //10. Применить потом.
    private GameObject[] getArrayByLocation(Location location)
    {
        switch (location)
        {
            case Location.Bottom:
                return bottomNums;
            case Location.Left:
                return leftNums;
            case Location.Right:
                return rightNums;
            case Location.Top:
                return topNums;
            default:
                return null;
        }
    }
}
