/// <summary>
/// Persists castle choices in GamePreferences under two key families: purchase flags per slot and
/// style, and the selected style per slot. Each write saves at once.
/// </summary>
public class CastlePreferencesService
{
	public const string ID_OF_DEFAULT_STYLE = "t";


	public static bool HasStyleBeenPurchased(string slotId, string styleId)
	{
		string key = "castle_part_" + slotId + "_" + styleId;

		// Only whether the key exists matters, not the stored value.
		return GamePreferences.HasKey(key);
	}

	public static void SaveInfoAboutPurchase(string slotId, string styleId)
	{
		string key = "castle_part_" + slotId + "_" + styleId;

		GamePreferences.SetInt(key, 1);
		GamePreferences.Save();
	}

	public static bool HasNonDefaultStyleBeenChosen(string idOfSlot)
	{
		string keyOfPreferences = "style_of_castle_part_" + idOfSlot;
		string idOfStyle = GamePreferences.GetString(keyOfPreferences, string.Empty);
		// A slot with nothing saved counts as using the default style.
		if (idOfStyle == ID_OF_DEFAULT_STYLE || idOfStyle == string.Empty)
		{
			return false;
		}

		return true;
	}

	public static string GetIdOfSelectedStyle(string idOfSlot)
	{
		string keyOfPreferences = "style_of_castle_part_" + idOfSlot;

		// Returns an empty string when no style was ever saved for the slot.
		string idOfStyle = GamePreferences.GetString(keyOfPreferences, string.Empty);
		return idOfStyle;
	}

	public static void SaveChoiceOfStyle(string idOfSlot, string idOfStyle)
	{
		string keyOfPreferences = "style_of_castle_part_" + idOfSlot;
		GamePreferences.SetString(keyOfPreferences, idOfStyle);
		GamePreferences.Save();
	}
}
