using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public partial class DreamloSocialPlatform
{
    public void LoadUsers(string[] userIDs, System.Action<IUserProfile[]> callback)
    {
        var users = new List<IUserProfile>();
        foreach (var userId in userIDs)
        {
            if (dreamloUser != null && userId == dreamloUser.playerId)
            {
                users.Add(dreamloUser);
            }
        }
        if (callback != null)
        {
            callback.Invoke(users.ToArray());
        }
    }

    public void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
    {
        if (callback != null)
        {
            callback.Invoke(false);
        }
    }

    public void LoadAchievementDescriptions(System.Action<IAchievementDescription[]> callback)
    {
        if (callback != null)
        {
            callback.Invoke(new IAchievementDescription[0]);
        }
    }

    public void LoadAchievements(System.Action<IAchievement[]> callback)
    {
        if (callback != null)
        {
            callback.Invoke(new IAchievement[0]);
        }
    }

    public IAchievement CreateAchievement()
    {
        return null;
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("Dreamlo has no achievements UI");
    }

    public void LoadFriends(ILocalUser user, System.Action<bool> callback)
    {
        if (callback != null)
        {
            callback.Invoke(false);
        }
    }
}
