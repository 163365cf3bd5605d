using UnityEngine;

/// <summary>
/// Keyboard input for a text field: while on, typed characters build the text up to maxLength,
/// backspace removes the last one, Enter ends the input.
/// </summary>
public class native_keyboard : MonoBehaviour
{
    private bool keyboardIsOn;
    private bool done;
    private int maxLength;
    private string text = string.Empty;

    /// <summary>
    /// Starts a new input with an empty text.
    /// </summary>
    public void turnOn(int maxLength)
    {
        this.maxLength = maxLength;
        text = string.Empty;
        done = false;
        keyboardIsOn = true;
    }

    public void turnOff()
    {
        keyboardIsOn = false;
    }

    /// <summary>
    /// The entered text.
    /// </summary>
    public string inputText()
    {
        return text;
    }

    /// <summary>
    /// The text typed so far.
    /// </summary>
    public string currentText()
    {
        return text;
    }

    public bool inputDone()
    {
        return done;
    }

    void Update()
    {
        if (!keyboardIsOn || done)
            return;

        foreach (char c in Input.inputString)
        {
            if (c == '\n' || c == '\r')
            {
                done = true;
                keyboardIsOn = false;
                return;
            }
            if (c == '\b')
            {
                if (text.Length > 0)
                    text = text.Substring(0, text.Length - 1);
            }
            else if (text.Length < maxLength)
            {
                text += c;
            }
        }
    }
}
