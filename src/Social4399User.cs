/*
 * Fixed local user for the 4399 platform. Authentication and friend loading succeed at once
 * without any request, and every property returns a constant: authenticated, online, a fixed name
 * and id, no friends and no image.
 */
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine;

public class Social4399User : ILocalUser
{
    public void Authenticate(Action<bool> callback)
    {
        // The callback runs synchronously, before Authenticate returns.
        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    public void Authenticate(Action<bool, string> callback)
    {
        if (callback != null)
        {
            callback.Invoke(true, "Hello");
        }
    }

    public void LoadFriends(Action<bool> callback)
    {
        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    public IUserProfile[] friends
    {
        get
        {
            // Returns a new empty array on each read.
            return new IUserProfile[0];
        }
    }

    public bool authenticated
    {
        get
        {
            return true;
        }
    }

    public bool underage
    {
        get

        {
            return false;
        }
    }

    public string userName
    {
        get
        {
            return "4399 Player";
        }
    }

    public string id
    {
        get
        {
            return "default4399user";
        }
    }

    public bool isFriend
    {
        get
        {
            return false;
        }
    }

    public UserState state
    {
        get
        {
            return UserState.Online;
        }
    }

    public Texture2D image
    {
        get
        {
            return null;
        }
    }
}
