// Stand-in for Unity's social API (UnityEngine.Social and the UnityEngine.SocialPlatforms interfaces), with only what the
// game's scripts use. Social forwards to the active platform (the Google Play Games stand-in once PlayGamesPlatform.Activate()
// has run). With no active platform the local user is not signed in and has no name, and scores are not reported.
// Not Unity, and no service of its own.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        // The platform Social forwards to; setting null goes back to "no platform".
        public static ISocialPlatform Active
        {
            get { return active ?? NoPlatform.Instance; }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Active.LoadUsers(userIDs, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's ISocialPlatform also declares achievement, leaderboard and UI members; this stub
    /// declares only these three.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }

    // What Social answers when no platform is active: nobody is signed in, nothing is reported, no user is known.
    sealed class NoPlatform : ISocialPlatform, ILocalUser
    {
        internal static readonly NoPlatform Instance = new NoPlatform();

        public ILocalUser localUser { get { return this; } }
        public string userName { get { return string.Empty; } }
        public string id { get { return string.Empty; } }
        public bool authenticated { get { return false; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            if (callback != null) callback(new IUserProfile[0]);
        }
    }
}
