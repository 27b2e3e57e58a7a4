// Stand-in for the Unity engine's Social API: the local user is signed in when asked, and achievements are made locally.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; private set; } = new LocalUser();

        static Social() => Engine.OnReset += () => localUser = new LocalUser();

        public static IAchievement CreateAchievement() => new Achievement();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        bool completed { get; }
    }

    class Achievement : IAchievement
    {
        public string id { get; set; }
        public bool completed { get; }
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // A script imports this namespace but uses nothing from it; this type only makes the namespace exist.
    static class GameCenterPlatform { }
}
