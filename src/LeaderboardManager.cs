using UnityEngine;


public class LeaderboardManager : MonoBehaviour {

    /// <summary>
    /// Subscribes before connecting so the result gets logged. Every call adds another handler, so
    /// results are logged once per call. A given callback hears the next result once.
    /// </summary>
    public static void AuthenticateToGameCenter(System.Action<bool> callback = null) {
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        if (callback != null) {
            System.Action<GooglePlayConnectionResult> onResult = null;
            onResult = result => {
                GooglePlayConnection.ActionConnectionResultReceived -= onResult;
                callback(result.IsSuccess);
            };
            GooglePlayConnection.ActionConnectionResultReceived += onResult;
        }
        SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
    }

    private static void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
        if (result.IsSuccess) {
            Logger.Log("Connected!");
        } else {
            Logger.Log("Cnnection failed with code: " + result.code.ToString());
        }
    }

    /// <summary>
    /// Submits the score to Google Play under the given leaderboard id.
    /// </summary>
    public static void ReportScore(long score, string leaderboardID) {
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardID, score);
    }

    public static void ShowLeaderboard() {
    }
}
