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
            string v = PlayerPrefs.GetString("FirstLaunchDateTimeTicks", "0");
            long ti = long.Parse(v);
            System.DateTime valueOfTicks = new System.DateTime(ti);
            return valueOfTicks;
        }

        set
        {
            PlayerPrefs.SetString("FirstLaunchDateTimeTicks", value.Ticks.ToString());
        }
    }

}
