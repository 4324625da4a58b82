/*
 * The Dreamlo platform only logs that it has no achievements screen.
 */
using UnityEngine;

public partial class DreamloSocialPlatform
{
    public void ShowAchievementsUI()
    {
        Debug.Log("Dreamlo has no achievements UI");
    }
}
