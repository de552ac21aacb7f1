// Stand-in for PlayFab SDK's PlayStream event base and the enums its event models name.
using System;
using System.Collections.Generic;

namespace PlayFab.PlayStreamModels
{
    public class PlayStreamEventBase
    {
        public string Source;
        public string EventId;
        public string EntityId;
        public string EntityType;
        public string EventNamespace;
        public string EventName;
        public string TitleId;
        public DateTime Timestamp;
        public Dictionary<string, string> CustomTags;
        // No History: its type, PlayStreamEventHistory, lives in src/, which this project can't see.
        public object Reserved;
    }

    public enum MetricUnit { Value, Count, Percent, Milliseconds, Bytes }
    public enum AlertLevel { Warn, Alert, Critical, Custom }
    public enum AlertStates { Triggered, Recovered, ManuallyClosed }
    public enum Region { USCentral, USEast, EUWest, Singapore, Japan, Brazil, Australia }
    public enum NewsStatus { None, Unpublished, Published, Archived }
    public enum StatisticResetIntervalOption { Never, Hour, Day, Week, Month }
    public enum ContinentCode { AF, AN, AS, EU, NA, OC, SA }
    public enum CountryCode { DE, DK, FI, GB, NO, SE, US }
    public enum PushNotificationPlatform { ApplePushNotificationService, GoogleCloudMessaging }
    public enum LoginIdentityProvider { Unknown, PlayFab, Custom, GameCenter, GooglePlay, Steam, Facebook, IOSDevice, AndroidDevice }
}
