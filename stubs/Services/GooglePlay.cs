// Stand-in for the Google Play services plugin, which can't be had here: sign-in always fails
// (there is no account here) and scores are sent nowhere.
using System;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : class, new()
    {
        private static T _instance;
        public static T Instance => _instance ?? (_instance = new T());
    }
}

public class GooglePlayConnectionResult
{
    public string code = "SIGN_IN_FAILED";
    public bool IsSuccess => false;
}

public class GooglePlayConnection
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void Connect()
    {
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
    }
}

public class GooglePlayManager
{
    public void SubmitScoreById(string leaderboardId, long score)
    {
        Debug.Log("GooglePlay: not signed in, score " + score + " for " + leaderboardId + " not sent");
    }
}
