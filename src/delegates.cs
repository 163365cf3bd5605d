/*
 * Declares a parameterless void delegate and marks it obsolete, so any use produces a warning
 * pointing to Action.
 */
using System;

[Obsolete("use Action instead")]
public delegate void VoidDelegate();
