/// <summary>
/// The games whose win gives a reward; the name is also the saved key of that reward.
/// </summary>
public enum reward_enum
{
	none,
	Game_19,
	Game_20,
	Game_21,
	Game_26,
	Game_52_5_EASY,
	Game_52_5_MEDIUM,
	Game_52_5_HARD,
}
