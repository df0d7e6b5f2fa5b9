// Stand-in for the Google Play Games plugin (GooglePlayGames): there is no Play Games account
// here, so the platform is never signed in. Also the empty types that src's Play Games files name.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) =>
            instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate() => Instance;

        /// <summary>
        /// Always false, even after Activate, unlike the real plugin once a player has signed in.
        /// </summary>
        public bool IsAuthenticated() => false;

        public void SignOut()
        {
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (DebugLogEnabled)
                Debug.Log("Play Games: not signed in, no leaderboard " + leaderboardId);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        internal bool savedGames;

        public class Builder
        {
            bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { savedGames = savedGames };
        }
    }

    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}
