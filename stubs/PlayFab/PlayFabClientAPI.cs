// Stand-in for the PlayFab client SDK and its server: an in-memory title that answers every call at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest { public string CustomId; public bool? CreateAccount; }
    public class LoginResult { public string PlayFabId; }
    public class GetLeaderboardRequest { public string StatisticName; public int? MaxResultsCount; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
    public class PlayerLeaderboardEntry { public string PlayFabId, DisplayName; public int StatValue, Position; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class AddOrUpdateContactEmailRequest { public string EmailAddress; }
    public class AddOrUpdateContactEmailResult { }
    public class GetTitleDataRequest { public List<string> Keys; }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }
}

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
        public string GenerateErrorReport() => "PlayFab error: " + ErrorMessage;
    }

    // The title's state: PlayFabId by custom id; statistics and contact email by PlayFabId.
    public static class PlayFabTitle
    {
        public static readonly Dictionary<string, string> Accounts = new(), ContactEmails = new();
        public static readonly Dictionary<string, Dictionary<string, int>> Statistics = new();
        public static string LoggedInId;

        public static void Reset()
        {
            Accounts.Clear(); ContactEmails.Clear(); Statistics.Clear(); LoggedInId = null;
        }
    }

    public static class PlayFabClientAPI
    {
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> ok, Action<PlayFabError> fail)
        {
            bool create = !PlayFabTitle.Accounts.ContainsKey(request.CustomId ?? "");
            if (string.IsNullOrEmpty(request.CustomId) || create && request.CreateAccount != true)
            {
                Error("User not found", fail);
                return;
            }
            if (create)
            {
                // Ids are derived here from the account count, so they repeat after
                // PlayFabTitle.Reset, whereas real PlayFab ids are assigned by the server.
                string id = (0xA1B2C3D4E5F60001UL + (ulong)PlayFabTitle.Accounts.Count).ToString("X");
                PlayFabTitle.Accounts[request.CustomId] = id;
                PlayFabTitle.Statistics[id] = new Dictionary<string, int>();
            }
            PlayFabTitle.LoggedInId = PlayFabTitle.Accounts[request.CustomId];
            ok?.Invoke(new LoginResult { PlayFabId = PlayFabTitle.LoggedInId });
        }

        // Leaderboard and title data are readable without a login here.
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> ok, Action<PlayFabError> fail)
        {
            string name = request.StatisticName;
            var board = PlayFabTitle.Statistics.Where(p => p.Value.ContainsKey(name)).OrderByDescending(p => p.Value[name])
                .Select((p, i) => new PlayerLeaderboardEntry { PlayFabId = p.Key, StatValue = p.Value[name], Position = i })
                .Take(request.MaxResultsCount ?? 10).ToList();
            ok?.Invoke(new GetLeaderboardResult { Leaderboard = board });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> ok, Action<PlayFabError> fail)
        {
            if (NotLoggedIn(fail)) return;
            foreach (var s in request.Statistics) PlayFabTitle.Statistics[PlayFabTitle.LoggedInId][s.StatisticName] = s.Value;
            ok?.Invoke(new UpdatePlayerStatisticsResult());
        }

        public static void AddOrUpdateContactEmail(AddOrUpdateContactEmailRequest request, Action<AddOrUpdateContactEmailResult> ok, Action<PlayFabError> fail)
        {
            if (NotLoggedIn(fail)) return;
            PlayFabTitle.ContactEmails[PlayFabTitle.LoggedInId] = request.EmailAddress;
            ok?.Invoke(new AddOrUpdateContactEmailResult());
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> ok, Action<PlayFabError> fail)
        {
            // Title data comes from PlayFab/TitleData.json under the app's base directory rather
            // than from the server, and without that file every request gets an empty Data
            // dictionary.
            string path = Path.Combine(AppContext.BaseDirectory, "PlayFab", "TitleData.json");
            var all = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new();
            var data = all.Where(p => request.Keys == null || request.Keys.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value);
            ok?.Invoke(new GetTitleDataResult { Data = data });
        }

        static bool NotLoggedIn(Action<PlayFabError> fail)
        {
            if (PlayFabTitle.LoggedInId == null) Error("Must be logged in to call this method", fail);
            return PlayFabTitle.LoggedInId == null;
        }

        static void Error(string message, Action<PlayFabError> fail) => fail?.Invoke(new PlayFabError { ErrorMessage = message });
    }
}
