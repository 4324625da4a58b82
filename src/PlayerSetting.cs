/// <summary>
/// Prefixes setting names, so "BestScoreRecord" becomes "PlayerSetting_BestScoreRecord".
/// </summary>
public class PlayerSetting
{
    public static string GetPlayerSettingKey(string name)
    {
        return "PlayerSetting_" + name;
    }
}
