/// <summary>
/// The current player's coins, kept in GamePreferences under "coins".
/// </summary>
public class RewardsService
{
	const string COINS_KEY = "coins";

	public static uint getCurrentCoinsAmount()
	{
		// The count is stored as an int and read back as uint, with 0 when unset.
		return (uint)GamePreferences.GetInt(COINS_KEY, 0);
	}

	public static bool isCurrentCoinsAmountEnough(uint price)
	{
		return getCurrentCoinsAmount() >= price;
	}

	public static void spendCoins(uint cost)
	{
		// Reads the balance, adjusts it and writes it back under the current player's key, then
		// saves at once.
		GamePreferences.SetInt(COINS_KEY, (int)(getCurrentCoinsAmount() - cost));
		GamePreferences.Save();
	}

	public static void addCoins(uint amount)
	{
		GamePreferences.SetInt(COINS_KEY, (int)(getCurrentCoinsAmount() + amount));
		GamePreferences.Save();
	}
}
