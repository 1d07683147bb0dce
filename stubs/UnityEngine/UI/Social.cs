// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a sign-in stand-in, signed out unless the host signs in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        string userID { get; }
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public string userName { get; set; } = "";
            public string id { get; set; } = "0";
            public bool authenticated { get; set; }

            // No sign-in screen: answers whether the host has signed a user in.
            public void Authenticate(Action<bool> callback) => callback?.Invoke(authenticated);
        }

        sealed class Score : IScore
        {
            public string leaderboardID { get; set; }
            public string userID { get; set; }
            public long value { get; set; }
        }

        static LocalUser user = new LocalUser();
        static readonly List<Score> scores = new List<Score>();
        static readonly Dictionary<string, LocalUser> profiles = new Dictionary<string, LocalUser>();
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        // Keeps the user's best score on that board; fails when nobody is signed in.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            Score kept = scores.Find(s => s.leaderboardID == board && s.userID == user.id);
            if (kept == null) scores.Add(new Score { leaderboardID = board, userID = user.id, value = score });
            else if (score > kept.value) kept.value = score;
            callback?.Invoke(true);
        }

        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            callback?.Invoke(scores.Where(s => s.leaderboardID == board).OrderByDescending(s => s.value).ToArray<IScore>());
        }

        // The profiles of the users the service knows (those who signed in), in the order asked.
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback?.Invoke(userIDs.Where(profiles.ContainsKey).Select(id => (IUserProfile)profiles[id]).ToArray());
        }

        // Keeps the signed-in user's progress on an achievement; fails when nobody is signed in.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
                achievements[achievementID] = progress;
            callback?.Invoke(user.authenticated);
        }

        public static IReadOnlyDictionary<string, double> HostAchievements => achievements;

        // Host API (example/ and tests): sign a user in, or back to signed out with no scores.
        public static void HostSignIn(string userId, string userName)
        {
            user = new LocalUser { id = userId, userName = userName, authenticated = true };
            profiles[userId] = user;
        }

        public static void HostReset()
        {
            user = new LocalUser();
            scores.Clear();
            profiles.Clear();
            achievements.Clear();
        }
    }
}
