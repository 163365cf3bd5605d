/*
 * Enums for castle styles and puzzle piece kinds, with each named value tagged with a StrVal
 * string. The castle values use one-letter names, and puzzle None carries no tag.
 */
using UnityEngine;

public enum CastleStylesEnum
{
	[StrVal("traditional")]t,
	[StrVal("viking")]v,
	[StrVal("japanese")]j,
	[StrVal("modern")]m,
	[StrVal("fantasy")]f,
	[StrVal("aladdin")]a,
}

public enum puzzles_enum
{
	None, [StrVal("king")]King, [StrVal("pawn")]Pawn, [StrVal("rook")]Rook, [StrVal("bishop")]Bishop, [StrVal("queen")]Queen, [StrVal("knight")]Knight
}
