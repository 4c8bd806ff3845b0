// Stand-in for the Google Play Games plugin's GooglePlayGames.BasicApi types that the game's scripts use: the leaderboard
// query options and result, the client configuration and its builder, the invitation callback. Not the real service.
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores,
        PlayerCentered
    }

    public enum LeaderboardCollection
    {
        Public
    }

    public enum LeaderboardTimeSpan
    {
        AllTime
    }

    public sealed class LeaderboardScoreData
    {
        internal LeaderboardScoreData(IScore playerScore, IScore[] scores)
        {
            PlayerScore = playerScore;
            Scores = scores;
        }

        public IScore PlayerScore { get; private set; }
        public IScore[] Scores { get; private set; }
    }

    // Called when an invitation arrives for the signed-in player.
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public sealed class PlayGamesClientConfiguration
    {
        internal static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        internal InvitationReceivedDelegate InvitationDelegate { get; private set; }
        internal bool SavedGamesEnabled { get; private set; }

        PlayGamesClientConfiguration(Builder builder)
        {
            InvitationDelegate = builder.invitationDelegate;
            SavedGamesEnabled = builder.savedGames;
        }

        public sealed class Builder
        {
            internal InvitationReceivedDelegate invitationDelegate;
            internal bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                this.invitationDelegate = invitationDelegate;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
