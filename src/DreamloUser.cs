/*
 * Plain user record that serves as both ILocalUser and IUserProfile for the Dreamlo platform. It
 * always reports being authenticated, online, not underage and without friends, and exposes the
 * public playerId, playerName and image fields through the explicit interface members.
 */
using UnityEngine.SocialPlatforms;

public class DreamloUser : ILocalUser, IUserProfile
{
    public string playerName;

    public string playerId;

    IUserProfile[] ILocalUser.friends
    {
        get
        {
            return new IUserProfile[] { };
        }
    }

    bool ILocalUser.authenticated
    {
        get
        {
            return true;
        }
    }

    bool ILocalUser.underage
    {
        get
        {
            return false;
        }
    }

    string IUserProfile.userName
    {
        get
        {
            return playerName;
        }
    }

    string IUserProfile.id
    {
        get
        {
            return playerId;
        }
    }

    bool IUserProfile.isFriend
    {
        get
        {
            return false;
        }
    }

    UserState IUserProfile.state
    {
        get
        {
            return UserState.Online;
        }
    }

    UnityEngine.Texture2D IUserProfile.image
    {
        get
        {
            return image;
        }
    }

    public UnityEngine.Texture2D image;

    void ILocalUser.Authenticate(System.Action<bool> callback)
    {
        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    /// <summary>
    /// Both Authenticate overloads succeed at once; the two-argument form passes a null message.
    /// </summary>
    void ILocalUser.Authenticate(System.Action<bool, string> callback)
    {
        if (callback != null)
        {
            callback.Invoke(true, null);
        }
    }

    /// <summary>
    /// Friend loading always reports failure, while friends returns an empty array.
    /// </summary>
    void ILocalUser.LoadFriends(System.Action<bool> callback)
    {
        if (callback != null)
        {
            callback.Invoke(false);
        }
    }
}
