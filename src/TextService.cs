/// <summary>
/// Searching in lines of text.
/// </summary>
public class TextService
{
    /// <summary>
    /// Index of the first line from startIndex on that contains the text, or -1.
    /// </summary>
    public static int findIndexOf1stLineContainingString(string[] lines, string text, int startIndex)
    {
        for (int i = startIndex; i < lines.Length; i++)
        {
            if (lines[i].Contains(text))
                return i;
        }
        return -1;
    }
}
