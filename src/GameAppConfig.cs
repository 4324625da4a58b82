/// <summary>
/// Static, writable texts for the rate prompt and the share message.
/// </summary>
public class GameAppConfig
{
    public static string RateAlertMessage = "Enjoying the game? Please take a moment to rate it. Thanks for your support!";

    public static string shareText = "I'm rolling through the number blocks! Can you beat my score?";
}
