using System;

/// <summary>
/// Gives an enum member its string name.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class StrValAttribute : Attribute
{
    public readonly string value;

    public StrValAttribute(string value)
    {
        this.value = value;
    }
}
