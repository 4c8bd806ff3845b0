// Stand-in for the Google Play Games plugin's platform (GooglePlayGames.PlayGamesPlatform): sign-in of the local player,
// leaderboards kept in memory, achievements recorded, and the real-time multiplayer client (rooms in this process).
// Only the members the game's scripts call, plus two marked stand-in-only members for tests. Not the real service.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform : ISocialPlatform
    {
        // The account the local player signs in with.
        internal const string LocalPlayerId = "local_player";
        internal const string LocalPlayerName = "Player";

        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.configuration = configuration;
        }

        // Makes this platform the one UnityEngine.Social forwards to.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Stand-in only (tests): forgets everything the service holds in this process (sign-in, scores, achievements,
        // rooms, invitations, other players) and deactivates the platform.
        public static void ResetStandIn()
        {
            if (instance != null)
            {
                foreach (var p in instance.remotePlayers.Values.ToList()) p.Detach();
                if (ReferenceEquals(Social.Active, instance)) Social.Active = null;
            }
            instance = null;
        }

        PlayGamesClientConfiguration configuration = PlayGamesClientConfiguration.DefaultConfiguration;
        readonly LocalUser user = new LocalUser();
        readonly RealTimeClient realTime;
        readonly Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();
        readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
        readonly Dictionary<string, RemotePlayer> remotePlayers = new Dictionary<string, RemotePlayer>();

        PlayGamesPlatform()
        {
            realTime = new RealTimeClient(this);
        }

        public IRealTimeMultiplayerClient RealTime { get { return realTime; } }

        public ILocalUser localUser { get { return user; } }

        internal bool SignedIn { get { return user.authenticated; } }

        internal InvitationReceivedDelegate InvitationDelegate { get { return configuration.InvitationDelegate; } }

        // Sign-in always succeeds for the local player (silent or not).
        public void Authenticate(Action<bool> callback, bool silent)
        {
            user.Set(LocalPlayerId, LocalPlayerName, true);
            if (callback != null) callback(true);
        }

        public void SignOut()
        {
            if (!user.authenticated) return;
            realTime.LeaveRoom();
            user.Set(string.Empty, string.Empty, false);
        }

        // Leaderboards keep each player's best score.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated || board == null)
            {
                if (callback != null) callback(false);
                return;
            }
            StoreScore(user.id, board, score);
            if (callback != null) callback(true);
        }

        internal void StoreScore(string userId, string board, long score)
        {
            Dictionary<string, long> scores;
            if (!leaderboards.TryGetValue(board, out scores)) leaderboards[board] = scores = new Dictionary<string, long>();
            long old;
            if (!scores.TryGetValue(userId, out old) || score > old) scores[userId] = score;
        }

        // TopScores: the best rowCount scores. PlayerCentered: rowCount scores around the local player's (the top ones if
        // the player has none). PlayerScore is the local player's score; a signed-in player who has not reported one yet
        // has 0. Not signed in: no scores and no PlayerScore.
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
                               LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            if (callback == null) return;
            if (!user.authenticated || leaderboardId == null)
            {
                callback(new LeaderboardScoreData(null, new IScore[0]));
                return;
            }
            Dictionary<string, long> scores;
            if (!leaderboards.TryGetValue(leaderboardId, out scores)) scores = new Dictionary<string, long>();
            var ranked = scores.OrderByDescending(kv => kv.Value).ThenBy(kv => kv.Key, StringComparer.Ordinal)
                               .Select(kv => (IScore)new Score(kv.Key, kv.Value)).ToList();
            int count = Math.Max(0, rowCount);
            int first = 0;
            int mine = ranked.FindIndex(s => s.userID == user.id);
            if (start == LeaderboardStart.PlayerCentered && mine >= 0)
                first = Math.Max(0, Math.Min(mine - (count - 1) / 2, ranked.Count - count));
            var rows = ranked.Skip(first).Take(count).ToArray();
            IScore playerScore = mine >= 0 ? ranked[mine] : new Score(user.id, 0);
            callback(new LeaderboardScoreData(playerScore, rows));
        }

        // Profiles of the players the service knows (the local one and the RemotePlayers of this process), in the order
        // asked; unknown ids are left out.
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            if (callback == null) return;
            var profiles = new List<IUserProfile>();
            foreach (var id in userIDs ?? new string[0])
            {
                RemotePlayer remote;
                if (id == LocalPlayerId) profiles.Add(new UserProfile(LocalPlayerId, LocalPlayerName));
                else if (id != null && remotePlayers.TryGetValue(id, out remote)) profiles.Add(new UserProfile(remote.PlayerId, remote.DisplayName));
            }
            callback(profiles.ToArray());
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!user.authenticated || achievementID == null)
            {
                if (callback != null) callback(false);
                return;
            }
            int now;
            achievementSteps.TryGetValue(achievementID, out now);
            achievementSteps[achievementID] = now + steps;
            if (callback != null) callback(true);
        }

        // The real one opens the achievements screen; here it prints one line per achievement with the steps recorded.
        public void ShowAchievementsUI()
        {
            if (!user.authenticated) return;
            if (achievementSteps.Count == 0) Application.Output("[achievements] none yet");
            foreach (var a in achievementSteps.OrderBy(a => a.Key, StringComparer.Ordinal))
                Application.Output("[achievements] " + a.Key + ": " + a.Value + " step(s)");
        }

        // Stand-in only (tests): the steps recorded for an achievement (0 if none).
        public int GetAchievementSteps(string achievementID)
        {
            int steps;
            return achievementID != null && achievementSteps.TryGetValue(achievementID, out steps) ? steps : 0;
        }

        // The newest RemotePlayer with an id is the one the service knows; an older one with that id leaves its room.
        internal void Register(RemotePlayer player)
        {
            RemotePlayer known;
            if (remotePlayers.TryGetValue(player.PlayerId, out known) && ReferenceEquals(known, player)) return;
            remotePlayers[player.PlayerId] = player;
            if (known != null) known.Leave();
        }

        internal RealTimeClient RealTimeClient { get { return realTime; } }

        sealed class LocalUser : ILocalUser
        {
            public string userName { get; private set; }
            public string id { get; private set; }
            public bool authenticated { get; private set; }

            public LocalUser() { Set(string.Empty, string.Empty, false); }

            public void Set(string userId, string name, bool signedIn)
            {
                id = userId;
                userName = name;
                authenticated = signedIn;
            }
        }

        sealed class UserProfile : IUserProfile
        {
            public UserProfile(string id, string userName) { this.id = id; this.userName = userName; }
            public string userName { get; private set; }
            public string id { get; private set; }
        }

        sealed class Score : IScore
        {
            public Score(string userID, long value) { this.userID = userID; this.value = value; }
            public string userID { get; private set; }
            public long value { get; private set; }
        }
    }
}
