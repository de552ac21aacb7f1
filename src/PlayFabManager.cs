/*
 * Sends PlayFab client requests whose results arrive later in callbacks and are stored in public
 * fields that other scripts read: a location's placement, the top five of the bubble statistic,
 * and the login and publish flags. Each request clears its own flag before sending and sets it on
 * success. Every failure goes to OnError, which sets RequestFailed and logs. Client calls other
 * than login need a logged-in PlayFab session, so Login has to succeed first.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The app's PlayFab title: location placements, bubble leaderboard, login, contact email, score.
/// </summary>
public class PlayFabManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the PlayFabManager that woke most recently.
    /// </summary>
    public static PlayFabManager instance;
    public string statisticName = "BubblesPopped";

    // The selected location's stored placement, read by AdminActivator.LoadCloud.
    public bool HasPlacement;
    public Vector3 PlacementPosition;
    public float PlacementScale = 1;

    public int[] getLeaderboard = new int[5];
    public string getResultScores = "";
    public bool LoggedIn;
    public bool publishedStats;
    // Set by any failed request; a new login clears it.
    public bool RequestFailed;

    void Awake()
    {
        instance = this;
    }

    public void SelectLocationPos(string location)
    {
        // Cleared before sending, so a placement from an earlier location is not applied while
        // this request is pending, or when this location has no entry.
        HasPlacement = false;
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest { Keys = new List<string> { location } }, result =>
        {
            string json;
            if (!result.Data.TryGetValue(location, out json))
            {
                Debug.Log("No stored placement for " + location);
                return;
            }
            JObject p = JObject.Parse(json);
            // The stored JSON holds x, z and scale, and y is always 0. For example,
            // {"x":1.5,"z":-2,"scale":1.2} gives the position (1.5, 0, -2) and scale 1.2.
            PlacementPosition = new Vector3((float)p["x"], 0, (float)p["z"]);
            PlacementScale = (float)p["scale"];
            HasPlacement = true;
            Debug.Log("Placement for " + location + ": x " + PlacementPosition.x + " z " + PlacementPosition.z + " scale " + PlacementScale);
        }, OnError);
    }

    public void GetStats()
    {
        var request = new GetLeaderboardRequest { StatisticName = statisticName, MaxResultsCount = 5 };
        PlayFabClientAPI.GetLeaderboard(request, result =>
        {
            // Rebuilt on every result, so slots with no entry read 0 and no text from an earlier
            // fetch remains.
            getLeaderboard = new int[5];
            getResultScores = "";
            foreach (PlayerLeaderboardEntry e in result.Leaderboard)
            {
                // Positions start at 0, so position 0 fills slot 0 and is printed as "1.". The
                // PlayFab id is shown when the player has no display name.
                if (e.Position < 5) getLeaderboard[e.Position] = e.StatValue;
                getResultScores += (e.Position + 1) + ". " + (e.DisplayName ?? e.PlayFabId) + " " + e.StatValue + "\n";
            }
            Debug.Log("Leaderboard fetched: " + result.Leaderboard.Count + " entries");
        }, OnError);
    }

    public void Login(string customId)
    {
        LoggedIn = false;
        RequestFailed = false;
        // CreateAccount makes an unknown custom id create a new account instead of failing.
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = customId, CreateAccount = true }, result =>
        {
            LoggedIn = true;
            Debug.Log("Logged in as " + result.PlayFabId);
        }, OnError);
    }

    public void UpdateEmail(string email)
    {
        PlayFabClientAPI.AddOrUpdateContactEmail(new AddOrUpdateContactEmailRequest { EmailAddress = email },
            result => Debug.Log("Contact email stored: " + email), OnError);
    }

    public void StoreStats(int score)
    {
        publishedStats = false;
        var update = new StatisticUpdate { StatisticName = statisticName, Value = score };
        var request = new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { update } };
        PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
        {
            publishedStats = true;
            Debug.Log("Stored " + statisticName + " " + score);
        }, OnError);
    }

    void OnError(PlayFabError error)
    {
        // This flag is shared by all requests, so it does not say which one failed. Only Login
        // clears it again.
        RequestFailed = true;
        Debug.LogError(error.GenerateErrorReport());
    }
}
