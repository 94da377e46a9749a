// Stand-in for Unity's Social API (the platform's sign-in and leaderboards): sign-in answers
// signInAnswer (true unless a test says otherwise); ReportScore keeps the last score per board.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static bool signInAnswer = true;
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(signInAnswer);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
