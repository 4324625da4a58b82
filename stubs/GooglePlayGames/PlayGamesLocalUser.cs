// Stand-in for the Google Play Games package: the local player, signed in with this machine's account.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// Authenticate always reports success at once, inside the caller's call, whereas the real
    /// sign-in can fail and answers later; the user name is this machine's account name.
    /// </summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        bool signedIn;

        public bool authenticated
        {
            get { return signedIn; }
        }

        public string userName
        {
            get { return signedIn ? Environment.UserName : string.Empty; }
        }

        public string id
        {
            get { return signedIn ? "g" + SystemInfo.deviceUniqueIdentifier : string.Empty; }
        }

        public bool underage
        {
            get { return false; }
        }

        public bool isFriend
        {
            get { return false; }
        }

        public UserState state
        {
            get { return signedIn ? UserState.Online : UserState.Offline; }
        }

        public Texture2D image
        {
            get { return null; }
        }

        public IUserProfile[] friends
        {
            get { return new IUserProfile[0]; }
        }

        public void Authenticate(Action<bool> callback)
        {
            SignIn();
            if (callback != null)
            {
                callback(true);
            }
        }

        public void Authenticate(Action<bool, string> callback)
        {
            SignIn();
            if (callback != null)
            {
                callback(true, null);
            }
        }

        public void LoadFriends(Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        void SignIn()
        {
            signedIn = true;
            PlayGamesPlatform.Log("Play Games signed in: " + userName);
        }
    }
}
