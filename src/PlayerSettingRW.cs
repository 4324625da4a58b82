/*
 * Reads and writes PlayerPrefs under keys prefixed by PlayerSetting.GetPlayerSettingKey, so
 * callers pass bare names. A missing int reads as the given default, and a missing string reads as
 * empty.
 */
using UnityEngine;

public class PlayerSettingRW
{
    public static int getPlayerIntValue(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(PlayerSetting.GetPlayerSettingKey(key), defaultValue);
    }

    public static string getPlayerString(string key)
    {
        return PlayerPrefs.GetString(PlayerSetting.GetPlayerSettingKey(key), string.Empty);
    }

    public static void setPlayerValue(string key, int value)
    {
        PlayerPrefs.SetInt(PlayerSetting.GetPlayerSettingKey(key), value);
    }

    public static void setPlayerValue(string key, string value)
    {
        PlayerPrefs.SetString(PlayerSetting.GetPlayerSettingKey(key), value);
    }
}
