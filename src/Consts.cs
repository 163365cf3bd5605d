/*
 * Holds one shared integer constant, PIX_TO_UNITS, set to 100.
 */
using UnityEngine;

public class Consts {
    public const int PIX_TO_UNITS = 100;
}
