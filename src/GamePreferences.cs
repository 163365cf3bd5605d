/*
 * Reads and writes the current player's values and lists the profiles. Every value access rebuilds
 * its key from "current_user", read afresh each time, so after SetUser the same key names reach
 * the new player's values. The Set methods do not call Save; SetUser and DelUser do.
 */
using System.Collections.Generic;
using Assets.scripts_shared;

/// <summary>
/// The current player's saved values over PcWinGamePreferences. Each value key is stored as
/// "user&lt;id&gt;/&lt;key&gt;"; the profiles are "users_count" records "user&lt;id&gt;_&lt;field&gt;", ids 0 to
/// count-1, and "current_user" holds the current id (0 when unset).
/// </summary>
public static class GamePreferences
{
    public class UserInfo
    {
        public int id;
        public string firstname;
        public int age;
        public bool boy;
        public bool deleted;
        public int order;
    }

    const string CURRENT_USER_KEY = "current_user";
    const string USERS_COUNT_KEY = "users_count";

    static PcWinGamePreferences Prefs
    {
        get { return PcWinGamePreferences.Instanse; }
    }

    static string UserPrefix(int id)
    {
        // For id 3 and key "coins" this gives "user3/coins". The slash ends the id, so "user1/" is
        // not the start of "user12/...".
        return "user" + id + "/";
    }

    static string UserKey(string key)
    {
        return UserPrefix(GetCurrentID()) + key;
    }

    static string UserInfoKey(int id, string field)
    {
        // Profile fields use "_", for example "user3_age". They therefore don't start with the
        // prefix DelUser removes, which keeps the deleted flag it sets.
        return "user" + id + "_" + field;
    }

    public static int GetInt(string key, int fallbackValue)
    {
        return Prefs.GetInt(UserKey(key), fallbackValue);
    }

    public static void SetInt(string key, int value)
    {
        Prefs.SetInt(UserKey(key), value);
    }

    public static string GetString(string key, string fallbackValue)
    {
        return Prefs.GetString(UserKey(key), fallbackValue);
    }

    public static void SetString(string key, string value)
    {
        Prefs.SetString(UserKey(key), value);
    }

    public static bool HasKey(string key)
    {
        return Prefs.HasKey(UserKey(key));
    }

    public static void DeleteKey(string key)
    {
        Prefs.DeleteKey(UserKey(key));
    }

    public static void Save()
    {
        Prefs.Save();
    }

    // --- profiles

    public static List<UserInfo> GetUsersList()
    {
        var users = new List<UserInfo>();
        // An unset count gives an empty list. Deleted profiles are still listed, with deleted
        // true.
        int count = Prefs.GetInt(USERS_COUNT_KEY, 0);
        for (int id = 0; id < count; id++)
        {
            users.Add(new UserInfo {
                id = id,
                firstname = Prefs.GetString(UserInfoKey(id, "firstname"), string.Empty),
                age = Prefs.GetInt(UserInfoKey(id, "age"), 0),
                boy = Prefs.GetInt(UserInfoKey(id, "boy"), 0) == 1,
                deleted = Prefs.GetInt(UserInfoKey(id, "deleted"), 0) == 1,
                order = Prefs.GetInt(UserInfoKey(id, "order"), id),
            });
        }
        return users;
    }

    public static int GetCurrentID()
    {
        // The id is 0 when unset, so values go under "user0/" until SetUser is called.
        return Prefs.GetInt(CURRENT_USER_KEY, 0);
    }

    public static void SetUser(int id)
    {
        Prefs.SetInt(CURRENT_USER_KEY, id);
        Prefs.Save();
    }

    /// <summary>
    /// Marks the profile deleted (its id is not reused) and drops all of its saved values.
    /// </summary>
    public static void DelUser(int id)
    {
        Prefs.SetInt(UserInfoKey(id, "deleted"), 1);
        Prefs.DeleteKeysWithPattern(UserPrefix(id));
        Prefs.Save();
    }
}
