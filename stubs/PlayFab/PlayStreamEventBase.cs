// Stand-in for PlayFab SDK's PlayStream event base and the enums its event models name.
namespace PlayFab.PlayStreamModels
{
    public class PlayStreamEventBase
    {
        public string EventName;
    }

    public enum MetricUnit { Count }
    public enum AlertLevel { }
    public enum AlertStates { }
    public enum Region { }
    public enum NewsStatus { }
    public enum StatisticResetIntervalOption { }
    public enum ContinentCode { }
    public enum CountryCode { }
    public enum PushNotificationPlatform { }
    public enum LoginIdentityProvider { }
}
