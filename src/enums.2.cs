/*
 * Serializable enums for the eight compass directions and the nine cells of a 3x3 placement grid.
 */
using System;
using UnityEngine;

[Serializable]
public enum Directions
{
	N, NE, NW, S, SE, SW, E, W
} 

[Serializable]
public enum Sides
{
	TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight
}
