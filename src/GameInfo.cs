/*
 * Stores launch data in PlayerPrefs: the launch count and the first launch time, saved as a tick
 * count in a string.
 */
using UnityEngine;

public class GameInfo
{
    public static int LaunchTimes
    {
        get
        {
            return PlayerPrefs.GetInt("LaunchTimes", 0);
        }

        set
        {
            PlayerPrefs.SetInt("LaunchTimes", value);
        }
    }

    public static System.DateTime FirstLaunchDateTime
    {
        get
        {
            // With nothing stored, "0" parses to zero ticks, which is DateTime.MinValue.
            return new System.DateTime(long.Parse(PlayerPrefs.GetString("FirstLaunchDateTimeTicks", "0")));
        }

        set
        {
            PlayerPrefs.SetString("FirstLaunchDateTimeTicks", value.Ticks.ToString());
        }
    }

}
