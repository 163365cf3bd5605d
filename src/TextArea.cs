/*
 * Wraps the words of a TextMesh into lines so that the rendered width stays within MaxWidth.
 * RedrawText binary-searches a per-line character limit. It renders each attempt and measures the
 * renderer bounds, then keeps the largest limit that fits. Text must be set before RedrawText
 * runs.
 */
using UnityEngine;
using System.Text;

public class TextArea : MonoBehaviour
{
    private const float MIN_WIDTH = .5f;
    float maxWidth;
    TextMesh textMesh;
    string text;
    string[] words;
    public float MaxWidth
    {
        get { return maxWidth; }
        set { maxWidth = value; }
    }
    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            // Splits on single spaces, so two spaces in a row produce an empty word.
            words = text.Split(' ');
        }
    }

    public void RedrawText()
    {
        // Searches limits from 10 to 200 characters until the two bounds are adjacent. The first
        // attempt is 105, then 57 or 152.
        int min = 10, max = 200;
        string fits = string.Empty;
        while (max - min > 1)
        {
            int middle = (max + min) / 2;
            string attempt = splitToLines(middle);
            getTextMesh().text = attempt;
            if (renderer.bounds.size.x > maxWidth)
            {
                max = middle;
            }
            else
            {
               
                fits = attempt;
                min = middle;
            }
        }
        // If no limit fit, it falls back to one word per line.
        if (fits == string.Empty)
        {
            fits = string.Join("\n", words);
        }
        getTextMesh().text = fits;
    }

    /// <summary>
    /// Greedy wrap. The counter adds the word, a space and the next word's length. If that total is
    /// under the limit, the word stays on the line and the next word's length is taken back out.
    /// Limit 10 with words ab, cde, fghij: 6 keeps "ab ", then 3+3+1+5=12 breaks after "cde", and
    /// the result is "ab cde\nfghij ".
    /// </summary>
    string splitToLines(int maxSymbolsInLine)
    {
        int symbolsInLine = 0;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i];
            int nextWordLength = i + 1 < words.Length ? words[i + 1].Length : 0;
            symbolsInLine += word.Length + 1 + nextWordLength;
            if (symbolsInLine < maxSymbolsInLine)
            {
                sb.Append(word);
                sb.Append(" ");
                symbolsInLine -= nextWordLength;
            }
            else
            {
                sb.Append(word);
                symbolsInLine = 0;
                if (i < words.Length - 1)
                {
                    sb.AppendLine();
                }
            }
        }
        return sb.ToString();
    }

    TextMesh getTextMesh()
    {
        if (textMesh == null)
        {
            textMesh = gameObject.GetComponent<TextMesh>();
        }
        return textMesh;
    }
}
